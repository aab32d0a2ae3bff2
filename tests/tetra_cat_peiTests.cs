using System.Diagnostics;
using System.Windows.Forms;
using TetraCat;
using Xunit;

// The tests share the working directory, where the radio stand-ins and the dialog's ports live.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class tetra_cat_peiTests : IDisposable
{
    private const string Profile = @"
AT+GMI
  +GMI: Test Radio Maker
AT+GMM
  +GMM: TR-1
AT+GMR?
  +GMR: 2.5.1
ati
  Test Radio
  Build 7
AT+CSQ?
  +CSQ: 15,99
AT+CREG?
  +CREG: 0,1
at+ctom?
  +CTOM: 0
AT+GPSPOS?
  +GPSPOS: 51.4344N,6.7623E
AT+GCLI?
  +GCLI:49265,2,2
  +GCLI:61126,2,2
  +GCLI:18723,3,1
";

    private static readonly string RadioPath =
        Path.GetFullPath(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "../../../../stubs/radio"));

    private readonly tetra_cat_pei pei = new tetra_cat_pei();
    private readonly List<string> ports = new List<string>();
    private readonly List<Process> radios = new List<Process>();

    // Serves a radio stand-in on ./port, answering from the given profile.
    private void Serve(string port, string profile)
    {
        File.WriteAllText(port + ".txt", profile);
        radios.Add(Process.Start(new ProcessStartInfo(RadioPath, port + " " + port + ".txt") { UseShellExecute = false }));
        ports.Add(port);
        for (int i = 0; i < 100 && !File.Exists(port); i++)
            Thread.Sleep(50);
    }

    private void Open()
    {
        Serve("COM5", Profile);
        Assert.True(pei.SetSerialPort("COM5", 9600));
    }

    public void Dispose()
    {
        pei.Close();
        foreach (Process radio in radios)
        {
            if (!radio.HasExited)
                radio.Kill();
        }
        foreach (string port in ports)
        {
            File.Delete(port);
            File.Delete(port + ".txt");
        }
    }

    [Fact]
    public void OpensAndClosesThePortAndReportsABrokenLink()
    {
        Open();
        pei.Close();
        Assert.Equal("", pei.GetCSQ());
        Assert.False(pei.SetSerialPort("COM99", 9600));

        // With the radio gone a write fails and the comport message box shows; it is closed here.
        Assert.True(pei.SetSerialPort("COM5", 9600));
        radios[0].Kill();
        radios[0].WaitForExit();
        string caption = null;
        using var timer = new System.Windows.Forms.Timer { Interval = 200 };
        timer.Tick += (sender, e) => Application.OpenForms.Cast<Form>().ToList().ForEach(box => { caption = box.Text; box.Close(); });
        timer.Start();
        pei.Send("AT+CSQ?\n\r");
        Assert.Equal("TetraCat - Comport ERROR", caption);
    }

    [Fact]
    public void ReadsTheIdentity()
    {
        Open();
        Assert.Equal("Test Radio Maker", pei.GetManufactor());
        Assert.Equal("TR-1", pei.GetModellIdentification());
        Assert.Equal("2.5.1", pei.GetSwVersion());
        Assert.Equal("Test Radio\r\nBuild 7", pei.GetAti().Trim());
    }

    [Fact]
    public void ReadsTheNetworkStatus()
    {
        Open();
        Assert.Equal("15,99", pei.GetCSQ());
        Assert.Equal("0,1", pei.GetCreg());
        Assert.Equal("V+D (trunked mode operation)", pei.GetOpMode());
    }

    [Fact]
    public void ReadsTheGpsPosition()
    {
        Open();
        Assert.Equal("51.4344N,6.7623E", pei.GetGps());
    }

    [Fact]
    public void ReadsTheCellList()
    {
        Open();
        Assert.Equal(new[] { "49265,2,2", "61126,2,2", "18723,3,1" }, pei.GetRSSI());
    }

    [Fact]
    public void ErrorPathsGiveEmptyAnswers()
    {
        // Before a port is open every query answers "", GetRSSI null.
        Assert.All(new Func<string>[] { pei.GetManufactor, pei.GetModellIdentification, pei.GetSwVersion, pei.GetAti,
                                        pei.GetCSQ, pei.GetCreg, pei.GetOpMode, pei.GetGps }, query => Assert.Equal("", query()));
        Assert.Null(pei.GetRSSI());

        Serve("COM6", "at+ctom?\n  +CTOM: 0,1,2\nAT+CSQ?\n  +CSQ: 15,99\n");
        Assert.True(pei.SetSerialPort("COM6", 9600));

        // A command that the radio answers with ERROR.
        pei.Send("AT+XYZ\n\r");
        Assert.Equal("", pei.ReceiveAT("+XYZ"));
        pei.Send("AT+XYZ\n\r");
        Assert.Null(pei.ReceiveAT_RSII("+XYZ"));

        // An operating mode reply of more than three characters.
        Assert.Equal("", pei.GetOpMode());

        // A reply that never shows the awaited text ends, after the read timeout, with what was read.
        pei.Send("AT+CSQ?\n\r");
        Assert.Equal("+CSQ: 15,99", pei.ReceiveAT("+NONE"));
    }
}
