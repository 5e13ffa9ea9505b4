/*
 * Shared constants: a Windows Search policy key and value name, two service names, and floppy
 * sizes computed as tracks × sectors per track × sides × 512-byte sectors.
 */
namespace MSXDiskMgr
{
    public static class StaticConstants
    {
        public static readonly string REG_WIN_SEARCH_KEY = @"SOFTWARE\Policies\Microsoft\Windows\Windows Search";
        public static readonly string REG_WIN_RMVDRV_IDX = @"DisableRemovableDriveIndexing";
        public static readonly string WIN_SVC_WINSCH = "Windows Search";
        public static readonly string WIN_SVC_WINSTR = "Storage Service";

        public static readonly int FDD_2DD_SIZE = (80 * 9 * 2 * 512);   // 720KB
        public static readonly int FDD_1DD_SIZE = (80 * 9 * 1 * 512);   // 360KB
    }
}
