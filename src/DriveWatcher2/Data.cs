/*
 * Holds the preferences that PrefsSerializer saves to XML and loads from it: the drive letters to
 * show, whether to show drives with no disk, the refresh delay in milliseconds, the display mode
 * index and the primary drive index. Each public property only reads and writes its backing field.
 */
using System.Xml.Serialization;
using System.Windows.Forms;
using DriveInfo;

/* This class is used to manipulate the data to be saved and retrieved */

namespace DriveWatcher2
{
    [XmlRoot("DriveWatcherPrefs")]
    public class Data
    {

        [XmlElement("SelectedDisks")]
        private char[] selectedDisks = new char[ClsDriveInfo.EnumDrives().Length];

        [XmlElement("ShowEmptyDrives")]
        private bool showEmpty = false;

        [XmlElement("TimerDelay")]
        private int timerInterval = 15000;

        [XmlElement("DisplayIndex")]
        private int display = 0;

        [XmlElement("PrimaryIndex")]
        private int primary = 0;

        public Data() { }

        public bool displayIfNoDisk { get { return showEmpty; } set { showEmpty = value; } }
        public char[] displayDisks { get { return selectedDisks; } set { selectedDisks = value; } }
        public int timerDelay { get { return timerInterval; } set { timerInterval = value; } }

        public int DisplayIndex { get { return display; } set { display = value; } }
        public int PrimaryDiskIndex { get { return primary; } set { primary = value; } }
    }
}
