// Stand-in for the dashboard host's component form; the host program itself can't be had.
using System.Windows.Forms;

namespace QuaviLor.Dashboard.Components
{
    /// <summary>
    /// A component's dialog. The host gives it an OK button at its bottom that closes it.
    /// </summary>
    public class ComponentForm : Form
    {
        public ComponentForm()
        {
            Button ok = new Button();
            ok.Text = "OK";
            ok.Dock = DockStyle.Bottom;
            ok.DialogResult = DialogResult.OK;
            Controls.Add(ok);
            AcceptButton = ok;
        }
    }
}
