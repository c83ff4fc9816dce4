/*
 * Sets the inherited bill-list options: view h_v_Kf_EntrustCheckStockBillList, filtered to rows
 * with a non-empty 审核人, sorted by 单据号 descending, then hsubid.
 */
using Pub_Class;
using SQLHelper;

namespace DAL
{
    public class Cls_S_Kf_EntrustCheckStockBill : Cls_S_Xt_BaseBill
    {
        public Cls_S_Kf_EntrustCheckStockBill()
        {
            //*******主表定义*********
            ViewName = "h_v_Kf_EntrustCheckStockBillList";//视图名称或表名称

            mvarReportTitle = "委外调整单";
            mvarItemKey = "1222";
            sCondtion = "   and isnull(审核人,'')<>''  ";
            sOrderSql = " order by 单据号 desc,hsubid ";
            sKeyCol = "客户";
        }
    }
}
