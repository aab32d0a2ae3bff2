/*
 * Has the user choose a serial port, opens it, prints each of the radio's query answers, closes
 * the port and prints one randomly generated test position.
 */
using TetraCat;
using tetracat_space;

namespace TetraCat.Example
{
    // Picks the radio's port in the comport dialog, prints the radio's answers and a test position.
    internal static class Program
    {
        /// <summary>
        /// The dialog is a Windows Forms window, which needs a single-threaded apartment.
        /// </summary>
        [STAThread]
        private static void Main(string[] args)
        {
            var dialog = new formListComports(args.Length > 0 ? args[0] : "");
            // Cancelling or closing the dialog ends the program before any port is opened.
            if (dialog.ShowDialog() != DialogResult.OK)
                return;

            var pei = new tetra_cat_pei();
            // Opens the chosen port at 9600 baud; on failure nothing is queried.
            if (!pei.SetSerialPort(dialog.ChoosenComport, 9600))
            {
                Console.WriteLine("The port \"" + dialog.ChoosenComport + "\" could not be opened.");
                return;
            }
            Console.WriteLine("Manufacturer: " + pei.GetManufactor());
            Console.WriteLine("Model: " + pei.GetModellIdentification());
            Console.WriteLine("Software version: " + pei.GetSwVersion());
            Console.WriteLine("ATI: " + pei.GetAti());
            Console.WriteLine("CSQ: " + pei.GetCSQ());
            Console.WriteLine("CREG: " + pei.GetCreg());
            Console.WriteLine("Operating mode: " + pei.GetOpMode());
            Console.WriteLine("GPS position: " + pei.GetGps());
            Console.WriteLine("Cells:");
            // A null cell list is treated as empty, so only the heading prints.
            foreach (string cell in pei.GetRSSI() ?? new string[0])
                Console.WriteLine("  " + cell);
            pei.Close();

            Console.WriteLine("Test position: " + new RandomGpsGenerator().GetRandomPoint());
        }
    }
}
