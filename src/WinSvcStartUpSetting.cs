/*
 * Changes the startup mode of one Windows service through WMI. The constructor binds a
 * ManagementObject to the Win32_Service instance named by the caller. ChangeStartMode fetches that
 * method's input parameters, sets StartMode and invokes the method on the bound instance. Any
 * exception is shown to the user in an error message box and reported to the caller as -1.
 */
using System;
using System.Management;
using System.Windows.Forms;
using MSXDiskMgr.Properties;

namespace MSXDiskMgr
{
    /// <summary>
    /// Windowsサービス起動モード変更クラス
    /// 使用クラス　System.Management.dll
    /// https://msdn.microsoft.com/ja-jp/library/system.management.aspx?f=255&MSPPError=-2147217396
    /// </summary>
    public class WinSvcStartUpSetting
    {
        private ManagementPath mPath = null;
        private ManagementObject service = null;
        private const string CHANGE_START_MODE = "ChangeStartMode";

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="Name">サービス名称</param>
        public WinSvcStartUpSetting(string Name)
        {
            mPath = new ManagementPath(string.Format("Win32_Service = '{0}'", Name));
            // The object is kept in a field, so every ChangeStartMode call on this instance
            // targets the same service.
            service = new ManagementObject(mPath);
        }

        /// <summary>
        /// スタートアップの開始モードを変更する
        /// </summary>
        /// <param name="mode">変更対象の起動モード</param>
        public int ChangeStartMode(string mode)
        {
            int iRet = 0;
            try
            {
                ManagementBaseObject inParam = service.GetMethodParameters(CHANGE_START_MODE);

                // Startup Mode が Start Mode に来る値は、 "Automatic", "Manual", "Disabled" になる
                inParam["StartMode"] = mode;

                // サービスメソッドの呼出。
                service.InvokeMethod(CHANGE_START_MODE, inParam, null);
            }
            catch (Exception e)
            {
                MessageBox.Show(Resources.MSGB_ERSVS + Environment.NewLine + e.Message,
                                 "ERROR", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // -1 is returned only when an exception was thrown, so a return of 0 means only
                // that no exception occurred.
                iRet = -1;
            }

            return iRet;
        }
    }
}
