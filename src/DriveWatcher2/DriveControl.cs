/*
 * Shows one drive as a child label reading letter, free space and capacity, above a DiskProgress
 * bar filled by used space over capacity. The constructor builds the two children in the combined
 * layout. refresh updates the label text, the bar values, and the size and position of the
 * children for the current display mode. Mode 0 shows both, 1 shows only text, and 2 shows the
 * drive letter next to the bar. The mode comes from the constructor or from refresh's second
 * overload, and stays 0 otherwise.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Diagnostics;
using DriveInfo;
using QuaviLor.Dashboard.Components;

/* displays info about drives (label and progress bar) */

namespace DriveWatcher2
{
    public class DriveControl : Control
    {
        /// <summary>
        /// The display modes in the order of the preferences dialog's list.
        /// </summary>
        public enum eDataType { both, text, percent }

        /// <summary>
        /// The first character of the drive string, for example "C" from "C:\".
        /// </summary>
        public string driveLetter;

        private Label spaceLabel;
        public DiskProgress diskProgressBar;

        /// <summary>
        /// Display mode as an eDataType index.
        /// </summary>
        private int display;

        public DriveControl(string strDrive, enCdRomInfo drive)
        {

            this.driveLetter = strDrive.Substring(0, 1);

            this.SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.SupportsTransparentBackColor |
               ControlStyles.DoubleBuffer | ControlStyles.UserPaint, true);

            this.Visible = true;

            this.spaceLabel = new System.Windows.Forms.Label();
            this.diskProgressBar = new DiskProgress();
            this.SuspendLayout();

            // 
            // spaceLabel
            // 
            this.spaceLabel.BackColor = System.Drawing.Color.Transparent;
            this.spaceLabel.Location = new System.Drawing.Point(0, 0);
            this.spaceLabel.Name = "spaceLabel";
            this.spaceLabel.Size = new System.Drawing.Size(144, 16);
            this.spaceLabel.BackColor = System.Drawing.Color.Transparent;
            this.spaceLabel.TabIndex = 3;
            this.spaceLabel.Text = driveLetter + ": " + drive.sFree + " of " + drive.sCapacity + " free";

            // 
            // diskProgressBar
            // 
            this.diskProgressBar.BackColor = Color.Gray;
            this.diskProgressBar.BorderColor = Color.Empty;
            this.diskProgressBar.ForeColor = Color.Beige;
            this.diskProgressBar.Location = new System.Drawing.Point(0, 18);
            // Capacity and used share one divisor, so the bar fills by the ratio used/capacity.
            // Past 2 TB the count in KB would overflow int, so it is kept in MB.
            long unit = drive.fCapacity / 1024 > int.MaxValue ? 1024 * 1024 : 1024;
            this.diskProgressBar.Maximum = (int)(drive.fCapacity / unit);
            this.diskProgressBar.ValueNoAnim = (int)(drive.fUsed / unit);
            this.diskProgressBar.Name = "diskProgressBar";
            this.diskProgressBar.Size = new System.Drawing.Size(144, 8);
            this.diskProgressBar.TabIndex = 6;

            this.Controls.AddRange(new Control[]{spaceLabel, diskProgressBar});

            this.Size = new System.Drawing.Size(156, 30);
            this.ResumeLayout(false);
        }

        public DriveControl(string strDrive, enCdRomInfo drive, int _display) : this(strDrive, drive)
        {
            // The layout for this mode is applied only on the next refresh call.
            this.display = _display;
        }

        public void refresh(enCdRomInfo drive)
        {
            // Text is rebuilt only for the modes that show the full label, which are both and
            // text.
            if (display < (int)eDataType.percent)
            {
                string newText;
                // A capacity of zero shows "no disk" instead of sizes, for example an empty
                // optical drive.
                if (drive.fCapacity == 0)
                {
                    newText = driveLetter + ": no disk";
                }
                else
                {
                    newText = driveLetter + ": " + drive.sFree + " of " + drive.sCapacity + " free";
                }
                this.spaceLabel.Text = newText;
            }

            // Uses the same unit choice as the constructor, so the bar keeps the used/capacity
            // ratio on very large drives.
            if (display == (int)eDataType.both || display == (int)eDataType.percent)
            {
                long unit = drive.fCapacity / 1024 > int.MaxValue ? 1024 * 1024 : 1024;
                this.diskProgressBar.Maximum = (int)(drive.fCapacity / unit);
                this.diskProgressBar.ValueNoAnim = (int)(drive.fUsed / unit);
            }

            // Text mode shrinks the control to the label's height and hides the bar.
            if (display == (int)eDataType.text)
            {
                this.Size = new Size(156, 19);
                spaceLabel.Visible = true;
                spaceLabel.Size = new Size(144, 16);
                diskProgressBar.Visible = false;
            }
            else if (display == (int)eDataType.percent)
            {
                this.Size = new Size(156, 16);
                spaceLabel.Visible = true;
                // Percent mode cuts the label down to "X:" and moves the bar 18 pixels right,
                // beside it. Any text written earlier is replaced.
                spaceLabel.Text = this.driveLetter + ":";
                spaceLabel.Size = new Size(18, 16);
                diskProgressBar.Location = new Point(18, 3);
                diskProgressBar.Visible = true;
                diskProgressBar.Size = new Size(124, 8);
            }
            else
            {
                this.Size = new Size(156, 30);
                this.diskProgressBar.Location = new Point(0, 18);
                this.diskProgressBar.Visible = true;
                this.diskProgressBar.Size = new Size(144, 8);
                spaceLabel.Visible = true;
                spaceLabel.Size = new Size(144, 16);
            }
        }

        public void refresh(enCdRomInfo drive, int _display)
        {
            // The mode is stored before refreshing so the new layout applies in this same call.
            this.display = _display;
            this.refresh(drive);
        }

        public void CheckThemeElements(Color colour)
        {
            this.spaceLabel.ForeColor = colour;
        }

        /// <summary>
        /// Returns the visible label, which in percent mode is only the letter and a colon.
        /// </summary>
        public override string ToString()
        {
            return this.spaceLabel.Text;
        }

        private void clicked(object sender, EventArgs e)
        {
            // Starting a drive root path such as "C:\" opens it through the shell before the
            // message box appears.
            Process.Start(this.driveLetter + ":\\");
            MessageBox.Show("You clicked the " + driveLetter + " drive.");
        }
    }
}
