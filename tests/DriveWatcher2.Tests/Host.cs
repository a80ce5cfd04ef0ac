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

        public static DriveMonitor Start()
        {
            string config = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", config);
            PrefsFile = Path.Combine(config, "Dashboard", "ComponentPrefs", "Drive Watcher 2.xml");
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
