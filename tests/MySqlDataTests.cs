/*
 * Checks that ArrayListHash keeps its name lookup in step with positional inserts, replacements,
 * removals and Clear, comparing stored parameters by reference.
 */
using MySql.Data.MySqlClient;
using Xunit;

public class MySqlDataTests
{
    [Fact]
    public void ArrayListHashKeepsNamesInStepWithItems()
    {
        var list = new ArrayListHash();
        var id = new MySqlParameter("@id", 1);
        var name = new MySqlParameter("@name", "Ann");
        var city = new MySqlParameter("@city", "Oslo");
        list.Add(id);
        list.Add(name);
        list.Add(city);
        Assert.Same(name, list["@name"]);
        Assert.Same(city, list[2]);

        var age = new MySqlParameter("@age", 30);
        list.Insert(1, age);
        Assert.Equal(1, list.IndexOf(age));
        Assert.Same(age, list["@age"]);

        var town = new MySqlParameter("@town", "Rome");
        list[3] = town;
        Assert.Same(town, list["@town"]);
        // Replacing index 3 must drop the old item's name as well.
        Assert.Null(list["@city"]);

        list.Remove(id);
        Assert.Null(list["@id"]);
        Assert.Equal(new object[] { age, name, town }, list.ToArray());

        list.Clear();
        Assert.Empty(list);
        Assert.Null(list["@name"]);
    }

    [Fact]
    public void UnknownNameGivesNull()
    {
        var list = new ArrayListHash();
        list.Add(new MySqlParameter("@id", 1));
        // Lookup by name is expected to be case-sensitive: @ID does not find @id.
        Assert.Null(list["@ID"]);
    }
}
