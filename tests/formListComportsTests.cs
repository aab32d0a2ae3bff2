using System.Runtime.InteropServices;
using System.Windows.Forms;
using tetracat_space;
using Xunit;

public class formListComportsTests : IDisposable
{
    private static readonly string[] Ports = { "COM3", "COM12", "COM123" };

    [DllImport("libc")]
    private static extern int symlink(string target, string linkPath);

    public formListComportsTests()
    {
        symlink("/dev/ttyUSB0", "COM3");
        symlink("/dev/ttyACM0", "COM12");
        symlink("/dev/ttyS0", "COM123");
    }

    public void Dispose()
    {
        foreach (string port in Ports)
            File.Delete(port);
    }

    // The dialog lists the ports of one or two digits sorted by description, preselects the
    // port passed in, takes the entry chosen and closes with OK.
    [Fact]
    public void ListsPortsAndTakesTheChosenOne()
    {
        using var form = new formListComports("COM3");
        var combo = (ComboBox)form.Controls.Find("cbComports", false)[0];

        Assert.Equal(new[] { "COM12 - /dev/ttyACM0 ", "COM3 - /dev/ttyUSB0 " }, combo.Items.Cast<string>());
        Assert.Equal("COM3", form.ChoosenComport);

        combo.SelectedIndex = 0;
        Assert.Equal("COM12", form.ChoosenComport);

        form.Shown += (sender, e) => ((Button)form.Controls.Find("button1", false)[0]).PerformClick();
        Assert.Equal(DialogResult.OK, form.ShowDialog());
    }
}
