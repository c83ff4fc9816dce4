/*
 * Points a bill list at the sales-outbound view, keeping only rows with a non-empty 审核人 (approver)
 * and sorting by bill number descending, then line id.
 */
using Pub_Class;

namespace DAL
{
    public class Cls_S_Kf_SellOutBill : Cls_S_Xt_BaseBill
    {
        public Cls_S_Kf_SellOutBill()
        {
            ViewName = "h_v_Kf_SellOutBillList";
            mvarReportTitle = "销售出库单";
            mvarItemKey = "1205";
            sCondtion = "   and isnull(审核人,'')<>''  ";
            sOrderSql = " order by 单据号 desc,hsubid ";
            sKeyCol = "客户";
        }

    }

}
