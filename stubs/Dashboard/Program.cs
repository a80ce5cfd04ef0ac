// Stand-in for the dashboard host program, which can't be had: it loads the component assembly
// beside it as a plug-in and shows each component it holds in a window.
using System;
using System.Drawing;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using STOPNetwork.Dashboard.Components;

namespace STOPNetwork.Dashboard
{
    public static class Program
    {
        [STAThread]
        public static void Main()
        {
            Assembly plugin = Assembly.LoadFrom(Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "DriveWatcher2.dll"));
            Form window = new Form();
            window.Text = "Dashboard";
            window.ClientSize = new Size(172, 400);
            foreach (Type type in plugin.GetExportedTypes())
            {
                if (type.IsSubclassOf(typeof(ComponentControl)) && !type.IsAbstract)
                {
                    ComponentControl component = (ComponentControl)Activator.CreateInstance(type);
                    component.Dock = DockStyle.Top;
                    window.Controls.Add(component);
                    component.InitializeControl();
                }
            }
            Application.Run(window);
        }
    }
}
