/*
 * Carries one drive's description fields, plus its capacity and usage as longs and as strings.
 */
namespace DriveInfo
{
	public struct enCdRomInfo
	{
		public string strDriveType;
		public string strLabel;
		public string strSn;
		public string strFileSystem;
		public long fCapacity;
		public long fUsed;
		public string sCapacity;
		public string sUsed;
		public string sFree;
	}
}
