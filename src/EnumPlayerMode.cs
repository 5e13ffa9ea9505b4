namespace MSXDiskMgr
{
    /// <summary>
    /// MSXPLAYer の起動モード (cboPlayerMode の項目順)
    /// </summary>
    enum EnumPlayerMode
    {
        MSX2P_M3BASIC,
        MSXTR_M3BASIC,
        MSX2P_M3DEVP,
        MSXTR_M3DEVP
    }
}
