// Stand-in for the Simple Disk Utils plugin's SimpleDiskUtils.DiskUtils: free, used and total space, in whole MB, of the disk holding persistentDataPath.
using System.IO;
using UnityEngine;

namespace SimpleDiskUtils
{
    public static class DiskUtils
    {
        static DriveInfo Drive()
        {
            return new DriveInfo(Path.GetPathRoot(Path.GetFullPath(Application.persistentDataPath)));
        }

        public static int CheckAvailableSpace()
        {
            return (int)(Drive().AvailableFreeSpace / (1024 * 1024));
        }

        public static int CheckBusySpace()
        {
            DriveInfo drive = Drive();
            return (int)((drive.TotalSize - drive.TotalFreeSpace) / (1024 * 1024));
        }

        public static int CheckTotalSpace()
        {
            return (int)(Drive().TotalSize / (1024 * 1024));
        }
    }
}
