/*
 * Wraps one MySqlConnector connection for a Windows Forms program. Connection settings are kept in
 * properties and turned into a non-pooled connection string, and connectToDatabase creates the
 * shared connection that the other methods reuse. Each query method closes that connection,
 * reopens it, runs its command and closes it again, so once a connection object exists the calls
 * can come in any order. Results come back as strings or fill a ListView, ComboBox or ListBox.
 * Failures caught here are shown to the user in a message box instead of being thrown.
 */
using System;
using System.Data;
using MySqlConnector;
using Microsoft.VisualBasic;
using Microsoft.Win32;
using System.Windows.Forms;

namespace MySQLConnector
{
    public partial class MySQLConnectorLibrary
    {
        /// <summary>
        /// Backing fields for the connection settings; host, user and db feed the connection string
        /// built in getConnectionStringValue.
        /// </summary>
        private string host;
        private string user;
        /// <summary>
        /// Holds the password in the encoded form that Decrypt reads; the DatabasePassword setter
        /// stores what it is given unchanged, so callers must set the encoded text.
        /// </summary>
        private string pass;
        private string db;
        private string tb;

        /// <summary>
        /// The statement run by the ListView, ComboBox and ListBox fill methods; it must be set
        /// before they are called.
        /// </summary>
        private string sqlQuery;

        /// <summary>
        /// Set only by connectToDatabase and by the public setter; closing the connection elsewhere
        /// leaves it unchanged, so it reports the last connect attempt rather than the current
        /// state.
        /// </summary>
        private bool isConnected;

        /// <summary>
        /// The single connection shared by all methods; only connectToDatabase replaces it, and
        /// until then it is null.
        /// </summary>
        private MySqlConnection conn;

        /// <summary>
        /// Created once in the constructor, so showConnectionForm always shows this same instance.
        /// </summary>
        private Connector frmDatabase;

        public MySQLConnectorLibrary()
        {
            frmDatabase = new Connector();
        }
        public string DNSHostname
        {
            get
            {
                return host;
            }
            set
            {
                host = value;
            }
        }

        public string DatabaseUsername
        {
            get
            {
                return user;
            }
            set
            {
                user = value;
            }
        }

        /// <summary>
        /// Reading returns Decrypt of the stored value while writing stores the value as given, so
        /// a value written in plain text does not read back the same. An empty or null stored value
        /// reads as "".
        /// </summary>
        public string DatabasePassword
        {
            get
            {
                return Decrypt(pass);
            }
            set
            {
                pass = value;
            }
        }

        public string DatabaseName
        {
            get
            {
                return db;
            }
            set
            {
                db = value;
            }
        }

        public string TableName
        {
            get
            {
                return tb;
            }
            set
            {
                tb = value;
            }
        }

        public string getConnectionStringValue()
        {
            // Pooling is off, so each Close ends the physical session and each Open starts a new
            // one. The password used here is the decoded one from DatabasePassword.
            return new MySqlConnectionStringBuilder { Server = DNSHostname, UserID = DatabaseUsername, Password = DatabasePassword, Database = DatabaseName, Pooling = false }.ConnectionString;

        }

        public string MySqlQuery
        {
            get
            {
                return sqlQuery;
            }
            set
            {
                sqlQuery = value;
            }
        }

        public bool isConnectionSuccessful
        {
            get
            {
                return isConnected;
            }
            set
            {
                isConnected = value;
            }
        }

        /// <summary>
        /// Encodes each character as its hex code, writes "0A" for "~", then lowercases and
        /// reverses the whole string; for example "pw" gives "70" and "77", then "7077", then
        /// "7707". Mid and Asc here are 1-based Visual Basic helpers.
        /// </summary>
        private string Encrypt(string value)
        {
            string result = default(string);

            var length = value.Length + 1;
            var i = 1;
            if (isNullOrEmpty(value)) {
                return "";
            }

            while ((i < length))
            {
                if ((Strings.Mid(value, i, 1) == "~"))
                {
                    result = (result + "0A");

                }
                else
                {
                    result = result + (Conversion.Hex(Strings.Asc(Strings.Mid(value, i, 1))));
                }

                i = i + 1;

            }

            return Strings.StrReverse(result.ToLower());
        }

        private string Decrypt(string value)
        {
            string result = "";

            if (isNullOrEmpty(value)) {
                return "";
            }

            // Undoes Encrypt: the text is reversed back, then read two hex digits at a time, with
            // "0a" standing for "~". For example, "7707" gives "7077", then "pw".
            var hex = Strings.StrReverse(value);
            var i = 1;

            // Pairs start at positions 1, 3, 5 and so on; a trailing single digit in an odd-length
            // input is never read.
            while ((i < hex.Length))
            {
                if ((Strings.Mid(hex, i, 2) == "0a"))
                {
                    result = (result + "~");

                }
                else
                {
                    result = result + Strings.Chr(Convert.ToInt32(Strings.Mid(hex, i, 2), 16));
                }

                i = i + 2;

            }

            return result;
        }

