using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using DriveInfo;
using Xunit;

namespace DriveWatcher2.Tests
{
    public class FeatureTests
    {
        [Fact]
        public void RefreshHidesABlankSlotAndStacksTextOnlyRows()
        {
            char[] letters = Host.Letters();
            // A blank letter marks a slot that is not shown.
            letters[0] = ' ';
            // DisplayIndex 1 gives 19-px text-only rows. displayIfNoDisk keeps rows for empty
            // drives visible.
            DriveMonitor monitor = Host.Start(new Data { displayDisks = letters, DisplayIndex = 1, displayIfNoDisk = true });

            Host.Click(monitor, "Refresh Now");

            DriveControl[] rows = Host.Rows(monitor);
            Assert.False(rows[0].Visible);
            for (int i = 1; i < rows.Length; i++)
            {
                Assert.True(rows[i].Visible);
                Assert.Equal(19, rows[i].Height);
                // Visible rows stack under the 20-px title strip and the hidden row takes no
                // space. Row 1 sits at 20, row 2 at 39.
                Assert.Equal(20 + 19 * (i - 1), rows[i].Top);
            }
            Assert.Equal(20 + 19 * (rows.Length - 1), monitor.Height);
        }

        [Fact]
        public void PreferencesDialogSetsItsFields()
        {
            // The last slot and the primary index were saved for a drive since removed.
            char[] letters = Host.Letters().Concat(new[] { 'Z' }).ToArray();
            // The args are an interval of 15000 ms, a flag, the letter slots, a primary index on
            // the stale 'Z' slot, and display 0. That stale index comes back as 0.
            DriveMonPrefs dialog = new DriveMonPrefs(15000, false, letters, letters.Length - 1, 0);
            Assert.Equal(0, dialog.prefDrive);
            TextBox seconds = Host.Field<TextBox>(dialog, "refreshRate");

            // The box holds seconds and interval is in milliseconds, so "20" gives 20000.
            seconds.Text = "20";
            Assert.Equal(20000, dialog.interval);
            // Text that is not a number leaves the last valid interval.
            seconds.Text = "soon";
            Assert.Equal(20000, dialog.interval);

            // Unchecking a drive blanks its slot in the caller's own array, so the dialog writes
            // through to the array it was given.
            dialog.selectDrives.SetItemChecked(0, false);
            dialog.selectDrives.SelectedIndex = 0;
            Assert.Equal(' ', letters[0]);
            dialog.selectDrives.SetItemChecked(0, true);
            // Rechecking puts the letter back, and the stale 'Z' slot past the current drives is
            // kept.
            dialog.selectDrives.SelectedIndex = -1;
            Assert.Equal(Host.Letters()[0], letters[0]);
            Assert.Equal('Z', letters[letters.Length - 1]);

            Host.Field<ComboBox>(dialog, "displayComboBox").SelectedIndex = 2;
            Host.Field<ComboBox>(dialog, "primaryDriveComboBox").SelectedIndex = letters.Length - 2;
            Assert.Equal(2, dialog.display);
            Assert.Equal(letters.Length - 2, dialog.prefDrive);
        }

        [Fact]
        public void PrefsFileRoundTripsAndAnUnreadableFileGivesTheDefaults()
        {
            // A fresh config folder, so no file from an earlier test is read.
            Host.UseNewConfig();
            Data saved = new Data { displayDisks = new[] { 'X', ' ' }, displayIfNoDisk = true, timerDelay = 20000, DisplayIndex = 2, PrimaryDiskIndex = 1 };
            PrefsSerializer.serialize(ref saved);
            Data read = new Data();
            PrefsSerializer.deserialize(ref read);
            Assert.Equal(new[] { 'X', ' ' }, read.displayDisks);
            Assert.True(read.displayIfNoDisk);
            Assert.Equal(20000, read.timerDelay);
            Assert.Equal(2, read.DisplayIndex);
            Assert.Equal(1, read.PrimaryDiskIndex);

            // A file that does not parse gives the defaults, and the file is rewritten with them.
            File.WriteAllText(Host.PrefsFile, "not xml");
            PrefsSerializer.deserialize(ref read);
            Assert.Equal(Host.Letters(), read.displayDisks);
            Assert.False(read.displayIfNoDisk);
            Assert.Equal(15000, read.timerDelay);
            Assert.Equal(0, read.DisplayIndex);
            Assert.Equal(0, read.PrimaryDiskIndex);
            Assert.Contains("<timerDelay>15000</timerDelay>", File.ReadAllText(Host.PrefsFile));
        }

