/*
 * Configures a bill list: view h_v_Sc_ProcPlanSortBill_add, item key 3713, blank condition,
 * ordering by 单据号 descending then hsubid.
 */
namespace DAL 
{
    /// <summary>
    /// 工序派工单
    /// </summary>
    public class Cls_S_Sc_ProcPlanSortBill : Cls_S_Xt_BaseBill
    {
        public Cls_S_Sc_ProcPlanSortBill()
        {
            ViewName = "h_v_Sc_ProcPlanSortBill_add";
            mvarReportTitle = "工序派工单";
            mvarItemKey = "3713";
            sCondtion = "   ";
            sOrderSql = "  order by 单据号 desc,hsubid  ";
            sKeyCol = "部门";
        }
    }
}