        private bool isNullOrEmpty(string value)
        {
            if (string.IsNullOrEmpty(value))
            {
                return true;
            }

            return false;
        }

        /// <summary>
        /// Builds a fresh connection from the current settings and opens it, so property changes
        /// made since the last call take effect here. Only MySqlException is caught; other
        /// exceptions, such as one from a malformed setting, reach the caller.
        /// </summary>
        public void connectToDatabase()
        {

            if (conn != null)
            {
                conn.Close();

            }

            try
            {

                conn = new MySqlConnection(getConnectionStringValue());


                conn.Open();

                logPrint("Successfully connected to " + DNSHostname + @"\" + DatabaseName);

                isConnectionSuccessful = true;

            }
            catch (MySqlException ex)
            {

                // On failure the error is shown, the new connection is closed and the flag
                // cleared; conn still refers to that unopened object.
                mysqlError(ex.Message);
                closeDatabase();
                isConnectionSuccessful = false;

            }



        }

        public MySqlConnection getConnection()
        {
            return conn;
        }

        /// <summary>
        /// Opens conn without creating it, so connectToDatabase must have run first. A missing or
        /// failed connection is only reported in a message box and the method returns normally, so
        /// the caller's next command is what fails into that caller's own catch.
        /// </summary>
        public void openDatabase()
        {

            try
            {
                conn.Open();
                logPrint("Database " + DatabaseName + " is ready to be use");


            }
            catch (Exception ex)
            {

                mysqlError(ex.Message);


            }
        }

        /// <summary>
        /// Uses ?. so it can run before any connection exists.
        /// </summary>
        public void closeDatabase()
        {

            try
            {
                conn?.Close();
                logPrint("Database " + DatabaseName + " has been terminated or closed");

            }
            catch (MySqlException ex)
            {

                mysqlError(ex.Message);
            }
        }

        public void executeQuery(string query)
        {

            MySqlCommand cmd;
            if (conn != null)
            {
                conn.Close();

            }


            try
            {

                // The connection is closed and then reopened so every statement starts from a
                // freshly opened connection, and it is closed again once the statement has run.
                openDatabase();

                cmd = new MySqlCommand();

                cmd.Connection = conn;
                cmd.CommandType = CommandType.Text;
                cmd.CommandText = query;
                // The affected-row count is not returned to the caller.
                cmd.ExecuteNonQuery();

                logPrint("Successfully performed query: " + query);
                closeDatabase();

            }
            catch (Exception ex)
            {

                mysqlError(ex.Message);
                closeDatabase();


            }
        }

        public string getSpecificData(string field, string table, string refer, string value)
        {
            if (conn != null)
            {
                conn.Close();
            }

            string result = default(string);

            string results;

            try
            {
                openDatabase();

                results = "";
                MySqlCommand cmd = new MySqlCommand("Select " + quoteIdentifier(field) + " from " + quoteIdentifier(table) + " where " + quoteIdentifier(refer) + " = @value", conn);
                cmd.Parameters.AddWithValue("@value", value ?? "");
                MySqlDataReader reader = cmd.ExecuteReader();
                // Rows are read to the end, so with several matches the last row's value wins.
                // With no match the result is "", and on an error it is null.
                while (reader.Read())
                {
                    // reader[field] looks the column up by the name as passed, so it must match
                    // the result column's name.
                    results = reader[field].ToString();
                }
                closeDatabase();
                result = results;


            }
            catch (Exception ex)
            {

                mysqlError(ex.Message);
                closeDatabase();


            }

            return result;
        }

        /// <summary>
        /// Splits on dots so that qualified names stay qualified, wraps each part in backticks and
        /// doubles any backtick inside it; "db.my`col" becomes `db`.`my``col`, and null becomes the
        /// empty quoted name ``.
        /// </summary>
        private static string quoteIdentifier(string name)
        {
            string[] parts = (name ?? "").Split('.');
            for (int i = 0; i < parts.Length; i++)
            {
                parts[i] = "`" + parts[i].Replace("`", "``") + "`";
            }
            return string.Join(".", parts);
        }

        /// <summary>
        /// Errors passed here are shown in a modal exclamation box titled "Warning!" and not
        /// rethrown, so the caller carries on and returns its default result or leaves its control
        /// partly filled.
        /// </summary>
        private void mysqlError(string msg)
        {
            Interaction.MsgBox(msg, MsgBoxStyle.Exclamation, "Warning!");
        }

        private void logPrint(string val)
        {
        }

        /// <summary>
        /// Clears rows but keeps columns, which retrieveTableDataUsingListview depends on when it
        /// calls this before filling.
        /// </summary>
        public void initializeListview(ListView lst)
        {


            lst.Items.Clear();
            lst.GridLines = true;
            lst.MultiSelect = true;
            lst.View = View.Details;
            lst.Scrollable = true;
        }

        public void retrieveTableColumnUsingListview(ListView lst, bool includeDataItems)
        {

            if (getConnection() != null)
            {
                closeDatabase();
            }
            try
            {
                openDatabase();

                // MySqlQuery must already be set; its result supplies the headers.
                MySqlCommand cmd = new MySqlCommand(MySqlQuery);
                initializeListview(lst);

                cmd.Connection = getConnection();
                MySqlDataReader SDR = cmd.ExecuteReader();



                // Headers come from the result's column names and replace any earlier ones. No
                // rows are read here, and each column is 80 pixels wide and left-aligned.
                lst.Columns.Clear();
                for (short x = 0; (x <= (SDR.FieldCount - 1)); x++)
                {
                    lst.Columns.Add(SDR.GetName(x), 80, HorizontalAlignment.Left);
                }
                closeDatabase();
                // Filling the rows runs MySqlQuery a second time on a newly opened connection,
                // because the connection above has been closed.
                if (includeDataItems == true)
                {
                    retrieveTableDataUsingListview(lst);
                }

            }
            catch (Exception ex)
            {

                mysqlError(ex.Message);
                closeDatabase();
            }
        }

        public void retrieveTableDataUsingListview(ListView lst)
        {


            if (getConnection() != null)
            {
                closeDatabase();
            }

            try
            {
                openDatabase();
                initializeListview(lst);

                MySqlCommand cmd = new MySqlCommand(MySqlQuery);

                cmd.Connection = getConnection();
                MySqlDataReader SDR = cmd.ExecuteReader();

                // Rows are added only when headers already exist, for example from
                // retrieveTableColumnUsingListview; otherwise the user is told and no rows are
                // added.
                if ((lst.Columns.Count > 0))
                {
                    while (SDR.Read())
                    {
                        ListViewItem i = new ListViewItem();

                        // The first column becomes the item text and each later column a subitem,
                        // with NULL shown as ""; a row ("x", NULL, "y") becomes item "x" with
                        // subitems "" and "y".
                        i.Text = SDR.IsDBNull(0) ? "" : SDR.GetString(0);

                        for (short x = 1; (x <= (SDR.FieldCount - 1)); x++)
                        {


                            if (SDR.IsDBNull(x))
                            {

                                i.SubItems.Add("");

                            }
                            else
                            {
                                i.SubItems.Add(SDR.GetString(x));


                            }


                        }

                        lst.Items.Add(i);

                    }

                    closeDatabase();

                }
                else
                {
                    mysqlError("Cannot use this function, List column is not set");

                }



            }
            catch (Exception ex)
            {

                mysqlError(ex.Message);
                closeDatabase();

            }
        }

        public void initializeComboBox(ComboBox cbo)
        {


            cbo.Items.Clear();
            // DropDownList lets the user pick only listed items, not type new text.
            cbo.DropDownStyle = ComboBoxStyle.DropDownList;

        }

        public void retrieveTableDataUsingComboBox(ComboBox cbo)
        {
            if (getConnection() != null)
            {
                closeDatabase();
            }

            try
            {
                openDatabase();
                initializeComboBox(cbo);

                MySqlCommand cmd = new MySqlCommand(MySqlQuery, getConnection());

                cbo.Items.Clear();
                MySqlDataReader SDR = cmd.ExecuteReader();
                while (SDR.Read())
                {
                    cbo.Items.Add(SDR.GetString(0));
                }
                // The first item is preselected only when the query returned rows; an empty result
                // leaves nothing selected.
                if (cbo.Items.Count > 0)
                {
                    cbo.SelectedIndex = 0;
                }

                closeDatabase();

            }
            catch (Exception ex)
            {

                mysqlError(ex.Message);
                closeDatabase();


            }

        }

        public void retrieveTableDataUsingListBox(ListBox lst)
        {
            if (getConnection() != null)
            {
                closeDatabase();
            }

            try
            {
                openDatabase();


                lst.Items.Clear();
                MySqlCommand cmd = new MySqlCommand(MySqlQuery, getConnection());

                MySqlDataReader SDR = cmd.ExecuteReader();
                while (SDR.Read())
                {
                    // Only the first column of each row is shown; any other columns are ignored.
                    lst.Items.Add(SDR.GetString(0));
                }

                closeDatabase();

            }
            catch (Exception ex)
            {

                mysqlError(ex.Message);
                closeDatabase();


            }
        }

        /// <summary>
        /// Runs the query text as given and returns the named column from the last row read. Unlike
        /// getSpecificData, it returns null rather than "" when no row comes back.
        /// </summary>
        public string getData(string query, string field)
        {
            string result = default(string);
            if (getConnection() != null)
            {
                closeDatabase();
            }

            string res=null;

            try
            {
                openDatabase();

                MySqlCommand cmd = new MySqlCommand(query, getConnection());

                MySqlDataReader SDR = cmd.ExecuteReader();
                while (SDR.Read())
                {

                    res = SDR.GetString(field);

                }

                closeDatabase();
                result = res;
            }
            catch (Exception ex)
            {
                mysqlError(ex.Message);
                closeDatabase();


            }


            return result;

        }

        public void showConnectionForm()
        {
            // Shows the form held in frmDatabase without waiting for it to close.
            frmDatabase.Show();
        }

    }
}
