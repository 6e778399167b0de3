/*
 * Reads standard input to its end and writes each line to standard output in SQL
 * Server form, using the first branch of an if/else chain whose test matches. The names of tables
 * from CREATE TABLE lines are kept in order. Each PRIMARY KEY, UNIQUE KEY or FULLTEXT KEY line is
 * stored in its own collection, and a parallel collection records the table name most recently
 * seen. After the input has been read, three loops walk these pairs by the same 1-based index.
 * They print ALTER TABLE constraint statements, and list full-text keys as comments.
 */
using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;

namespace MySQL
{
    [StandardModule]
    internal sealed class Module1
    {
        [STAThread]
        public static void Main()
        {
            // Holds table names in the order they were read; the key branches read its last item
            // through CTables[CTables.Count] to find the current table.
            var CTables = new Collection();
            var CPk = new Collection();
            var CFullTextIndex = new Collection();
            var CPkTable = new Collection();
            var CUniqueIndex = new Collection();
            var CUniqueIndexColumns = new Collection();
            var CUniqueIndexTable = new Collection();
            var CFullTextIndexTable = new Collection();
            // Branch order matters because the tests look for substrings: a "tinyint(11)" line is
            // caught first and becomes "int". If the "int(11)" test ran first, that line would
            // become "tinyint".
            string text;
            while ((text = Console.ReadLine()) != null)
            {
                // A leading '#' becomes a "--" SQL comment; only the first '#' is replaced,
                // because the count argument is 1.
                if (Strings.Left(text, 1) == "#")
                    Console.WriteLine(Strings.Replace(text, "#", "--", 1));
                else if (Strings.Left(text, 5) == "  KEY")
                    continue;
                else if (Strings.Left(text, 14) == ") TYPE=MyISAM;")
                    Console.WriteLine(")");
                else if (Strings.InStr(text, "varchar(", CompareMethod.Text) != 0)
                    Console.WriteLine(Strings.Replace(Strings.Replace(text, "varchar(", "nvarchar("), "binary", ""));
                else if (Strings.InStr(text, " date ", CompareMethod.Text) != 0)
                    Console.WriteLine(Strings.Replace(Strings.Replace(text, " date ", " datetime "), "'0000-00-00'", "CAST ('1900-01-01' as datetime)"));
                else if (Strings.InStr(text, "tinyint(11)", CompareMethod.Text) != 0)
                    Console.WriteLine(Strings.Replace(text, "tinyint(11)", "int"));
                else if (Strings.InStr(text, "tinyint(3)", CompareMethod.Text) != 0)
                    Console.WriteLine(Strings.Replace(text, "tinyint(3)", "int"));
                else if (Strings.InStr(text, "tinyint(4)", CompareMethod.Text) != 0)
                    Console.WriteLine(Strings.Replace(text, "tinyint(4)", "int"));
                else if (Strings.InStr(text, "int(6)", CompareMethod.Text) != 0)
                    Console.WriteLine(Strings.Replace(Strings.Replace(Strings.Replace(text, "int(6)", "int"), "unsigned", ""), "auto_increment", "IDENTITY(1, 1) "));
                else if (Strings.InStr(text, "int(11)", CompareMethod.Text) != 0)
                    Console.WriteLine(Strings.Replace(Strings.Replace(Strings.Replace(text, "int(11)", "int"), "unsigned", ""), "auto_increment", "IDENTITY(1, 1) "));
                else if (Strings.InStr(text, "int(1)", CompareMethod.Text) != 0)
                    Console.WriteLine(Strings.Replace(Strings.Replace(Strings.Replace(text, "int(1)", "int"), "unsigned", ""), "auto_increment", "IDENTITY(1, 1) "));
                else if (Strings.InStr(text, "int(10)", CompareMethod.Text) != 0)
                    Console.WriteLine(Strings.Replace(Strings.Replace(Strings.Replace(text, "int(10)", "int"), "unsigned", ""), "auto_increment", "IDENTITY(1, 1) "));
                else if (Strings.InStr(text, "int(3)", CompareMethod.Text) != 0)
                    Console.WriteLine(Strings.Replace(Strings.Replace(Strings.Replace(text, "int(3)", "int"), "unsigned", ""), "auto_increment", "IDENTITY(1, 1) "));
                else if (Strings.InStr(text, "bigint(14)", CompareMethod.Text) != 0)
                    Console.WriteLine(Strings.Replace(text, "bigint(14)", "bigint"));
                else if (Strings.InStr(text, "bigint(20)", CompareMethod.Text) != 0)
                    Console.WriteLine(Strings.Replace(text, "bigint(20)", "bigint"));
                else if (Strings.InStr(text, "timestamp(14)", CompareMethod.Text) != 0)
                    Console.WriteLine(Strings.Replace(text, "timestamp(14)", "timestamp"));
                else if (Strings.InStr(text, "double(10,2)", CompareMethod.Text) != 0)
                    Console.WriteLine(Strings.Replace(Strings.Replace(text, "double(10,2)", "money"), "'0.00'", "CAST ('0.00' as money)"));
                else if (Strings.InStr(text, "double(10,4)", CompareMethod.Text) != 0)
                    Console.WriteLine(Strings.Replace(Strings.Replace(text, "double(10,4)", "money"), "'0.0000'", "CAST ('0.00' as money)"));
                else if (Strings.InStr(text, "float(10,2)", CompareMethod.Text) != 0)
                    Console.WriteLine(Strings.Replace(Strings.Replace(text, "float(10,2)", "money"), "'0.00'", "CAST ('0.00' as money)"));
                else if (Strings.InStr(text, "auto_increment", CompareMethod.Text) != 0)
                    Console.WriteLine(Strings.Replace(text, "auto_increment", "IDENTITY(1, 1) "));
                else if (Strings.InStr(text, "CREATE TABLE", CompareMethod.Text) != 0)
                {
                    // The CREATE TABLE line is echoed unchanged. The name is what remains after
                    // removing the keyword and "(" and trimming, so "CREATE TABLE users (" gives
                    // "users".
                    Console.WriteLine(text);
                    CTables.Add(Strings.Trim(Strings.Replace(Strings.Replace(text, "CREATE TABLE", ""), "(", "")));
                }
                else if (Strings.InStr(text, "PRIMARY KEY", CompareMethod.Text) != 0)
                {
                    // The PRIMARY KEY line itself is not printed. Its column text is kept after
                    // stripping the keyword, parentheses and commas, so "  PRIMARY KEY  (id),"
                    // gives "id".
                    CPk.Add(Strings.Trim(Strings.Replace(Strings.Replace(Strings.Replace(Strings.Replace(text, "PRIMARY KEY", ""), ")", ""), "(", ""), ",", "")));
                    // A CREATE TABLE line must already have been read, since this reads the last
                    // table name through index CTables.Count.
                    CPkTable.Add(CTables[CTables.Count]);
                }
                else if (Strings.InStr(text, "UNIQUE KEY", CompareMethod.Text) != 0)
                {
                    // This assumes the "  UNIQUE KEY " layout, where the key name starts at
                    // character 14. It takes characters up to the next space, so "  UNIQUE KEY
                    // email (email)," finds a space at 19 and gives a length of 5, which yields
                    // "email". Its columns, between the first "(" and the last ")", are kept apart.
                    CUniqueIndex.Add(Strings.Trim(Strings.Mid(text, 14, Strings.InStr(14, text, " ", CompareMethod.Binary) - 14)));
                    CUniqueIndexColumns.Add(Strings.Mid(text, Strings.InStr(text, "(") + 1, Strings.InStrRev(text, ")") - Strings.InStr(text, "(") - 1));
                    CUniqueIndexTable.Add(CTables[CTables.Count]);
                }
                else if (Strings.InStr(text, "FULLTEXT KEY", CompareMethod.Text) != 0)
                {
                    // Same approach as the unique branch, but "  FULLTEXT KEY " is 15 characters
                    // long, so the name starts at 16.
                    CFullTextIndex.Add(Strings.Trim(Strings.Mid(text, 16, Strings.InStr(16, text, " ", CompareMethod.Binary) - 16)));
                    CFullTextIndexTable.Add(CTables[CTables.Count]);
                }
                else
                    Console.WriteLine(text);
            }

            // The index and item variables are shared by the three output loops that follow. Each
            // loop reads a key collection and its table collection at the same index.
            int index;
            string item;
            for (index = 1; index <= CPk.Count; index++)
            {
                item = Conversions.ToString(CPk[index]);
                // The constraint is named after the table with a "PK_" prefix, as in
                // "ALTER TABLE users ADD CONSTRAINT PK_users PRIMARY KEY  CLUSTERED ( id )".
                // ConcatenateObject is used because Collection items are typed as object.
                Console.WriteLine(Operators.ConcatenateObject(Operators.ConcatenateObject(Operators.ConcatenateObject(Operators.ConcatenateObject(Operators.ConcatenateObject(Operators.ConcatenateObject("ALTER TABLE ", CPkTable[index]), " ADD CONSTRAINT PK_"), CPkTable[index]), " PRIMARY KEY  CLUSTERED ( "), item), " )"));
            }

            for (index = 1; index <= CUniqueIndex.Count; index++)
            {
                item = Conversions.ToString(CUniqueIndex[index]);
                // The constraint is named "UQ_" + table + "_" + key name, and the key's columns go
                // inside the parentheses.
                Console.WriteLine(Operators.ConcatenateObject(Operators.ConcatenateObject(Operators.ConcatenateObject(Operators.ConcatenateObject(Operators.ConcatenateObject(Operators.ConcatenateObject("ALTER TABLE ", CUniqueIndexTable[index]), " ADD CONSTRAINT UQ_"), CUniqueIndexTable[index]), "_" + item + "  UNIQUE  NONCLUSTERED  ( "), CUniqueIndexColumns[index]), " )"));
            }

            for (index = 1; index <= CFullTextIndex.Count; index++)
            {
                item = Conversions.ToString(CFullTextIndex[index]);
                // Full-text keys produce no DDL here, only a comment line of the form "--
                // FullTextIndex: name : table".
                Console.WriteLine(Operators.ConcatenateObject("-- FullTextIndex: " + item + " : ", CFullTextIndexTable[index]));
            }
        }
    }
}
