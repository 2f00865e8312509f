// Stand-in for SimpleDiskUtils: real free and total space, in MB, of the drive holding the game's data folder.
// This machine has one storage, so internal and external both name it.
using System.IO;
using UnityEngine;

namespace SimpleDiskUtils
{
	public static class DiskUtils
	{
		public static int CheckAvailableSpace(bool isExternalStorage = true)
		{
			DriveInfo drive = DataDrive();
			return drive == null ? 0 : (int)(drive.AvailableFreeSpace / (1024 * 1024));
		}

		public static int CheckTotalSpace(bool isExternalStorage = true)
		{
			DriveInfo drive = DataDrive();
			return drive == null ? 0 : (int)(drive.TotalSize / (1024 * 1024));
		}

		// The mounted drive whose root is the longest prefix of the data folder's full path.
		static DriveInfo DataDrive()
		{
			string path = Path.GetFullPath(Application.persistentDataPath);
			DriveInfo best = null;
			foreach (DriveInfo d in DriveInfo.GetDrives())
			{
				try
				{
					if (!d.IsReady || !path.StartsWith(d.RootDirectory.FullName)) continue;
					if (best == null || d.RootDirectory.FullName.Length > best.RootDirectory.FullName.Length) best = d;
				}
				catch (System.Exception) { }
			}
			return best;
		}
	}
}
