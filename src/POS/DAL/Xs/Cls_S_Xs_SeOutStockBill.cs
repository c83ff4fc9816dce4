/*
 * Defines three selection classes on Cls_S_Xt_BaseBill. They differ only in the view, title, item
 * key, filter text, sort and key column they store in inherited fields.
 */
using Pub_Class;
using Model;


namespace DAL
{
    /// <summary>
    /// 关联发货通知单
    /// </summary>
    public class Cls_S_Xs_SeOutStockBill : Cls_S_Xt_BaseBill
    {
        public Cls_S_Xs_SeOutStockBill()
        {
            ViewName = "h_v_Xs_SeOutStockBillList";
            mvarReportTitle = "发货通知单";
            mvarItemKey = "1402";
            // isnull(...,'') treats NULL like an empty string. A row passes only when 审核人 is
            // filled and both 关闭人 and 行关闭人 are empty or NULL.
            sCondtion = " and isnull(审核人,'')<>'' and isnull(关闭人,'')='' and isnull(行关闭人,'')='' ";
            sOrderSql = "  order by 单据号,hsubid ";
            sKeyCol = "客户";

        }
    }
    /// <summary>
    /// 关联订单
    /// </summary>
    public class Cls_S_Cg_POOrderBill : Cls_S_Xt_BaseBill
    {
        public Cls_S_Cg_POOrderBill()
        {
            ViewName = "h_v_Cg_POOrderBillList";
            mvarReportTitle = "采购订单";
            mvarItemKey = "1102";
            sCondtion = "   and isnull(审核人,'')<>'' and isnull(关闭人,'')='' and isnull(行关闭人,'')='' ";
            sOrderSql = " order by 单据号 desc,hsubid ";
            sKeyCol = "供应商";

        }
    }

    /// <summary>
    /// 关联发货通知单(K3简化表，供对接使用) Lite为简化表
    /// </summary>
    public class Cls_S_K3_SeOutStockBill_Lite : Cls_S_Xt_BaseBill
    {

        public Cls_S_K3_SeOutStockBill_Lite()
        {
            // Sets the primary and the second view to the same view, with all columns, no extra
            // condition and no sort.
            ViewName = "h_v_K3_SeOutStockBillList_Lite";
            sShowItemSql = " * ";
            sCondtion = "";
            sOrderSql = "";
            ViewName2 = "h_v_K3_SeOutStockBillList_Lite";
            sShowItemSql2 = " * ";
            sCondtion2 = "";
            sOrderSql2 = "";
        }
    }
}
