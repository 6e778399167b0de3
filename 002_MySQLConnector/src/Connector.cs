using System.Windows.Forms;

namespace MySQLConnector
{
    // The connection form that MySQLConnectorLibrary creates once and shows through
    // showConnectionForm: a plain window with nothing on it.
    public partial class Connector : Form
    {
        public Connector()
        {
            Text = "Connector";
        }
    }
}
