/*
 * Saves Data as XML to a fixed file under the user's application data folder, and loads it back.
 * Loading replaces the caller's object with the deserialized one. If reading or parsing fails for
 * any reason, it fills the passed object with defaults and writes them out through serialize.
 */
using System;
using System.Windows.Forms;
using System.Xml.Serialization;
using System.IO;
using DriveInfo;

/* this class is used to save and retrieve data */

namespace DriveWatcher2
{
	public class PrefsSerializer
	{
        public PrefsSerializer()
		{
		}

        /// <summary>
        /// The file is overwritten each time.
        /// </summary>
        public static void serialize(ref Data theData)
        {
            string file = Environment.GetFolderPath(System.Environment.SpecialFolder.ApplicationData) + "\\Dashboard\\ComponentPrefs\\Drive Watcher 2.xml";

            XmlSerializer s = new XmlSerializer(typeof(Data));

            TextWriter w = new StreamWriter(file);

            s.Serialize(w, theData);
            w.Close();
        }

        public static void deserialize(ref Data theData)
        {
            string file = Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData) + "\\Dashboard\\ComponentPrefs\\Drive Watcher 2.xml";

            XmlSerializer s = new XmlSerializer(typeof(Data));

            try
            {
                // Closed even when the file can't be read, so the defaults can be written back.
                using (TextReader reader = new StreamReader(file))
                {
                    // On success the caller's reference now points to the new object, which is why
                    // the parameter is ref.
                    theData = (Data)s.Deserialize(reader);
                }
            }
            catch (Exception)
            {
                // Defaults list every drive's uppercase letter, so all drives are shown. The
                // refresh is 15 seconds and the other settings are index 0.
                string[] drives = ClsDriveInfo.EnumDrives();
                char[] newDriveList = new char[drives.Length];
                for (int i = 0; i < newDriveList.Length; i++)
                {
                    newDriveList[i] = drives[i].ToUpper().Substring(0, 1).ToCharArray()[0];
                }
                theData.displayDisks = newDriveList;
                theData.displayIfNoDisk = false;
                theData.timerDelay = 15000;
                theData.DisplayIndex = 0;
                theData.PrimaryDiskIndex = 0;
                // Writing the defaults means the next load finds a readable file.
                serialize(ref theData);
            }
        }
	}
}