        [Fact]
        public void CollapseShowsThePrimaryDriveInTheTitleAndExpandRestoresIt()
        {
            char[] letters = Host.Letters();
            DriveMonitor monitor = Host.Start(new Data { displayDisks = letters, DisplayIndex = 2, PrimaryDiskIndex = letters.Length - 1 });
            DiskProgress titleBar = monitor.Controls.OfType<DiskProgress>().Single();

            // With DisplayIndex 2 a row's text is just the letter and colon, and the collapsed
            // title takes that text from the primary row.
            Host.Click(monitor, "Collapse");
            Assert.Equal(ClsDriveInfo.EnumDrives().Last().Substring(0, 1) + ":", monitor.ComponentTitle);
            Assert.Equal(Host.Rows(monitor).Last().ToString(), monitor.ComponentTitle);
            // The title-strip bar is shown only while collapsed.
            Assert.True(titleBar.Visible);

            Host.Click(monitor, "Expand");
            Assert.Equal("Drive Watcher 2", monitor.ComponentTitle);
            Assert.False(titleBar.Visible);

            // A primary index saved for a drive since removed falls back to the first drive.
            monitor = Host.Start(new Data { displayDisks = letters, DisplayIndex = 2, PrimaryDiskIndex = letters.Length });
            Host.Click(monitor, "Collapse");
            Assert.Equal(Host.Rows(monitor)[0].ToString(), monitor.ComponentTitle);
        }

        [Fact]
        public void SuspendStopsTheTimerAndResumeStartsIt()
        {
            DriveMonitor monitor = Host.Start();
            System.Windows.Forms.Timer timer = Host.Field<System.Windows.Forms.Timer>(monitor, "timer");

            Host.Click(monitor, "Suspend");
            Assert.False(timer.Enabled);
            Host.Click(monitor, "Resume");
            Assert.True(timer.Enabled);
        }

        [Fact]
        public void DiskProgressAnimatesToANewValueOnItsOwnThread()
        {
            DiskProgress bar = new DiskProgress();
            bar.CreateControl();
            int ownThread = Thread.CurrentThread.ManagedThreadId;
            bool elsewhere = false;
            // Counts any invalidation raised off the thread that created the bar. The animation's
            // repaints must come back to this thread.
            bar.Invalidated += delegate { elsewhere |= Thread.CurrentThread.ManagedThreadId != ownThread; };

            bar.Value = 20;
            // Records the timer of the first animation, so the test can check that the second
            // value stops it.
            System.Timers.Timer first = Host.Field<System.Timers.Timer>(bar, "timer");
            bar.Value = 80;
            // Straight after the set, Value still reads 50, not 80; only the finished animation
            // reaches 80.
            Assert.Equal(50, bar.Value);
            // Waits the animation time plus 300 ms, pumping messages so queued repaints and
            // updates run.
            int end = System.Environment.TickCount + bar.AnimationTime + 300;
            while (System.Environment.TickCount < end)
            {
                Application.DoEvents();
                Thread.Sleep(10);
            }
            Assert.Equal(80, bar.Value);
            Assert.False(first.Enabled);
            Assert.False(elsewhere);
        }

        [Fact]
        public void DriveInfoReadsTheDriveSizes()
        {
            string drive = ClsDriveInfo.EnumDrives()[0];
            System.IO.DriveInfo system = new System.IO.DriveInfo(drive);

            enCdRomInfo info = ClsDriveInfo.GetDriveInfo(drive);

            Assert.Equal(system.TotalSize, info.fCapacity);
            // Used plus free may differ from the total by up to 1 << 24 bytes (16,777,216).
            Assert.InRange(info.fCapacity - info.fUsed - system.TotalFreeSpace, -(1L << 24), 1L << 24);
            Assert.All(new[] { info.strDriveType, info.sCapacity, info.sUsed, info.sFree }, s => Assert.False(string.IsNullOrEmpty(s)));
            foreach (string notReady in ClsDriveInfo.EnumDrives().Where(d => !new System.IO.DriveInfo(d).IsReady))
            {
                // A drive that is not ready gives a capacity of 0.
                Assert.Equal(0, ClsDriveInfo.GetDriveInfo(notReady).fCapacity);
            }
        }
    }
}
