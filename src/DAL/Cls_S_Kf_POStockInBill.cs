/*
 * Sets up the purchase stock-in list: view h_v_Kf_POStockInBillList, key 1201, only rows where 审核人
 * is not empty, sorted by 单据号 descending and then by hsubid.
 */
using SQLHelper;
using Pub_Class;
using DBUtility;
using Model;

namespace DAL
{
    public class Cls_S_Kf_POStockInBill : Cls_S_Xt_BaseBill
    {
        public Cls_S_Kf_POStockInBill()
        {
            ViewName = "h_v_Kf_POStockInBillList";
            mvarReportTitle = "采购入库单";
            mvarItemKey = "1201";
            sCondtion = "   and isnull(审核人,'')<>''  ";
            sOrderSql = " order by 单据号 desc,hsubid ";
            sKeyCol = "供应商";
        }
    }
}
