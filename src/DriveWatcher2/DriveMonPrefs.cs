/*
 * Preferences dialog that starts from the caller's settings and writes every edit straight into
 * its public fields. The caller reads the fields back afterwards. The constructor copies the
 * arguments, builds the controls, then fills the drive list, the primary drive list and the
 * display mode. Each change handler updates one field: the refresh box converts seconds to
 * milliseconds, and the drive list rewrites the displayDisk slots by index.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Microsoft.Win32;
using QuaviLor.Dashboard.Components;
using DriveInfo;

/* this is the preferences dialog (Form) box for this program */

namespace DriveWatcher2
{
    public class DriveMonPrefs : ComponentForm
    {
        private Label refreshLabel;
        private TextBox refreshRate;
        private Label refreshLabel2;

        /// <summary>
        /// Working copies of the settings, read back by the dialog's owner.
        /// </summary>
        public int interval;
        public bool displayWithoutDisk;
        /// <summary>
        /// Holds the caller's own array, so edits in selectDrives_SelectedIndexChanged change that
        /// array directly.
        /// </summary>
        public char[] displayDisk;
        public int prefDrive;
        public int display;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;
        public CheckedListBox selectDrives;
        public CheckBox checkBox1;
        private Label DisplayLabel;
        private ComboBox displayComboBox;
        private Label PrimaryDriveLabel;
        private ComboBox primaryDriveComboBox;

