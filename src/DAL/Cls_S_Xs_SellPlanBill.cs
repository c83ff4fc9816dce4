/*
 * Configures the sales-plan list: view, title, a filter keeping only audited rows whose quantity
 * exceeds the related quantity, and ordering by bill number descending.
 */
using SQLHelper;
using Pub_Class;
using Pub_Control;

namespace DAL
{
    /// <summary>
    /// 销售计划单处理
    /// </summary>
    public class Cls_S_Xs_SellPlanBill : Cls_S_Xt_BaseBill
    {
        public Cls_S_Xs_SellPlanBill()
        {
            this.ViewName = "h_v_Xs_SellPlanBillList";
            this.mvarReportTitle = "销售计划";
            this.mvarItemKey = "1415";
            this.sCondtion = " and 数量>关联数量  and isnull(审核人,'')<>''  ";
            this.sOrderSql = " order by 单据号 desc,hsubid ";
        }
    }
}
