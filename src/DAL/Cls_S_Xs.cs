/*
 * Sets up a bill list for sales orders in two views, the main one and the A3 one. Each set of
 * fields has its own filter, title, item key and sort order.
 */
using Pub_Class;

namespace DAL
{
    public class Cls_S_Xs_SeOrderBill : Cls_S_Xt_BaseBill
    {
        public Cls_S_Xs_SeOrderBill()
        {
            ViewName = "h_v_Xs_SeOrderBillList";
            mvarReportTitle = "销售订单";
            mvarItemKey = "1401";
            // Rows must be approved, and neither the bill nor the line may be closed.
            sCondtion = " and isnull(审核人,'')<>'' and isnull(关闭人,'')='' and isnull(行关闭人,'')='' ";
            sOrderSql = "  order by 单据号 desc,hsubid  ";
            sKeyCol = "客户";

            ViewName2 = "h_v_Xs_SeOrderBillList_A3";               //销售订单（A3系统）
            mvarReportTitle2 = "销售订单";
            mvarItemKey2 = "A3_Order";
            // The A3 filter checks approval and bill closing but has no line-closure test.
            sCondtion2 = " and isnull(审核人,'')<>'' and isnull(关闭人,'')=''  ";
            sOrderSql2 = "  order by 单据号 desc,hsubid  ";
            sKeyCol2 = "客户";
        }
    }
}
