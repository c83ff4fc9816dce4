namespace Pub_Control
{
    /// <summary>
    /// 源单查询条件窗体基类：与 frmBillQueryCondition_Base 相同
    /// </summary>
    public class frm_S_BillQueryCondition_Base : frmBillQueryCondition_Base
    {
    }
}
