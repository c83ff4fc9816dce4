/*
 * Sets up the base bill list for this bill type: its view, title and key, a filter that keeps rows
 * with a non-empty 审核人, and a newest-first sort by 单据号 then hsubid.
 */
namespace DAL
{
    public class Cls_S_Cg_POInStockBackBill : Cls_S_Xt_BaseBill
    {
        public Cls_S_Cg_POInStockBackBill()
        {
            this.ViewName = "h_v_Cg_POInStockBackBillList";
            this.mvarReportTitle = "退料通知单";
            this.mvarItemKey = "1105";
            sCondtion = "   and isnull(审核人,'')<>'' ";
            sOrderSql = " order by 单据号 desc,hsubid ";
            sKeyCol = "供应商";
        }


    }
}
