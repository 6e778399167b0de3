/*
 * Checks MySQLConnectorLibrary against a live server. Each test gets a fresh instance whose
 * constructor connects, rebuilds a people table with two rows (Bob's city left NULL) and sets
 * MySqlQuery to read name and city in id order. The library reports failures in modal message
 * boxes, so tests that expect or forbid them run the call inside CloseDialogs and assert on the
 * titles it collects.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using MySQLConnector;
using Xunit;

// Runs against the MariaDB server that .ci/run starts; the README names the variables.
public class MySQLConnectorTests
{
    private readonly MySQLConnectorLibrary library = new MySQLConnectorLibrary();

    /// <summary>
    /// xUnit builds a new class instance for each test, so this runs before every test and each one
    /// sees the same fresh table.
    /// </summary>
    public MySQLConnectorTests()
    {
        library.DNSHostname = Environment.GetEnvironmentVariable("MYSQL_HOST");
        library.DatabaseUsername = Environment.GetEnvironmentVariable("MYSQL_USER");
        library.DatabasePassword = Environment.GetEnvironmentVariable("MYSQL_PASSWORD");
        library.DatabaseName = Environment.GetEnvironmentVariable("MYSQL_DATABASE");
        library.connectToDatabase();
        library.executeQuery("DROP TABLE IF EXISTS people");
        library.executeQuery("CREATE TABLE people (id int, name varchar(20), city varchar(20))");
        library.executeQuery("INSERT INTO people VALUES (1, 'Ann', 'Oslo'), (2, 'Bob', NULL)");
        library.MySqlQuery = "SELECT name, city FROM people ORDER BY id";
    }

    // The library reports errors in modal message boxes; a timer on this thread closes each one
    // and keeps its title.
    private static List<string> CloseDialogs(Action action)
    {
        var titles = new List<string>();
        using (var timer = new Timer { Interval = 100 })
        {
            // A WinForms timer ticks only while a message loop runs on this thread, and a modal
            // box's own loop provides one; each tick closes at most one modal form.
            timer.Tick += (s, e) =>
            {
                foreach (Form box in Application.OpenForms)
                {
                    if (box.Modal)
                    {
                        titles.Add(box.Text);
                        box.Close();
                        break;
                    }
                }
            };
            timer.Start();
            action();
        }
        // The using block disposes the timer, which stops it; an empty list means no box appeared
        // during the action.
        return titles;
    }

    [Fact]
    public void ConnectsAndRunsStatements()
    {
        Assert.True(library.isConnectionSuccessful);
        // No box may appear while updating, closing and reopening, and the reopened connection
        // must then be Open.
        Assert.Empty(CloseDialogs(() =>
        {
            library.executeQuery("UPDATE people SET city = 'Rome' WHERE id = 2");
            library.closeDatabase();
            library.openDatabase();
        }));
        Assert.Equal(ConnectionState.Open, library.getConnection().State);
        Assert.Equal("Rome", library.getSpecificData("city", "people", "id", "2"));
    }

    [Fact]
    public void StatementsWithoutConnectionWarn()
    {
        var unconnected = new MySQLConnectorLibrary();
        // Starts non-null so that the Null assertion shows getSpecificData really returned null.
        string value = "unset";
        List<string> titles = CloseDialogs(() =>
        {
            unconnected.executeQuery("UPDATE people SET city = 'Rome'");
            value = unconnected.getSpecificData("name", "people", "id", "1");
        });
        Assert.NotEmpty(titles);
        Assert.All(titles, title => Assert.Equal("Warning!", title));
        Assert.Null(value);
    }

    [Fact]
    public void WrongPasswordWarnsAndLeavesConnectionFailed()
    {
        // Replaces the configured password, so connecting is expected to fail with exactly one
        // warning box.
        library.DatabasePassword = "f6e6"; // "no"
        Assert.Equal(new[] { "Warning!" }, CloseDialogs(library.connectToDatabase));
        Assert.False(library.isConnectionSuccessful);
    }

    [Fact]
    public void ReadsValuesAndNoMatch()
    {
        Assert.Equal("Ann", library.getSpecificData("name", "people", "id", "1"));
        // A missing row gives an empty string here, but null from getData two lines down.
        Assert.Equal("", library.getSpecificData("name", "people", "id", "9"));
        // The query matches both rows, and the expected value is the last one, Bob.
        Assert.Equal("Bob", library.getData("SELECT name FROM people ORDER BY id", "name"));
        Assert.Null(library.getData("SELECT name FROM people WHERE id = 9", "name"));
    }

    [Fact]
    public void FillsListViewColumnsAndRows()
    {
        var columnsOnly = new ListView();
        library.retrieveTableColumnUsingListview(columnsOnly, false);
        Assert.Equal(new[] { "name", "city" }, new[] { columnsOnly.Columns[0].Text, columnsOnly.Columns[1].Text });
        Assert.Empty(columnsOnly.Items);

        var withRows = new ListView();
        library.retrieveTableColumnUsingListview(withRows, true);
        Assert.Equal(2, withRows.Columns.Count);
        Assert.Equal(new[] { "Ann", "Oslo" }, new[] { withRows.Items[0].Text, withRows.Items[0].SubItems[1].Text });
        // Bob's NULL city is expected to show as an empty subitem.
        Assert.Equal(new[] { "Bob", "" }, new[] { withRows.Items[1].Text, withRows.Items[1].SubItems[1].Text });

        // Adds rows into the columns the first call made, where no rows exist yet.
        library.retrieveTableDataUsingListview(columnsOnly);
        Assert.Equal(2, columnsOnly.Items.Count);
    }

    [Fact]
    public void ListViewWithoutColumnsWarns()
    {
        var lst = new ListView();
        Assert.Equal(new[] { "Warning!" }, CloseDialogs(() => library.retrieveTableDataUsingListview(lst)));
        Assert.Empty(lst.Items);
    }

    [Fact]
    public void FillsComboBoxAndListBox()
    {
        var cbo = new ComboBox();
        var box = new ListBox();
        library.retrieveTableDataUsingComboBox(cbo);
        library.retrieveTableDataUsingListBox(box);
        Assert.Equal(new object[] { "Ann", "Bob" }, cbo.Items.Cast<object>());
        // The ComboBox is expected to have its first item selected after filling.
        Assert.Equal(0, cbo.SelectedIndex);
        Assert.Equal(new object[] { "Ann", "Bob" }, box.Items.Cast<object>());
    }

    [Fact]
    public void ShowsConnectionForm()
    {
        library.showConnectionForm();
        Form shown = Application.OpenForms[Application.OpenForms.Count - 1];
        Assert.IsType<Connector>(shown);
        Assert.True(shown.Visible);
        shown.Hide();
    }

    [Theory]
    [InlineData("pw")]
    [InlineData("a~b~")]
    [InlineData("")]
    public void PasswordDecodesWhatEncryptWrote(string plain)
    {
        // Encrypt is private, so reflection fetches it. Each case stores Encrypt's output as the
        // password and expects the property to give back the plain text, including the empty
        // string and a value with tildes.
        var encrypt = typeof(MySQLConnectorLibrary).GetMethod("Encrypt", BindingFlags.NonPublic | BindingFlags.Instance);
        library.DatabasePassword = (string)encrypt.Invoke(library, new object[] { plain });
        Assert.Equal(plain, library.DatabasePassword);
    }
}
