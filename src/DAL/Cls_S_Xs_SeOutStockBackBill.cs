/*
 * Points a bill list at the return-notice view, keeping approved rows only, newest bill number
 * first and then by line id.
 */
using Pub_Class;

namespace DAL
{
    public class Cls_S_Xs_SeOutStockBackBill : Cls_S_Xt_BaseBill
    {
        public Cls_S_Xs_SeOutStockBackBill()
        {
            ViewName = "h_v_Xs_SeOutStockbackBillList";
            mvarReportTitle = "退货通知单";
            mvarItemKey = "1403";
            sCondtion = "   and isnull(审核人,'')<>''  ";
            sOrderSql = " order by 单据号 desc,hsubid ";
            sKeyCol = "客户";
        }

    }

}
