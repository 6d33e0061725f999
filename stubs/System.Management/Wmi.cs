// Stand-in for Windows' WMI, used off Windows: a class is a file in the folder that
// WMI_REPOSITORY names, an instance a line of tab-separated Name=Value properties.
using System.Collections.Generic;
using System.IO;

namespace System.Management
{
    public class ManagementException : Exception
    {
        public ManagementException(string message) : base(message) { }
    }

    public class ManagementObjectSearcher
    {
        string path;

        public ManagementObjectSearcher(string scope, string queryString)
        {
            string[] words = queryString.Split(' ');
            // Only the class name after FROM is used; any WHERE clause or property list is
            // ignored, unlike WMI, which filters and projects the returned instances.
            string className = words[Array.IndexOf(words, "FROM") + 1];
            path = Path.Combine(Environment.GetEnvironmentVariable("WMI_REPOSITORY"), scope.Replace('\\', '/'), className);
        }

        public IEnumerable<ManagementObject> Get()
        {
            if (!File.Exists(path))
                throw new ManagementException("Invalid class");
            string[] lines = File.ReadAllLines(path);
            for (int i = 0; i < lines.Length; i++)
                yield return new ManagementObject { path = path, line = i, properties = lines[i].Split('\t') };
        }
    }

    public class ManagementObject
    {
        internal string path;
        internal int line;
        internal string[] properties;

        public object this[string name]
        {
            get
            {
                string value = properties[Find(name)].Substring(name.Length + 1);
                bool flag;
                return bool.TryParse(value, out flag) ? flag : value;
            }
            set { properties[Find(name)] = name + "=" + value; }
        }

        int Find(string name)
        {
            return Array.FindIndex(properties, p => p.StartsWith(name + "="));
        }

        public void Put()
        {
            string[] lines = File.ReadAllLines(path);
            lines[line] = string.Join("\t", properties);
            File.WriteAllLines(path, lines);
        }
    }
}
