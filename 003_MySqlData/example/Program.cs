/*
 * Fills an ArrayListHash with three MySqlParameter objects and prints the list after each change,
 * to check that lookup by name keeps up with inserts, replacements, removals and Clear.
 */
using System;
using MySql.Data.MySqlClient;

// Keeps parameters in an ArrayListHash and finds them by name and by index.
public static class Program
{
    private static void Show(ArrayListHash list, string step)
    {
        Console.Write(step + ":");
        foreach (MySqlParameter p in list)
        {
            Console.Write(" " + p.ParameterName + "=" + p.Value);
        }
        Console.WriteLine();
    }

    public static void Main()
    {
        var list = new ArrayListHash();
        var id = new MySqlParameter("@id", 1);
        list.Add(id);
        list.Add(new MySqlParameter("@name", "Ann"));
        list.Add(new MySqlParameter("@city", "Oslo"));
        Show(list, "added");
        Console.WriteLine("by name @name: " + ((MySqlParameter)list["@name"]).Value);
        // A name that was never added gives null, which is printed as the word null.
        Console.WriteLine("by name @none: " + (list["@none"] ?? "null"));
        Console.WriteLine("by index 2: " + ((MySqlParameter)list[2]).ParameterName);
        Console.WriteLine("IndexOf @id: " + list.IndexOf(id));

        // Inserting at 1 moves @name and @city up one place.
        list.Insert(1, new MySqlParameter("@age", 30));
        Show(list, "inserted @age at 1");
        // After the insert, index 3 holds @city, so replacing it makes @town findable by name and
        // @city no longer.
        list[3] = new MySqlParameter("@town", "Rome");
        Show(list, "replaced index 3");
        Console.WriteLine("by name @town: " + ((MySqlParameter)list["@town"]).Value + ", @city: " + (list["@city"] ?? "null"));
        // Removal shifts the rest down, leaving @age, @name, @town.
        list.Remove(id);
        Show(list, "removed @id");
        Console.WriteLine("by name @id: " + (list["@id"] ?? "null"));
        list.Clear();
        Console.WriteLine("cleared: count " + list.Count + ", @name " + (list["@name"] ?? "null"));
    }
}
