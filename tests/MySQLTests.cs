/*
 * Runs the dump converter's Main on a sample dump fed through Console.In and compares everything
 * it writes to Console.Out with the expected text. The assembly attribute turns off parallel runs
 * for every test class.
 */
using System;
using System.IO;
using Xunit;

// The converter swaps Console's streams and the connector drives one WinForms thread, so tests run
// one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class MySQLTests
{
    [Fact]
    public void MainConvertsDumpAndPrintsConstraints()
    {
        var output = new StringWriter();
        TextReader oldIn = Console.In;
        TextWriter oldOut = Console.Out;
        Console.SetIn(new StringReader(File.ReadAllText(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data", "dump.sql"))));
        Console.SetOut(output);
        try
        {
            MySQL.Module1.Main();
        }
        finally
        {
            // Restored in finally so that a throwing Main still leaves the real console in place
            // for later tests.
            Console.SetIn(oldIn);
            Console.SetOut(oldOut);
        }

        // Comment lines pass through unchanged. Columns come out with IDENTITY, nvarchar, money
        // and CAST defaults, keys as ALTER TABLE constraints, and the full-text index as a
        // comment.
        string[] expected =
        {
            "-- MySQL dump 8.23",
            "--",
            "-- Table structure for table 'users'",
            "--",
            "CREATE TABLE users (",
            "  id int NOT NULL IDENTITY(1, 1) ,",
            "  email nvarchar(100)  NOT NULL default '',",
            "  joined datetime NOT NULL default CAST ('1900-01-01' as datetime),",
            "  balance money NOT NULL default CAST ('0.00' as money),",
            ")",
            "ALTER TABLE users ADD CONSTRAINT PK_users PRIMARY KEY  CLUSTERED ( id )",
            "ALTER TABLE users ADD CONSTRAINT UQ_users_contact  UNIQUE  NONCLUSTERED  ( email,joined )",
            "-- FullTextIndex: bio : users",
        };
        Assert.Equal(string.Join(Environment.NewLine, expected) + Environment.NewLine, output.ToString());
    }
}
