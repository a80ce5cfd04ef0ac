using System.IO;
using DriveInfo;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DriveWatcher2.Tests
{
    public class StartTests
    {
        [Fact]
        public void StartShowsARowPerDriveAndWritesTheDefaultPrefs()
        {
            string[] drives = ClsDriveInfo.EnumDrives();

            DriveControl[] rows = Host.Rows(Host.Start());

            Assert.Equal(drives.Length, rows.Length);
            for (int i = 0; i < drives.Length; i++)
            {
                enCdRomInfo info = ClsDriveInfo.GetDriveInfo(drives[i]);
                // Row text is the letter, a colon, then "<free> of <capacity> free".
                Assert.Equal(drives[i].Substring(0, 1) + ": " + info.sFree + " of " + info.sCapacity + " free", rows[i].ToString());
            }
            Assert.True(File.Exists(Host.PrefsFile));
            Data saved = new Data();
            PrefsSerializer.deserialize(ref saved);
            Assert.Equal(Host.Letters(), saved.displayDisks);
            // With no saved file the defaults are every drive, 15000 ms and primary index 0.
            Assert.Equal(15000, saved.timerDelay);
            Assert.Equal(0, saved.PrimaryDiskIndex);
        }
    }
}
