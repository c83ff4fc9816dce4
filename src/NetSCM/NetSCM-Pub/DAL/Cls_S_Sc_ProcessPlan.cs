/*
 * Sets up a list over h_v_Sc_ProcessPlanList for item key 3715. It shows only audited rows whose
 * plan quantity exceeds the related quantity, newest bill numbers first.
 */
using SQLHelper;

namespace DAL
{
    public class Cls_S_Sc_ProcessPlan:Cls_S_Xt_BaseBill
    {
        public Cls_S_Sc_ProcessPlan()
        {
            ViewName = "h_v_Sc_ProcessPlanList";
            mvarReportTitle = "工序计划单";
            mvarItemKey = "3715";
              sCondtion  ="  and 计划数量>关联数量  and isnull(审核人,'')<>''   "  ;
              sOrderSql = "  order by 单据号 desc,hsubid  ";
              sKeyCol = "加工车间";
        }
    }
}
