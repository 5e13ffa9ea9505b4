using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace MSXDiskMgr.Tests
{
    // The forms' private controls and handlers, reached as the forms themselves use them, and the blank images they copy.
    internal static class Private
    {
        private const BindingFlags Flags = BindingFlags.NonPublic | BindingFlags.Instance;

        public static T Field<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, Flags).GetValue(owner);
        }

        public static void Invoke(object owner, string name, params object[] args)
        {
            owner.GetType().GetMethod(name, Flags).Invoke(owner, args);
        }

        // Closes every modal window (a message box, a file dialog) a moment after it opens, so that it answers No or Cancel
        // and a fault ends the test instead of blocking it.
        public static Timer Closer()
        {
            var t = new Timer { Interval = 1000, Enabled = true };
            t.Tick += (s, e) => Application.OpenForms.Cast<Form>().Where(f => f.Modal && !f.InvokeRequired).ToList().ForEach(f => f.Close());
            return t;
        }

        // The program names a blank image by Application.StartupPath (the test host's folder here) plus AppSettings[key]:
        // a domain whose config names the one beside the tests, relative to that folder.
        public static AppDomain DomainWithTemplate(string key, string template, string configFile)
        {
            string bin = AppDomain.CurrentDomain.BaseDirectory;
            string rel = new Uri(Application.StartupPath + "/").MakeRelativeUri(new Uri(Path.Combine(bin, template))).ToString();
            File.WriteAllText(configFile, "<configuration><appSettings><add key='" + key + "' value='" + Uri.UnescapeDataString(rel) + "'/></appSettings></configuration>");
            return AppDomain.CreateDomain(key, null, new AppDomainSetup { ApplicationBase = bin, ConfigurationFile = configFile });
        }
    }
}
