/*
 * Sets up the shared bill list for purchase orders: view h_v_K3_POOrderBillList, key 71, newest
 * bill number first.
 */
namespace DAL
{
    /// <summary>
    /// 采购订单列表
    /// </summary>
    public class Cls_S_K3_POOrderBillList : Cls_S_Xt_BaseBill
    {
        public Cls_S_K3_POOrderBillList()
        {
            ViewName = "h_v_K3_POOrderBillList";
            mvarReportTitle = "采购订单";
            mvarItemKey = "71";
            sCondtion = "    ";
            sOrderSql = "  order by 单据号 desc,hsubid ";
            sKeyCol = "单据号";
        }
    }
}
