using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DriveInfo;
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

        public static void UseNewConfig()
        {
            string config = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            // On .NET outside Windows, ApplicationData resolves from XDG_CONFIG_HOME, so each call
            // gives the component an empty prefs folder.
            Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", config);
            // The file is named after the component title.
            PrefsFile = Path.Combine(config, "Dashboard", "ComponentPrefs", "Drive Watcher 2.xml");
            Directory.CreateDirectory(Path.GetDirectoryName(PrefsFile));
        }

        /// <summary>Saves prefs, where given, before the component is created.</summary>
        public static DriveMonitor Start(Data prefs = null)
        {
            UseNewConfig();
            if (prefs != null)
            {
                // Written before the component is created, so its constructor reads these prefs.
                PrefsSerializer.serialize(ref prefs);
            }
            DriveMonitor monitor = new DriveMonitor();
            monitor.InitializeControl();
            return monitor;
        }

        public static DriveControl[] Rows(DriveMonitor monitor)
        {
            return monitor.Controls.OfType<DriveControl>().ToArray();
        }

        public static char[] Letters()
        {
            return ClsDriveInfo.EnumDrives().Select(d => char.ToUpper(d[0])).ToArray();
        }

        public static void Click(DriveMonitor monitor, string item)
        {
            // Single fails the test if the item is missing or appears twice.
            monitor.ContextMenu.MenuItems.Cast<MenuItem>().Single(m => m.Text == item).PerformClick();
        }

        public static T Field<T>(object owner, string name)
        {
            // Reads a private field by name. A renamed field makes GetField return null and this
            // throws.
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }
    }
}
