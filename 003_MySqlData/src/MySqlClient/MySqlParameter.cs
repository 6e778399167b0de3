namespace MySql.Data.MySqlClient
{
  /// <summary>
  /// A named value, as ArrayListHash keeps it and finds it by its name.
  /// </summary>
  public class MySqlParameter
  {
    public MySqlParameter(string parameterName, object value)
    {
      ParameterName = parameterName;
      Value = value;
    }

    public string ParameterName { get; set; }

    public object Value { get; set; }
  }
}
