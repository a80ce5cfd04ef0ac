/*
 * A dashboard component that shows one DriveControl per drive from ClsDriveInfo.EnumDrives and
 * keeps them current with a Windows Forms timer whose interval comes from saved preferences. Timer
 * ticks, the "Refresh Now" menu item, a preferences change, maximize and minimize all go through
 * refreshButton_Click. That method rebuilds the controls when the drive count changes, then
 * refreshes either the selected drives or only the primary drive into the title, and finally
 * re-lays out the rows. The arrays enums, controls and prefsData.displayDisks are read with one
 * shared index, so their lengths must stay in step.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Timers;
using System.Diagnostics;
using DriveInfo;
using STOPNetwork.Dashboard.Components.Attributes;

namespace DriveWatcher2
{
	[ComponentTitle("Drive Watcher 2"), 
	InitialHeight(100), 
	ComponentIcon("drivewatcher.png"), 
	HasPrefs,
	CanSuspend]
	public class DriveMonitor : STOPNetwork.Dashboard.Components.ComponentControl
	{
		/// <summary>
		/// Windows Forms timer, so Tick runs on the UI thread. It is stopped while suspended and
		/// while the preferences dialog is open.
		/// </summary>
		private System.Windows.Forms.Timer timer;
		
		private System.ComponentModel.Container components = null;
		
		/// <summary>
		/// controls[i] displays drive enums[i]. Both arrays are rebuilt together whenever the drive
		/// count changes.
		/// </summary>
		private DriveControl[] controls;		
		private string[] enums;
		
		/// <summary>
		/// Row pitch in pixels, used only for the first layout.
		/// </summary>
		private const int DISK_SIZE = 30;
		
		private Data prefsData;
		/// <summary>
		/// Running component height: 20 pixels of top offset plus the height of each visible row.
		/// </summary>
		private int componentSize;
		/// <summary>
		/// Mirrors the primary drive's bar in the title area when the component is closed and in
		/// percent mode.
		/// </summary>
		private DiskProgress titleProgress;

		public DriveMonitor()
		{
			prefsData = new Data();
			// Preferences must be loaded before the timer interval is read from them.
			PrefsSerializer.deserialize(ref prefsData);
			timer = new System.Windows.Forms.Timer();
			timer.Tick += new EventHandler(onElapsed);
			timer.Interval = prefsData.timerDelay;
			timer.Start();
			
			componentSize = 20;
			
			// The result is 20 + 30 per drive, so 4 drives give 140. It is applied in
			// InitializeControl.
			componentSize = InitializeComponent(componentSize);
			
			//made a seperate bar, so I can lay it where I want.
			titleProgress = new DiskProgress();
			titleProgress.Location = new Point(42, 5);
			titleProgress.Size = new Size(90, 8);
			titleProgress.Visible = false;
			titleProgress.ForeColor = Color.Beige;
			titleProgress.BackColor = Color.Gray;
			
			Controls.Add(titleProgress);
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
				// The timer is not in components, so it is disposed here directly.
				timer.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Component Designer generated code
		
		/// <summary>
		/// Stacks one control per drive at y = 20 + 30·i, so the third drive (i = 2) sits at y =
		/// 80.
		/// </summary>
		private int InitializeComponent(int size) 
		{
			this.SuspendLayout();
			enums = ClsDriveInfo.EnumDrives();
			
			controls = new DriveControl[enums.Length];
			for(int i = 0; i < enums.Length; ++i)
			{
				enCdRomInfo info = ClsDriveInfo.GetDriveInfo(enums[i]);
				
				controls[i] = new DriveControl(enums[i], info);
				controls[i].Click += new EventHandler(clicked);
				controls[i].Location = new Point(8, 20 + (i * DISK_SIZE));
				controls[i].BackColor = Color.Transparent;
				controls[i].Enabled = true;
				
				size += DISK_SIZE;
			}
		
			Controls.AddRange(controls);
			
			this.ResumeLayout(false);
			return size;
		}
		#endregion
		
		public override void InitializeControl()
		{
			base.InitializeControl ();
			// Applies the height computed in the constructor without animation.
			ResizeComponentToNoAnim(componentSize);
		}
		
		private void refreshButton_Click(object sender, System.EventArgs e)
		{
			char[] disks = prefsData.displayDisks;
			enums = ClsDriveInfo.EnumDrives();
			// A main drive saved past the end of the current list (a drive was removed) falls back
			// to the first.
			if(prefsData.PrimaryDiskIndex >= enums.Length)
			{
				prefsData.PrimaryDiskIndex = 0;
			}
			// With an unchanged drive count the existing controls are reused. Only a count change
			// rebuilds them.
			if(enums.Length != controls.Length)
			{
				for(int i = 0; i < controls.Length; ++i)
				{
					Controls.Remove(controls[i]);
				}
				
				controls = null;
				
				controls = new DriveControl[enums.Length];
				for(int i = 0; i < enums.Length; ++i)
				{
					enCdRomInfo info = ClsDriveInfo.GetDriveInfo(enums[i]);
					
					controls[i] = new DriveControl(enums[i], info);
					controls[i].Click += new EventHandler(clicked);
					controls[i].BackColor = Color.Transparent;
					controls[i].Enabled = true;
					// New controls get no Location here, because repositionControls places them at
					// the end.
					controls[i].Parent = this;
					controls[i].Show();
				}
				CheckThemeElements();
			}
			
			// Grows displayDisks so that disks[i] exists for every drive. Each old slot keeps its
			// drive letter if that letter appears anywhere in the old list, otherwise ' '. New
			// slots show their drive. For example, old {'C',' '} with drives C, D, E gives {'C','
			// ','E'}.
			if(enums.Length > disks.Length)
			{
				char[] tmpdisks = new char[disks.Length];
				
				for(int i = 0; i < disks.Length; ++i)
				{
					tmpdisks[i] = disks[i];
				}
				disks = null;
				disks = new char[enums.Length];
				
				for(int i = 0; i < tmpdisks.Length; ++i)
				{
					disks[i] = ' ';
					for(int j = 0; j < tmpdisks.Length; ++j)
					{
						if(tmpdisks[j].ToString().ToUpper()[0] == enums[i].ToUpper()[0])						
						{
							disks[i] = enums[i].ToUpper()[0];
						}
					}
				}
				for(int i = tmpdisks.Length; i < enums.Length; ++i)
				{
					disks[i] = enums[i].ToUpper()[0];
				}
				// The padded selection is saved right away.
				prefsData.displayDisks = disks;
				PrefsSerializer.serialize(ref prefsData);
			}
			
			// Open: refresh each drive whose selection slot holds its letter, and skip ' ' slots.
			if(!Closed)
			{
				for(int i = 0; i < enums.Length; ++i)
				{
					if(disks[i].ToString().ToUpper()[0] == enums[i][0])
					{
						enCdRomInfo info = ClsDriveInfo.GetDriveInfo(enums[i]);
						controls[i].refresh(info, prefsData.DisplayIndex);
					}
				}
			} else
			{	
				// Closed: only the primary drive is refreshed. Its text becomes the title and its
				// bar is copied into titleProgress.
				controls[prefsData.PrimaryDiskIndex].refresh(
                ClsDriveInfo.GetDriveInfo(enums[prefsData.PrimaryDiskIndex]), prefsData.DisplayIndex);
                
				ComponentTitle = controls[prefsData.PrimaryDiskIndex].ToString();
				
				
				titleProgress.Minimum = 0;
				titleProgress.Maximum = controls[prefsData.PrimaryDiskIndex].diskProgressBar.Maximum;
				titleProgress.ValueNoAnim = controls[prefsData.PrimaryDiskIndex].diskProgressBar.Value;
				titleProgress.Invalidate();
				
				// The title bar is shown only in percent display mode.
				if(prefsData.DisplayIndex == (int)DriveControl.eDataType.percent)
				{
					titleProgress.Visible = true;
				} else
				{
					titleProgress.Visible = false;
				}
				Invalidate();
			}
			
			repositionControls();
		}
		
		public override void CheckThemeElements()
		{
			base.CheckThemeElements();
			for(int i = 0; i < enums.Length; ++i)
			{
				controls[i].CheckThemeElements(ComponentTextColor);
				controls[i].Invalidate();
			}
			Invalidate();
		}
		
		#region PREFS
		
		public override void SuspendComponent()
		{
			base.SuspendComponent ();
        	
			timer.Stop();
		}

		public override void ResumeComponent()
		{
			base.ResumeComponent ();
			
			timer.Start();
        }
		
		public override void  ShowPreferences()
		{
			timer.Stop();
			base.ShowPreferences();
			
			DriveMonPrefs f = new DriveMonPrefs(prefsData.timerDelay,
                                                prefsData.displayIfNoDisk, prefsData.displayDisks,
                                                prefsData.PrimaryDiskIndex, prefsData.DisplayIndex);
			
			f.Location = CalculateFormLocation(f.Width, f.Height);
			
			f.ShowDialog();
			// An interval under 5000 ms is rejected and the old one is kept. The other preferences
			// are still saved.
			if(f.interval >= 5000)
			{
				prefsData.timerDelay = f.interval;
				timer.Interval = prefsData.timerDelay;
			}
			else
			{
				MessageBox.Show("The component cannot refresh more often than ever 5 seconds.\n" +
								"The refresh rate was not changed.", "Error");
			}
			prefsData.displayIfNoDisk = f.displayWithoutDisk;
			prefsData.displayDisks = f.displayDisk;
			prefsData.PrimaryDiskIndex = f.prefDrive;
			prefsData.DisplayIndex = f.display;
			PrefsSerializer.serialize(ref prefsData);
			timer.Start();
			// Refreshes immediately so the new preferences take effect.
			this.refreshButton_Click(null, null);
		}
		
		public override void  CreateComponentMenu()
		{
			base.CreateComponentMenu ();
			thisComponentMenu.MenuItems.Add("-");
			// Inserted at index 0 so it comes first, while the separator is appended at the end.
			thisComponentMenu.MenuItems.Add(0, new MenuItem("Refresh Now", new EventHandler(refreshButton_Click)));
		}
		#endregion
			
		public override void ComponentMaximized()
		{
			base.ComponentMaximized ();
			// The drive rows are visible again, so the fixed title returns and the title bar is
			// hidden.
			ComponentTitle = "Drive Watcher 2";
			titleProgress.Visible = false;
			refreshButton_Click(null, null);
		}
		
		public override void ComponentMinimized()
		{
			base.ComponentMinimized ();
			if(prefsData.DisplayIndex == (int)DriveControl.eDataType.percent)
			{
				titleProgress.Visible = true;
			}
			refreshButton_Click(null, null);
		}
		
		/// <summary>
		/// Stacks visible rows from y = 20 using each control's real height. A row is hidden when
		/// its selection slot doesn't match its drive, or when it has zero capacity (Maximum 0) and
		/// displayIfNoDisk is off. Two visible 30-pixel rows give a height of 80.
		/// </summary>
		private void repositionControls()
		{
			componentSize = 20;
			
			//redo the layout...
			char[] disks = prefsData.displayDisks;
			for(int i = 0; i < controls.Length; ++i)
			{
				if(enums[i].ToUpper().StartsWith(disks[i].ToString().ToUpper().Substring(0, 1)))
				{
					if(prefsData.displayIfNoDisk || controls[i].diskProgressBar.Maximum > 0)
					{
						controls[i].Visible = true;
						
						controls[i].Top = componentSize;
						controls[i].Left = 8;
						componentSize += controls[i].Size.Height;
					} else
					{
						controls[i].Visible = false;
					}
				} else
				{
					controls[i].Visible = false;
				}
			}
			// Calls the resize only when the height actually differs.
			if(Height != componentSize)
			{
				ResizeComponentTo(componentSize);	
			}
		}
		
		private void clicked(object sender, EventArgs e)
		{
			DriveControl d = null;
			try
			{
				// A sender that isn't a DriveControl shows a message and stops here.
				d = (DriveControl)sender;
			} catch(Exception)
			{
				MessageBox.Show("Not an instance of DriveControl");
				return;
			}
			// Gray while the shell opens the drive root (for example "D:\"), then transparent
			// again.
			d.BackColor = Color.Gray;
			try
			{
				Process.Start(d.driveLetter + ":\\");
			} catch(Exception)
			{
				MessageBox.Show("Can't open drive!");
			}
			d.BackColor = Color.Transparent;
		}
		
		private void onElapsed(Object source, EventArgs e)
		{
			// Each tick runs the full refresh.
			refreshButton_Click(null, null);		
		}
	}
}
