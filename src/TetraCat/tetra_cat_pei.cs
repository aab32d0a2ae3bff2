/*
 * Queries a radio terminal with AT commands over a serial port and returns the parsed replies as
 * strings. SetSerialPort opens the port first. Each Get method then checks the port, writes a
 * command ending in "\n\r" through Send, and reads the answer one character at a time with
 * ReceiveAT or ReceiveAT_RSII. The receive methods strip line breaks, the response prefix and OK
 * from the answer. FlagSendActive and FlagReceive are shared between these steps, and Send writes
 * nothing while either flag is set.
 */
using System.IO.Ports;
using System.Linq;
using System;
using System.Threading.Tasks;
using System.Windows.Forms;
namespace TetraCat
{
    public class tetra_cat_pei
    {
        /// <summary>
        /// Null until SetSerialPort succeeds and again after Close; CheckSerialValid tests it
        /// before every query.
        /// </summary>
        public SerialPort _serialPort;
		public int  RxResetCounter = 0;
		public bool IsRxError = true;

		/// <summary>
		/// Set only while a write or a read is running; Send checks both flags and returns without
		/// writing if either is set.
		/// </summary>
		private bool FlagSendActive = false;
		private bool FlagReceive = false;

		public tetra_cat_pei() { }
		public void Close()
		{
			if (_serialPort != null)
			{
				_serialPort.Close();
				_serialPort = null;
			}
		}
		/// <summary>
		/// Opens the port as 8 data bits, no parity, one stop bit, with 1500 ms read and write
		/// timeouts; if Open throws, the field is reset to null and false is returned.
		/// </summary>
		public bool SetSerialPort(string ComPort, int Baudrate)
		{
			
			bool retVal = true;

			_serialPort = new SerialPort(ComPort, Baudrate, System.IO.Ports.Parity.None, 8, System.IO.Ports.StopBits.One);
			
			_serialPort.ReadTimeout = 1500;
			_serialPort.WriteTimeout = 1500;
			try
			{
				RxResetCounter = 0;
				_serialPort.Open();
			}
			catch (Exception)
			{
				_serialPort = null;
				retVal = false;
			}
			return retVal;

		}
		private void wUARTConsole(string s)
		{
			Console.WriteLine(DateTime.Now.ToLongTimeString() + " " + s);
		}
		private void ResetRx()
		{
			string Msg = "";
			char c = ' ';
			bool flag= true;
			while (flag)
			{
				c = (char) _serialPort.ReadChar();
				Msg = Msg + c;
                wUARTConsole("   LOG " + Msg);
                Task.Delay(25);
			}
		}
		/// <summary>
		/// On a write failure the port is closed but the field is kept, so CheckSerialValid then
		/// fails through IsOpen.
		/// </summary>
		public void Send(string s)
		{
			if (FlagSendActive || FlagReceive)
			{
				return;
			}
			if (_serialPort == null)
				return;
			try
			{
				FlagSendActive = true;
				wUARTConsole("tx " + s);
				_serialPort.Write(s);
				FlagSendActive=false;
			}
			catch (Exception)
			{
				FlagSendActive = false;
				Console.Write("Exception - Send " +_serialPort.PortName);
				_serialPort.Close();
				MessageBox.Show("Please check comport settings -> " + _serialPort.PortName, "TetraCat - Comport ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
		}

		/// <summary>
		/// Reads until the text ends with cmd or contains ERROR, then reads on to "\r\nOK", or to
		/// the next "\r\n" after an error. With an empty cmd the first loop stops after one
		/// character. A timeout exception ends reading, and the partial text is still processed.
		/// </summary>
		public string ReceiveAT(string cmd)
		{
			string Msg = "";
			char c = ' ';
			FlagReceive = true;
			wUARTConsole("rx wait " + cmd);
			bool errorflag = false;
			bool blnTrimRx = true;
			if (cmd == "")
				blnTrimRx = false;
			try
			{
				// on receive serial port the errror code at first
				do
				{
					c = (char)_serialPort.ReadChar();
					Msg = Msg + c;
					if (Msg.Contains("ERROR"))
					{
						errorflag = true;
					}

				} while ((cmd != "") && (!Msg.EndsWith(cmd)) && !errorflag);

                if (errorflag)
                {
                    do
                    {
                        c = (char)_serialPort.ReadChar();
                        Msg = Msg + c;


                    } while (!Msg.EndsWith("\r\n"));
                }
                else
                {
                    do
                    {
                        c = (char)_serialPort.ReadChar();
                        Msg = Msg + c;

                    } while (!Msg.EndsWith("\r\nOK"));

                }
			}
			catch (Exception e1)
			{
				Console.Write(e1.ToString());
			}
			if (errorflag)
			{
					FlagReceive = false;
					return "";
			}

			// Example: "\r\n+CSQ: 20,99\r\n\r\nOK" loses its breaks and "+CSQ:", is trimmed to
			// "20,99OK", and then becomes "20,99".
			if (blnTrimRx)
			{
				Msg = Msg.Replace("\n", "");
				Msg = Msg.Replace("\r", "");
				Msg = Msg.Replace(cmd + ":", "");
				Msg = Msg.Trim();
			}
				Msg = Msg.Replace("OK", "");
				FlagReceive = false;
				return Msg;
			
		}
		
		/// <summary>
		/// Reads until the text ends with OK or holds ERROR; returns null if there is no port, the
		/// reply is shorter than 4 characters, or it contains +CT, +CR, ERROR or CLVL.
		/// </summary>
		public string[] ReceiveAT_RSII(string cmd)
		{
			//***************** Physical Ciell 
			//AT+GCLI?
			//+GCLI:49265,2,2
			//+GCLI:61126,2,2
			//+GCLI:?

			string Msg = "";
			char c = ' ';

			if (_serialPort == null)
				return null;
			FlagReceive = true;
			wUARTConsole("rx wait " + cmd);
			bool errorflag = false;

			try
			{
				//on receive the last command first.. go on
				do
				{
					c = (char)_serialPort.ReadChar();
					Msg = Msg + c;
					if (Msg.Contains("ERROR"))
					{
						errorflag = true;
					}
				
				} while ((!Msg.EndsWith("OK")) && (!errorflag));
				
				//get rest of rx
				if (errorflag)
				{
					do
					{
						c = (char)_serialPort.ReadChar();
						Msg = Msg + c;

					} while (!Msg.EndsWith("\r\n"));
				}
			}
			catch (Exception e1)
			{
				Console.Write(e1.ToString());
			}
			FlagReceive = false;
			if ((Msg.Contains("+CT")) || (Msg.Contains("+CR")) || (Msg.Length < 4) || (Msg.Contains("ERROR")) || (Msg.Contains("CLVL")))
			{
				return null;
			}
			string[] RSSIarr = null;
			try
			{
				// 11 = {9,+GCLI:}-{"\n\r+GCLI:12658,2,2\n\r+GCLI:18723,2,2\n\r+GCLI:18723,2,2\n\r+GCLI:18723,2,2\n\r+GCLI:18723,2,2\n\r+GCLI:18723,2,2"}[76]
				Msg = Msg.Replace("OK", "");
				Msg = Msg.Replace(cmd + ":", "");
				Msg = Msg.Replace("\r\n\r", "");
				Msg = Msg.Replace("\r", "");
				Msg = Msg.Replace("\n", ":");
				Msg = Msg.Remove(0, 1);
				Msg = Msg.Remove(Msg.Length-1, 1);
    
				RSSIarr = Msg.Split(':');

            }
			catch (Exception)
			{
			}
			return RSSIarr;

		}
		

		public string GetCSQ()
		{
			if (!CheckSerialValid())
				return "";
			Send("AT+CSQ?" + "\n\r");
			return this.ReceiveAT("+CSQ");
		}
		public string GetGps()
		{
			if (!CheckSerialValid())
				return "";
			Send("AT+GPSPOS?" + "\n\r");
			return this.ReceiveAT("+GPSPOS");

		}
		public string GetSwVersion()
		{
			if (!CheckSerialValid())
				return "";
			Send("AT+GMR?" + "\n\r");
			return this.ReceiveAT("+GMR");

		}

		/// <summary>
		/// Requires both a port object and an open port, so a port that Send closed after a write
		/// failure counts as invalid.
		/// </summary>
		private bool CheckSerialValid()
		{
			if (_serialPort == null)
				return false;
			if (!_serialPort.IsOpen)
				return false;
			return true;
		}
		public string GetCreg()
		{
			if (CheckSerialValid()==false)
				return "";
			Send("AT+CREG?" + "\n\r");
			return this.ReceiveAT("+CREG");

		}
		public string GetManufactor()
		{
			if (CheckSerialValid() == false)
				return "";
			Send("AT+GMI" + "\n\r");
			return this.ReceiveAT("+GMI");

		}
		public string GetOpMode()
		{
			if (CheckSerialValid() == false)
				return "";
			string CTOM = "";
			Send("at+ctom?" + "\n\r");
			// + CTOM: 0
			CTOM = this.ReceiveAT("+CTOM");
			// Accepts only replies of 1 to 3 characters and uses the first digit as the index into
			// the mode names, so "0" gives "V+D (trunked mode operation)".
			if ((CTOM == null) || (CTOM.Length > 3) || (CTOM.Length == 0))
			{
				return "";
			}
			int CTOMint = int.Parse(CTOM[0].ToString());
			string[] CTOMmode = { "V+D (trunked mode operation)", "DMO", "V+D with dual watch of DMO", "DMO with dual watch of V+D", "V+D and DMO (used in conjunction CTSP command)", "DMO Gateway", "DMO Repeater" };
			return CTOMmode[CTOMint];

		}
		public string GetAti()
		{
			if (CheckSerialValid() == false)
				return "";
			// The empty cmd makes ReceiveAT read up to "\r\nOK" without trimming, so only "OK" is
			// removed from the text.
			Send("ati" + "\n\r");
			return this.ReceiveAT("");

		}
		public string GetModellIdentification()
		{
			if (CheckSerialValid() == false)
				return "";
			Send("AT+GMM" + "\n\r");
			return this.ReceiveAT("+GMM");

		}


		public string [] GetRSSI()
		{
			if (CheckSerialValid() == false)
				return null;
			Send("AT+GCLI?" + "\n\r");
			return this.ReceiveAT_RSII("+GCLI");
		}

		
	}
}
