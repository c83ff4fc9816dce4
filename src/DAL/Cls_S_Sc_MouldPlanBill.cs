/*
 * Sets up the shared bill list for mould plan bills: view h_v_Sc_MouldPlanBillList, key 3808,
 * newest bill number first.
 */
namespace DAL
{
    /// <summary>
    /// 模具加工计划单列表类
    /// </summary>
    public class Cls_S_Sc_MouldPlanBill:Cls_S_Xt_BaseBill
    {
       public Cls_S_Sc_MouldPlanBill()
        {
            ViewName = "h_v_Sc_MouldPlanBillList";
			mvarReportTitle = "模具加工计划单";
			mvarItemKey = "3808";
			sCondtion = "    ";
            sOrderSql = " order by 单据号 desc,hsubid ";
			sKeyCol = "单据号";
        }
    }
}
