/*
 * Finds serial ports by querying WMI for Plug and Play devices whose name contains "(COM", splits
 * each name into a port number and a description, and lists them in the combo box as "COMn -
 * description", sorted by description. The port name passed in is preselected, and each selection
 * change stores the chosen port name in ChoosenComport.
 */
using System.Management;

namespace tetracat_space
{
    public partial class formListComports : Form
    {
        public string ChoosenComport = "";

        public formListComports(string actual)
        {
            InitializeComponent();

            string portNameString = "";
            string justPortNameString = "";
            string info = "";
            List<KeyValuePair<int, string>> comports = new List<KeyValuePair<int, string>>();

            using (ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT * FROM Win32_PnPEntity WHERE Name LIKE '%(COM%'"))
            {
                foreach (ManagementObject queryObj in searcher.Get())
                {
                    if (queryObj == null) break;
                    portNameString = queryObj["Name"].ToString();
                    if (portNameString == null) break;



                    // Splits at the last "(": "USB Serial Device (COM3)" gives info "USB Serial
                    // Device " and, after stripping brackets, line breaks and "COM", the number
                    // "3".
                    info = portNameString.Substring(0, portNameString.LastIndexOf("("));
                    justPortNameString = portNameString.Substring(portNameString.LastIndexOf("("));
                    justPortNameString = justPortNameString.Replace("(", "");
                    justPortNameString = justPortNameString.Replace(")", "");
                    justPortNameString = justPortNameString.Replace("\r\n", "");
                    justPortNameString = justPortNameString.Replace("COM", "");
                    justPortNameString = justPortNameString.Trim();


                    // Only one- or two-digit numbers are kept, so COM100 and above are skipped; a
                    // non-numeric remainder would make int.Parse throw.
                    if (justPortNameString.Length <= 2)
                    {
                        comports.Add(new KeyValuePair<int, string>(
                            int.Parse(justPortNameString),
                            info));
                    }
                }

                foreach (var keyValue in comports.OrderBy(p => p.Value))
                {
                    cbComports.Items.Add("COM" + keyValue.Key.ToString() + " - " + keyValue.Value);
                }
                foreach (string s in cbComports.Items)
                {

                    // The first five characters of "COM3 - x" are "COM3 ", trimmed to "COM3";
                    // "COM12 - x" gives "COM12".
                    if (s.Substring(0, 5).Replace("-", "").Trim() == actual)
                    {
                        cbComports.Text = s;
                    }
                }
            }



        }

        private void cbComports_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Uses the same prefix rule as the preselection, so the value matches the format of
            // the constructor's argument.
            ChoosenComport = cbComports.Text.Substring(0, 5).Replace("-", "").Trim();
        }
    }
}
