// Stand-in for WMI, the Windows service that formListComports asks for serial ports; WMI is not
// there off Windows. Only the members that formListComports calls are here. Each entry of the
// working directory named COM and a number (a serial device, or a link to one or to a
// pseudo-terminal) is one serial port, named "<description> (COMn)"; the description is the
// link's target, or the entry's own path when it is no link.
using System.Collections.Generic;
using System.IO;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;

namespace System.Management
{
    public class ManagementObjectSearcher : IDisposable
    {
        // The query is always formListComports' search for serial ports, which Get() answers.
        public ManagementObjectSearcher(string queryString) { }

        public IEnumerable<ManagementObject> Get()
        {
            foreach (string path in Directory.GetFileSystemEntries(Directory.GetCurrentDirectory()))
            {
                string name = Path.GetFileName(path);
                if (Regex.IsMatch(name, "^COM[0-9]+$"))
                {
                    yield return new ManagementObject(ReadLink(path) + " (" + name + ")");
                }
            }
        }

        public void Dispose() { }

        [DllImport("libc")]
        private static extern long readlink(string path, byte[] buffer, ulong size);

        private static string ReadLink(string path)
        {
            byte[] buffer = new byte[4096];
            long length = readlink(path, buffer, (ulong)buffer.Length);
            return length < 0 ? path : Encoding.UTF8.GetString(buffer, 0, (int)length);
        }
    }

    public class ManagementObject
    {
        private readonly string name;

        public ManagementObject(string name)
        {
            this.name = name;
        }

        public object this[string propertyName] => propertyName == "Name" ? name : null;
    }
}
