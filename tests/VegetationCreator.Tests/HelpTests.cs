/*
 * Clicks the Help menu item on a shown Form1, lets an OnDialog timer record and close the FHelp
 * window that opens, then checks that Help.htm beside the built assembly holds the program's
 * heading.
 */
using System;
using System.IO;
using VegetationCreator;
using Xunit;

public class HelpTests
{
    [Fact]
    public void HelpMenuOpensTheHelpWindowOnTheShippedPage()
    {
        Form1 form = new Form1();
        form.Show();
        string opened = null;
        using (NewTerrainTests.OnDialog(dialog => dialog is FHelp && NewTerrainTests.Close(dialog, dialog.Name, out opened)))
        {
            form.HelpTopicsMenuItem.PerformClick();
        }
        form.Close();

        Assert.Equal("FHelp", opened);
        string page = Path.Combine(Path.GetDirectoryName(new Uri(typeof(Form1).Assembly.CodeBase).LocalPath), "Help.htm");
        Assert.Contains("<h1>Vegetation Creator</h1>", File.ReadAllText(page));
    }
}
