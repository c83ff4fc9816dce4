/*
 * Configures a bill picker over h_v_Kf_EntrustProcOutBillList, with a condition limiting rows to
 * audited bills whose 实发数量 exceeds 关联数量, newest 单据号 first.
 */
namespace DAL
{
    /// <summary>
    /// 关联委外工序出库单
    /// </summary>
    public class Cls_S_Kf_EntrustProcOutBill : Cls_S_Xt_BaseBill
    {
        public Cls_S_Kf_EntrustProcOutBill()
        {
            ViewName = "h_v_Kf_EntrustProcOutBillList";
            mvarReportTitle = "委外工序出库单";
            mvarItemKey = "1233";
            sCondtion = "   and 实发数量>关联数量 and 审核人<>'' ";
            sOrderSql = "  order by 单据号 desc,hsubid  ";
            
        }
        public override bool Refresh(string sWhere)
        {
            return base.Refresh(sWhere);
        }
    }
}
