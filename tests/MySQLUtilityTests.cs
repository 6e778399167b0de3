/*
 * Checks that resource strings load with their exact text and that the bitmaps load at the
 * expected widths: 16 pixels for the icons and 64 for SakilaLogo.
 */
using MySQL.Utility;
using Xunit;

public class MySQLUtilityTests
{
    [Fact]
    public void StringsAndBitmapsLoad()
    {
        Assert.Equal("Ok", Resources.OkButtonDefaultText);
        Assert.Equal("Can't Connect", Resources.ConnectionStatusBad);
        Assert.Equal("Standard (TCP/IP)", Resources.ConnectionTypeStandardTcpText);
        Assert.Equal("mysql-{0}-gpl-{1}-win32.msi", Resources.NewInstallerFilename);
        Assert.Equal(16, Resources.help.Width);
        Assert.Equal(16, Resources.no.Width);
        Assert.Equal(16, Resources.yes.Width);
        Assert.Equal(64, Resources.SakilaLogo.Width);
    }
}
