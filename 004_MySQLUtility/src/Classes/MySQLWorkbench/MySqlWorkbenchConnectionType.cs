namespace MySQL.Utility.Classes.MySQLWorkbench
{
  /// <summary>
  /// Specifies the type of a MySQL Workbench connection.
  /// </summary>
  public enum MySqlWorkbenchConnectionType
  {
    /// <summary>
    /// Standard TCP/IP connection.
    /// </summary>
    Tcp = 0,

    /// <summary>
    /// Connection through named pipes.
    /// </summary>
    NamedPipes = 1,

    /// <summary>
    /// Connection through an SSH tunnel.
    /// </summary>
    Ssh = 2,

    /// <summary>
    /// Unknown connection type.
    /// </summary>
    Unknown = 3
  }
}
