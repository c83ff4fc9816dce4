/*
 * Sets up a bill list that reads two views, the delivery view and the sales-return view. Each view
 * gets its own report title, item key, filter, sort order and key column, held in a first and a
 * second set of fields.
 */
using Pub_Class;

namespace DAL
{
    public class Cls_S_K3_SeOutStockBillList : Cls_S_Xt_BaseBill
    {
        public Cls_S_K3_SeOutStockBillList()
        {
            ViewName = "h_v_Xs_SeOutStockBillList_K3";                   //销售发货单（金蝶系统）
            mvarReportTitle = "KD销售发货单";
            mvarItemKey = "83";
            // Both filter strings hold only spaces and both lists sort by 单据号 (bill number),
            // newest first.
            sCondtion = "  ";
            sOrderSql = "  order by 单据号 desc ";
            sKeyCol = "客户";
            ViewName2 = "h_v_Xs_SeOutStockBackBillList_K3";               //销售退货单（金蝶系统）
            mvarReportTitle2 = "KD销售退货单";
            mvarItemKey2 = "82";
            sCondtion2 = "  ";
            sOrderSql2 = "  order by 单据号 desc ";
            sKeyCol2 = "客户";
        }
    }
}
