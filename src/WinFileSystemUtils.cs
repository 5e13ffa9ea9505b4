/*
 * Measures sizes on disk for image building. GetFolderSize walks a folder tree recursively, adding
 * each file's length plus 32 bytes for every direct entry, and returns -1 if the folder does not
 * exist. GetFileSize reads the length of one file.
 */
using System.IO;

namespace MSXDiskMgr
{
    /// <summary>
    /// ファイルシステム関係のユーティリティクラス
    /// </summary>
    static class WinFileSystemUtils
    {
        private const long NOT_EXISTS = -1;

        /// <summary>
        /// フォルダのサイズを取得する
        /// </summary>
        /// <param name="DirectoryPath">フォルダパス</param>
        /// <returns>フォルダ配下のサイズ＋末端要素数*32バイト（[長さ]の要素の長さ） ※失敗時は-1L   </returns>
        public static long GetFolderSize(string DirectoryPath)
        {
            long lSize = 0;
            int iUnit = 0;
            if (!Directory.Exists(DirectoryPath))
            {
                return NOT_EXISTS;
            }

            DirectoryInfo dirInfo = new DirectoryInfo(DirectoryPath);

            foreach (FileInfo fileInfo in dirInfo.GetFiles())
            {
                lSize = lSize + fileInfo.Length;
                iUnit = iUnit + 1;
            }

            foreach (DirectoryInfo subDir in dirInfo.GetDirectories())
            {
                // The recursive result already holds the subfolder's own per-entry overhead, so
                // each entry is counted once, at its own level.
                lSize = lSize + GetFolderSize(subDir.FullName);
                iUnit = iUnit + 1;
            }
            // For example, files of 100 and 200 bytes plus one empty subfolder (which returns 0)
            // give 300 + 3 * 32 = 396.
            lSize = lSize + (iUnit * 32);   //[長さ]の要素の長さ

            return lSize;
        }

        /// <summary>
        /// ファイルのサイズを取得する
        /// </summary>
        /// <param name="FilePath">ファイルパス </param>
        /// <returns>ファイルサイズ</returns>
        public static long GetFileSize(string FilePath)
        {
            // FileInfo.Length throws FileNotFoundException for a missing file rather than
            // returning -1 as GetFolderSize does.
            FileInfo fileInfo = new FileInfo(FilePath);

            return fileInfo.Length;
        }

    }
}
