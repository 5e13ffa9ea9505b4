/*
 * Stand-in for System.Management (WMI), a Windows host service that Mono does not implement.
 * Only the members the program calls: the Win32_Process query of ConsoleApp.GetParentProcessId,
 * answered from /proc/<pid>/stat, and the Win32_Service calls of WinSvcStartUpSetting, for which
 * there is no service manager here (InvokeMethod throws NotSupportedException).
 */
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;

namespace System.Management
{
    public class ManagementBaseObject
    {
        private readonly Dictionary<string, object> props = new Dictionary<string, object>();

        public object this[string propertyName]
        {
            get { return props[propertyName]; }
            set { props[propertyName] = value; }
        }
    }

    public class ManagementPath
    {
        public ManagementPath(string path)
        {
        }
    }

    public class ManagementObject : ManagementBaseObject
    {
        public ManagementObject(ManagementPath path)
        {
        }

        public ManagementBaseObject GetMethodParameters(string methodName)
        {
            return new ManagementBaseObject();
        }

        public object InvokeMethod(string methodName, ManagementBaseObject inParameters, object options)
        {
            throw new NotSupportedException("No Windows service manager on this host.");
        }
    }

    public class ManagementObjectSearcher : IDisposable
    {
        private readonly string query;

        public ManagementObjectSearcher(string scope, string queryString)
        {
            query = queryString;
        }

        /// <summary>
        /// SELECT ParentProcessId FROM Win32_Process WHERE ProcessId = N: one row from
        /// /proc/N/stat, or none when the process is gone.
        /// </summary>
        public ManagementObjectCollection Get()
        {
            Match m = Regex.Match(query, @"^\s*SELECT\s+ParentProcessId\s+FROM\s+Win32_Process\s+WHERE\s+ProcessId\s*=\s*(\d+)\s*$",
                RegexOptions.IgnoreCase);
            if (!m.Success)
            {
                throw new NotSupportedException("Unsupported query: " + query);
            }

            var rows = new List<ManagementBaseObject>();
            string stat = "/proc/" + m.Groups[1].Value + "/stat";
            if (File.Exists(stat))
            {
                // pid (comm) state ppid ... ; comm may hold spaces and parentheses
                string text = File.ReadAllText(stat);
                string[] fields = text.Substring(text.LastIndexOf(')') + 2).Split(' ');
                var row = new ManagementBaseObject();
                row["ParentProcessId"] = UInt32.Parse(fields[1]);
                rows.Add(row);
            }
            return new ManagementObjectCollection(rows);
        }

        public void Dispose()
        {
        }
    }

    public class ManagementObjectCollection
    {
        private readonly List<ManagementBaseObject> rows;

        internal ManagementObjectCollection(List<ManagementBaseObject> rows)
        {
            this.rows = rows;
        }

        public ManagementObjectEnumerator GetEnumerator()
        {
            return new ManagementObjectEnumerator(rows.GetEnumerator());
        }

        public class ManagementObjectEnumerator : IDisposable
        {
            private List<ManagementBaseObject>.Enumerator e;

            internal ManagementObjectEnumerator(List<ManagementBaseObject>.Enumerator e)
            {
                this.e = e;
            }

            public ManagementBaseObject Current
            {
                get { return e.Current; }
            }

            public bool MoveNext()
            {
                return e.MoveNext();
            }

            public void Dispose()
            {
            }
        }
    }
}
