/*
 * Points the shared bill-list base at the mould design plan view, with item key 3810, a blank
 * filter, and ordering by bill number descending, then hsubid.
 */
using SQLHelper;

namespace DAL
{
    /// <summary>
    /// 模具设计计划单列表类。繼承父類
    /// </summary>
    public class Cls_S_Sc_MouldDesignPlanBill : Cls_S_Xt_BaseBill
    {
        public Cls_S_Sc_MouldDesignPlanBill()
        {
            base.ViewName = "h_v_Sc_MouldDesignPlanBillList";
            base.mvarReportTitle = "模具设计计划单";
            base.mvarItemKey = "3810";
            base.sCondtion = "   ";
            base.sOrderSql = "  order by 单据号 desc,hsubid  ";
            base.sKeyCol = "单据号";
        }
    }
}
