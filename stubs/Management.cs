// Stand-in for WMI (System.Management), written from this program's callers: Mono's own
// System.Management throws NotImplementedException. It answers the two queries the program
// makes, Win32_SerialPort and Win32_OperatingSystem, from this machine.
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Linq;

namespace System.Management
{
    public class ManagementBaseObject
    {
        private readonly Dictionary<string, object> properties;

        internal ManagementBaseObject(Dictionary<string, object> properties)
        {
            this.properties = properties;
        }

        public object this[string propertyName]
        {
            // A property name not in the dictionary throws KeyNotFoundException here, unlike
            // System.Management, which throws ManagementException.
            get { return properties[propertyName]; }
        }
    }

    public class ManagementObject : ManagementBaseObject
    {
        internal ManagementObject(Dictionary<string, object> properties) : base(properties)
        {
        }
    }

    public class ManagementObjectCollection : IEnumerable<ManagementBaseObject>, IDisposable
    {
        private readonly List<ManagementBaseObject> items;

        internal ManagementObjectCollection(List<ManagementBaseObject> items)
        {
            this.items = items;
        }

        public int Count
        {
            get { return items.Count; }
        }

        public IEnumerator<ManagementBaseObject> GetEnumerator()
        {
            return items.GetEnumerator();
        }

        Collections.IEnumerator Collections.IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }

        public void Dispose()
        {
        }
    }

    public class ManagementObjectSearcher : IDisposable
    {
        private const string ByIdFolder = "/dev/serial/by-id";
        private readonly string query;

        public ManagementObjectSearcher(string queryString)
        {
            query = queryString;
        }

        public ManagementObjectCollection Get()
        {
            List<ManagementBaseObject> result = new List<ManagementBaseObject>();
            // The query is not parsed as WQL, only searched for a class name, so WHERE clauses and
            // selected properties are ignored and any other query gives an empty collection rather
            // than being run or rejected.
            string upper = query.ToUpperInvariant();
            if (upper.Contains("WIN32_SERIALPORT"))
            {
                foreach (string port in SerialPort.GetPortNames())
                {
                    // Each port carries only DeviceID and Caption, so asking for any other
                    // Win32_SerialPort property throws.
                    result.Add(new ManagementObject(new Dictionary<string, object>
                    {
                        { "DeviceID", port },
                        { "Caption", PortCaption(port) },
                    }));
                }
            }
            else if (upper.Contains("WIN32_OPERATINGSYSTEM"))
            {
                result.Add(new ManagementObject(new Dictionary<string, object>
                {
                    { "Caption", SystemName() },
                }));
            }
            return new ManagementObjectCollection(result);
        }

        /// <summary>
        /// The name of the /dev/serial/by-id link that points at the port, '_' read as space; the
        /// port name itself when no link points at it.
        /// </summary>
        private static string PortCaption(string port)
        {
            if (Directory.Exists(ByIdFolder))
            {
                string target = Path.GetFullPath(port);
                foreach (string link in Directory.GetFileSystemEntries(ByIdFolder))
                {
                    string pointsAt = ReadLink(link);
                    if (pointsAt == null)
                        continue;
                    if (!Path.IsPathRooted(pointsAt))
                        pointsAt = Path.Combine(ByIdFolder, pointsAt);
                    if (Path.GetFullPath(pointsAt) == target)
                        return Path.GetFileName(link).Replace('_', ' ');
                }
            }
            return port;
        }

        private static string ReadLink(string path)
        {
            byte[] buffer = new byte[4096];
            int length = readlink(path, buffer, buffer.Length);
            return length < 0 ? null : Text.Encoding.UTF8.GetString(buffer, 0, length);
        }

        [Runtime.InteropServices.DllImport("libc", SetLastError = true)]
        private static extern int readlink(string path, byte[] buffer, int size);

        private static string SystemName()
        {
            const string osRelease = "/etc/os-release";
            if (File.Exists(osRelease))
            {
                string line = File.ReadAllLines(osRelease).FirstOrDefault(l => l.StartsWith("PRETTY_NAME="));
                if (line != null)
                    return line.Substring("PRETTY_NAME=".Length).Trim('"');
            }
            return Environment.OSVersion.ToString();
        }

        public void Dispose()
        {
        }
    }
}