        public DriveMonPrefs(int _interval, bool _displayNonDisks, char[] showDrives, int _prefDrive, int _display)
        {
            this.interval = _interval;
            this.displayWithoutDisk = _displayNonDisks;
            this.displayDisk = showDrives;
            this.prefDrive = _prefDrive;
            this.display = _display;

            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();

            // The interval is stored in milliseconds and shown in whole seconds, so 15000 shows as
            // "15" and 1500 as "1".
            this.refreshRate.Text = Convert.ToString(_interval/1000);
            this.checkBox1.Checked = this.displayWithoutDisk;
            this.selectDrives.Items.AddRange(ClsDriveInfo.EnumDrives());
            // A drive is checked when its list entry starts with the letter saved at the same
            // index, and a space leaves it unchecked. Saved slots past the end of the list throw
            // and are skipped.
            for (int i = 0; i < this.displayDisk.Length; i++)
            {
                try
                {
                    this.selectDrives.SetItemChecked(i, ((string)this.selectDrives.Items[i]).ToUpper().StartsWith(displayDisk[i].ToString().ToUpper()));
                }
                catch (ArgumentOutOfRangeException) { }
            }
            this.primaryDriveComboBox.Items.AddRange(ClsDriveInfo.EnumDrives());
            // A prefDrive past the end of the drive list (a drive was removed) selects the first.
            this.primaryDriveComboBox.SelectedIndex = this.prefDrive < this.primaryDriveComboBox.Items.Count ? this.prefDrive : 0;

            // The index follows the eDataType order used by DriveControl.
            this.displayComboBox.SelectedIndex = display;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.refreshLabel = new System.Windows.Forms.Label();
            this.refreshRate = new System.Windows.Forms.TextBox();
            this.refreshLabel2 = new System.Windows.Forms.Label();
            this.selectDrives = new System.Windows.Forms.CheckedListBox();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.DisplayLabel = new System.Windows.Forms.Label();
            this.displayComboBox = new System.Windows.Forms.ComboBox();
            this.PrimaryDriveLabel = new System.Windows.Forms.Label();
            this.primaryDriveComboBox = new System.Windows.Forms.ComboBox();
            this.SuspendLayout();
            // 
            // refreshLabel
            // 
            this.refreshLabel.Location = new System.Drawing.Point(8, 43);
            this.refreshLabel.Name = "refreshLabel";
            this.refreshLabel.Size = new System.Drawing.Size(120, 16);
            this.refreshLabel.TabIndex = 0;
            this.refreshLabel.Text = "Refreshes every ";
            // 
            // refreshRate
            // 
            this.refreshRate.Location = new System.Drawing.Point(96, 41);
            this.refreshRate.Name = "refreshRate";
            this.refreshRate.Size = new System.Drawing.Size(32, 20);
            this.refreshRate.TabIndex = 1;
            this.refreshRate.Text = "";
            this.refreshRate.TextChanged += new System.EventHandler(this.refreshRate_TextChanged);
            // 
            // refreshLabel2
            // 
            this.refreshLabel2.Location = new System.Drawing.Point(134, 43);
            this.refreshLabel2.Name = "refreshLabel2";
            this.refreshLabel2.Size = new System.Drawing.Size(50, 16);
            this.refreshLabel2.TabIndex = 2;
            this.refreshLabel2.Text = "seconds";
            // 
            // selectDrives
            // 
            this.selectDrives.CheckOnClick = true;
            this.selectDrives.Location = new System.Drawing.Point(16, 72);
            this.selectDrives.Name = "selectDrives";
            this.selectDrives.Size = new System.Drawing.Size(160, 64);
            this.selectDrives.TabIndex = 3;
            this.selectDrives.SelectedIndexChanged += new System.EventHandler(this.selectDrives_SelectedIndexChanged);
            // 
            // checkBox1
            // 
            this.checkBox1.BackColor = System.Drawing.Color.Transparent;
            this.checkBox1.Location = new System.Drawing.Point(16, 144);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(168, 24);
            this.checkBox1.TabIndex = 4;
            this.checkBox1.Text = "Display drives without disks";
            this.checkBox1.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
            // 
            // DisplayLabel
            // 
            this.DisplayLabel.Location = new System.Drawing.Point(16, 200);
            this.DisplayLabel.Name = "DisplayLabel";
            this.DisplayLabel.Size = new System.Drawing.Size(48, 24);
            this.DisplayLabel.TabIndex = 5;
            this.DisplayLabel.Text = "Display:";
            this.DisplayLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // displayComboBox
            // 
            this.displayComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.displayComboBox.Items.AddRange(new object[] {
            "Text & Graphics",
            "Text Only",
            "Graphics Only"});
            this.displayComboBox.Location = new System.Drawing.Point(64, 200);
            this.displayComboBox.Name = "displayComboBox";
            this.displayComboBox.Size = new System.Drawing.Size(121, 21);
            this.displayComboBox.TabIndex = 6;
            this.displayComboBox.SelectedIndexChanged += new System.EventHandler(this.displayComboBox_SelectedIndexChanged);
            // 
            // PrimaryDriveLabel
            // 
            this.PrimaryDriveLabel.Location = new System.Drawing.Point(24, 168);
            this.PrimaryDriveLabel.Name = "PrimaryDriveLabel";
            this.PrimaryDriveLabel.Size = new System.Drawing.Size(80, 24);
            this.PrimaryDriveLabel.TabIndex = 7;
            this.PrimaryDriveLabel.Text = "Primary Drive:";
            this.PrimaryDriveLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // primaryDriveComboBox
            // 
            this.primaryDriveComboBox.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.primaryDriveComboBox.Location = new System.Drawing.Point(104, 168);
            this.primaryDriveComboBox.Name = "primaryDriveComboBox";
            this.primaryDriveComboBox.Size = new System.Drawing.Size(64, 21);
            this.primaryDriveComboBox.TabIndex = 8;
            this.primaryDriveComboBox.Text = "comboBox2";
            this.primaryDriveComboBox.SelectedIndexChanged += new System.EventHandler(this.primaryDriveComboBox_SelectedIndexChanged);
            // 
            // DriveMonPrefs
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(200, 268);
            this.ControlBox = false;
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                           this.primaryDriveComboBox,
                                                                           this.PrimaryDriveLabel,
                                                                           this.displayComboBox,
                                                                           this.DisplayLabel,
                                                                           this.checkBox1,
                                                                           this.selectDrives,
                                                                           this.refreshLabel2,
                                                                           this.refreshRate,
                                                                           this.refreshLabel});
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DriveMonPrefs";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "PrefsForm";
            this.ResumeLayout(false);

        }
        #endregion

        private void refreshRate_TextChanged(object sender, EventArgs e)
        {
            try
            {
               // Converts seconds to milliseconds, so "30" becomes 30000. Empty or non-numeric
               // text keeps the previous interval.
               this.interval = 1000*Convert.ToInt32(this.refreshRate.Text);
            }
            catch (Exception) { }
        }

        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
            this.displayWithoutDisk = this.checkBox1.Checked;
        }

        private void selectDrives_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Rebuilds every slot: a checked drive stores its uppercase letter, an unchecked one a
            // space. Saved slots beyond the current drive list are left as they are.
            for (int i = 0; i < this.displayDisk.Length && i < this.selectDrives.Items.Count; i++)
            {
                if (this.selectDrives.GetItemChecked(i))
                {
                    displayDisk[i] = ((string)this.selectDrives.Items[i]).ToUpper().Substring(0,1).ToCharArray()[0];
                }
                else
                {
                    displayDisk[i] = ' ';
                }
            }
        }

        private void primaryDriveComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Stores a position in the drive list, not a letter.
            this.prefDrive = this.primaryDriveComboBox.SelectedIndex;
        }

        private void displayComboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.display = this.displayComboBox.SelectedIndex;
        }
    }
}
