// Stand-in for the dashboard host's component base class; the host program itself can't be had.
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using STOPNetwork.Dashboard.Components.Attributes;

namespace STOPNetwork.Dashboard.Components
{
    /// <summary>
    /// A component as the host shows it: a 20-px title strip over the component's own rows, and a
    /// right-click menu with the host's items.
    /// </summary>
    public class ComponentControl : UserControl
    {
        private const int TITLE_HEIGHT = 20;

        protected ContextMenu thisComponentMenu;
        private string title;
        private bool closed;
        private int expandedHeight;
        private Color textColor;

        public ComponentControl()
        {
            Directory.CreateDirectory(Path.Combine(Path.Combine(
                Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "Dashboard"), "ComponentPrefs"));
            title = ((ComponentTitleAttribute)Attribute.GetCustomAttribute(GetType(), typeof(ComponentTitleAttribute))).Title;
            expandedHeight = ((InitialHeightAttribute)Attribute.GetCustomAttribute(GetType(), typeof(InitialHeightAttribute))).Height;
            Height = expandedHeight;
        }

        public string ComponentTitle
        {
            get { return title; }
            set { title = value; Invalidate(); }
        }

        public Color ComponentTextColor
        {
            get { return textColor; }
        }

        /// <summary>True while the component is collapsed to its title strip.</summary>
        public bool Closed
        {
            get { return closed; }
        }

        /// <summary>The host's call once the component is created.</summary>
        public virtual void InitializeControl()
        {
            CreateComponentMenu();
            ContextMenu = thisComponentMenu;
            CheckThemeElements();
        }

        public virtual void CreateComponentMenu()
        {
            thisComponentMenu = new ContextMenu();
            if (Attribute.IsDefined(GetType(), typeof(HasPrefsAttribute)))
            {
                thisComponentMenu.MenuItems.Add(new MenuItem("Preferences...", delegate { ShowPreferences(); }));
            }
            thisComponentMenu.MenuItems.Add(new MenuItem("Collapse", new EventHandler(collapseClicked)));
            if (Attribute.IsDefined(GetType(), typeof(CanSuspendAttribute)))
            {
                thisComponentMenu.MenuItems.Add(new MenuItem("Suspend", new EventHandler(suspendClicked)));
            }
        }

        /// <summary>Applies the host's one theme.</summary>
        public virtual void CheckThemeElements()
        {
            BackColor = Color.FromArgb(48, 52, 64);
            textColor = Color.White;
        }

        public void ResizeComponentTo(int height)
        {
            ResizeComponentToNoAnim(height);
        }

        /// <summary>While collapsed, the height is kept for when the component expands.</summary>
        public void ResizeComponentToNoAnim(int height)
        {
            expandedHeight = height;
            if (!closed)
            {
                Height = height;
            }
        }

        /// <summary>A screen point beside the component where a form of this size stays on the screen.</summary>
        public Point CalculateFormLocation(int width, int height)
        {
            Rectangle screen = Screen.FromControl(this).WorkingArea;
            Point location = PointToScreen(new Point(Width, 0));
            if (location.X + width > screen.Right)
            {
                location.X = PointToScreen(Point.Empty).X - width;
            }
            location.X = Math.Max(screen.Left, Math.Min(location.X, screen.Right - width));
            location.Y = Math.Max(screen.Top, Math.Min(location.Y, screen.Bottom - height));
            return location;
        }

        public virtual void ShowPreferences() { }
        public virtual void SuspendComponent() { }
        public virtual void ResumeComponent() { }
        public virtual void ComponentMinimized() { }
        public virtual void ComponentMaximized() { }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            using (Brush brush = new SolidBrush(textColor))
            {
                e.Graphics.DrawString(title, Font, brush, 2, 3);
            }
        }

        private void collapseClicked(object sender, EventArgs e)
        {
            MenuItem item = (MenuItem)sender;
            closed = !closed;
            item.Text = closed ? "Expand" : "Collapse";
            Height = closed ? TITLE_HEIGHT : expandedHeight;
            if (closed)
            {
                ComponentMinimized();
            }
            else
            {
                ComponentMaximized();
            }
        }

        private void suspendClicked(object sender, EventArgs e)
        {
            MenuItem item = (MenuItem)sender;
            bool suspend = item.Text == "Suspend";
            item.Text = suspend ? "Resume" : "Suspend";
            if (suspend)
            {
                SuspendComponent();
            }
            else
            {
                ResumeComponent();
            }
        }
    }
}
