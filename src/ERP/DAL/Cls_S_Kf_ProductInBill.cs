/*
 * Configures a list of 待检入库单 records from h_v_Kf_ProductInBillList, limited to checked rows and
 * ordered by bill number descending.
 */
namespace DAL
{
    public class Cls_S_Kf_ProductInBill : Cls_S_Xt_BaseBill
    {
        public Cls_S_Kf_ProductInBill()
        {
            ViewName = "h_v_Kf_ProductInBillList";
            mvarReportTitle = "待检入库单";
            mvarItemKey = "1202";
            sCondtion = "   and isnull(审核人,'')<>''  ";
            sOrderSql = " order by 单据号 desc,hsubid ";
            sKeyCol = "客户";
        }
    }
}
