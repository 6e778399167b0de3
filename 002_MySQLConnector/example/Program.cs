/*
 * Builds one MySQLConnectorLibrary from command-line arguments or environment variables, then
 * takes it through connecting, running statements, reading single values, filling a ListView,
 * ComboBox and ListBox, and showing its form. After each step it prints what that step leaves
 * behind. The table is dropped and rebuilt first, so every run starts from the same two rows.
 * Order matters: the query set in MySqlQuery feeds the ListView, ComboBox and ListBox calls that
 * follow it.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using MySQLConnector;

// Runs the library's jobs in order on a table of its own.
// Arguments: host user encoded-password database (each falls back to MYSQL_HOST, MYSQL_USER,
// MYSQL_PASSWORD, MYSQL_DATABASE).
public static class Program
{
    /// <summary>
    /// Takes the argument at this index when enough arguments were given, otherwise the named
    /// environment variable; an unset variable yields null.
    /// </summary>
    private static string Setting(string[] args, int index, string name)
    {
        return args.Length > index ? args[index] : Environment.GetEnvironmentVariable(name);
    }

    /// <summary>
    /// WinForms controls and forms are created on this thread, which needs a single-threaded
    /// apartment.
    /// </summary>
    [STAThread]
    public static void Main(string[] args)
    {
        var library = new MySQLConnectorLibrary
        {
            DNSHostname = Setting(args, 0, "MYSQL_HOST"),
            DatabaseUsername = Setting(args, 1, "MYSQL_USER"),
            DatabasePassword = Setting(args, 2, "MYSQL_PASSWORD"),
            DatabaseName = Setting(args, 3, "MYSQL_DATABASE"),
        };

        // 1. Connect and run statements.
        library.connectToDatabase();
        Console.WriteLine("connected: " + library.isConnectionSuccessful);
        library.executeQuery("DROP TABLE IF EXISTS example_people");
        library.executeQuery("CREATE TABLE example_people (id int, name varchar(20), city varchar(20))");
        library.executeQuery("INSERT INTO example_people VALUES (1, 'Ann', 'Oslo'), (2, 'Bob', 'Rome')");
        library.openDatabase();
        Console.WriteLine("after openDatabase: " + library.getConnection().State);
        library.closeDatabase();
        Console.WriteLine("after closeDatabase: " + library.getConnection().State);

        // 2. Read values.
        Console.WriteLine("getSpecificData(name, id = 2): " + library.getSpecificData("name", "example_people", "id", "2"));
        Console.WriteLine("getData(city): " + library.getData("SELECT city FROM example_people WHERE id = 1", "city"));

        // 3. ListView columns and rows.
        library.MySqlQuery = "SELECT name, city FROM example_people ORDER BY id";
        var listView = new ListView();
        // false asks for the query's columns only; the next call adds the rows into those same
        // columns.
        library.retrieveTableColumnUsingListview(listView, false);
        Console.WriteLine("ListView columns: " + string.Join(", ", listView.Columns.Cast<ColumnHeader>().Select(c => c.Text)));
        library.retrieveTableDataUsingListview(listView);
        foreach (ListViewItem item in listView.Items)
        {
            Console.WriteLine("ListView row: " + string.Join(" | ", item.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text)));
        }

        // 4. ComboBox and ListBox.
        var comboBox = new ComboBox();
        library.retrieveTableDataUsingComboBox(comboBox);
        Console.WriteLine("ComboBox items: " + string.Join(", ", comboBox.Items.Cast<object>()) + " (selected " + comboBox.SelectedItem + ")");
        var listBox = new ListBox();
        library.retrieveTableDataUsingListBox(listBox);
        Console.WriteLine("ListBox items: " + string.Join(", ", listBox.Items.Cast<object>()));

        // 5. The connection form.
        library.showConnectionForm();
        // Takes the most recently opened form as the one showConnectionForm just showed.
        Form form = Application.OpenForms[Application.OpenForms.Count - 1];
        Console.WriteLine("form shown: " + form.Text + ", visible " + form.Visible);
    }
}
