using System.Drawing;
using DriveInfo;
using Xunit;

namespace DriveWatcher2.Tests
{
    public class RefreshTests
    {
        /// <summary>
        /// Mode 0 gives 30-px rows with the bar below the text. Mode 1 gives 19-px text only. Mode
        /// 2 gives 16-px rows with the letter and the bar beside it.
        /// </summary>
        [Theory]
        [InlineData(0, 30, "X: no disk", 0, 18, true)]
        [InlineData(1, 19, "X: no disk", 0, 18, false)]
        [InlineData(2, 16, "X:", 18, 3, true)]
        public void RowRefreshFollowsTheDisplayMode(int mode, int height, string text, int barLeft, int barTop, bool barShown)
        {
            // Built with sizes, then refreshed with empty info, so the text must change to "no
            // disk".
            DriveControl row = new DriveControl("X:\\", new enCdRomInfo { sFree = "1 GB", sCapacity = "2 GB" });

            row.refresh(new enCdRomInfo(), mode);

            Assert.Equal(height, row.Height);
            Assert.Equal(text, row.ToString());
            Assert.Equal(new Point(barLeft, barTop), row.diskProgressBar.Location);
            Assert.Equal(barShown, row.diskProgressBar.Visible);
        }

        [Fact]
        public void BarKeepsTheUsedShareOfADriveOver2TB()
        {
            // 4 TiB exceeds int range. The bar still shows 1 of 4 used, then 1.5 of 3 TiB as 0.5.
            DriveControl row = new DriveControl("X:\\", new enCdRomInfo { fCapacity = 4L << 40, fUsed = 1L << 40 });
            Assert.Equal(0.25, (double)row.diskProgressBar.Value / row.diskProgressBar.Maximum);

            row.refresh(new enCdRomInfo { fCapacity = 3L << 40, fUsed = 3L << 39 }, 0);
            Assert.Equal(0.5, (double)row.diskProgressBar.Value / row.diskProgressBar.Maximum);
        }

        [Fact]
        public void RefreshExtendsAShortSavedListAndSavesIt()
        {
            char[] letters = Host.Letters();
            // The saved list lacks the last drive.
            char[] saved = new char[letters.Length - 1];
            System.Array.Copy(letters, saved, saved.Length);
            DriveMonitor monitor = Host.Start(new Data { displayDisks = saved, displayIfNoDisk = true });

            Host.Click(monitor, "Refresh Now");

            DriveControl[] rows = Host.Rows(monitor);
            Assert.True(rows[rows.Length - 1].Visible);
            // The default display mode gives 30-px rows under the 20-px strip.
            Assert.Equal(20 + 30 * rows.Length, monitor.Height);
            Data read = new Data();
            PrefsSerializer.deserialize(ref read);
            // The extended list, with the new drive's letter, is saved back.
            Assert.Equal(letters, read.displayDisks);
        }
    }
}
