namespace Pub_Control
{
    /// <summary>
    /// 基础资料查看列表：与 frmHlpInfo 相同，多由调用方自备 grdShow 数据源
    /// </summary>
    public class frmHlpInfo_View : frmHlpInfo
    {
    }
}
