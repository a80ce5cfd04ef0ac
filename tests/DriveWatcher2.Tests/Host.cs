using System;
using System.IO;
using System.Linq;
using DriveWatcher2;

namespace DriveWatcher2.Tests
{
    /// <summary>
    /// Starts the component as the stand-in host's Main does, with ApplicationData in a folder of
    /// the test's own.
    /// </summary>
    static class Host
    {
        public static string PrefsFile;

        /// <summary>Points ApplicationData at a new folder, where prefsXml, if given, is saved first.</summary>
        public static void NewPrefsFolder(string prefsXml)
        {
            string config = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", config);
            PrefsFile = Path.Combine(config, "Dashboard", "ComponentPrefs", "Drive Watcher 2.xml");
            if (prefsXml != null)
            {
                Directory.CreateDirectory(Path.GetDirectoryName(PrefsFile));
                File.WriteAllText(PrefsFile, prefsXml);
            }
        }

        public static DriveMonitor Start(string prefsXml = null)
        {
            NewPrefsFolder(prefsXml);
            DriveMonitor monitor = new DriveMonitor();
            monitor.InitializeControl();
            return monitor;
        }

        public static DriveControl[] Rows(DriveMonitor monitor)
        {
            return monitor.Controls.OfType<DriveControl>().ToArray();
        }
    }
}
