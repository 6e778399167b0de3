/*
 * Prints a few string and bitmap resources from MySQL.Utility, then builds an IconInfo, an
 * InfoDialogResult and an enum value and prints their fields. Bitmaps are shown by their Size
 * only.
 */
using System;
using System.Windows.Forms;
using MySQL.Utility;
using MySQL.Utility.Classes.MySQLWorkbench;
using MySQL.Utility.Structs;

// Reads the library's resource strings and bitmaps and uses its structs and enum.
public static class Program
{
    public static void Main()
    {
        Console.WriteLine("OkButtonDefaultText: " + Resources.OkButtonDefaultText);
        Console.WriteLine("ConnectionStatusBad: " + Resources.ConnectionStatusBad);
        Console.WriteLine("ConnectionTypeSshText: " + Resources.ConnectionTypeSshText);
        // The resource is used as a format string, with "example" as its one argument.
        Console.WriteLine("CloseWBAdviceToDelete: " + string.Format(Resources.CloseWBAdviceToDelete, "example"));
        Console.WriteLine("help: " + Resources.help.Size);
        Console.WriteLine("no: " + Resources.no.Size);
        Console.WriteLine("SakilaLogo: " + Resources.SakilaLogo.Size);
        Console.WriteLine("yes: " + Resources.yes.Size);

        var icon = new IconInfo { fIcon = true, xHotspot = 8, yHotspot = 8 };
        Console.WriteLine("IconInfo: fIcon " + icon.fIcon + ", hotspot " + icon.xHotspot + "," + icon.yHotspot);
        var result = new InfoDialogResult(DialogResult.OK, true);
        Console.WriteLine("InfoDialogResult: " + result.DialogResult + ", checkbox " + result.InfoCheckboxValue);
        // Printing the enum gives its name; the cast gives its underlying number.
        Console.WriteLine("MySqlWorkbenchConnectionType: " + MySqlWorkbenchConnectionType.Ssh + " = " + (int)MySqlWorkbenchConnectionType.Ssh);
    }
}
