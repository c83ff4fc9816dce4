/*
 * Sets up the base bill-selection class for receiving notices from h_v_Cg_POInStockBillList,
 * limited to audited rows, newest bill number first, with supplier as key column.
 */
using DBUtility;
using SQLHelper;
using Pub_Class;
using Model;
namespace DAL
{
    public class Cls_S_Cg_POInStockBill : Cls_S_Xt_BaseBill
    {
        public Cls_S_Cg_POInStockBill()
        {
            ViewName = "h_v_Cg_POInStockBillList";
            mvarReportTitle = "收料通知单";
            mvarItemKey = "1103";
            sCondtion = "   and isnull(审核人,'')<>'' ";
            sOrderSql = " order by 单据号 desc,hsubid ";
            sKeyCol = "供应商";
        }
    }
}
