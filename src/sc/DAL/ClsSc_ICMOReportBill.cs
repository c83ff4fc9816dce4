/*
 * Configures the production report bill list to read h_v_Sc_ICMOReportBillList, with item key 3711
 * and a blank filter.
 */
using Model;
using SQLHelper;
using Pub_Class;
namespace DAL
{
    /// <summary>
    /// 生产汇报单列表
    /// </summary>
    public class Cls_S_Sc_ICMOReportBill : Cls_S_Xt_BaseBill
    {
        public Cls_S_Sc_ICMOReportBill()
        {
            ViewName = "h_v_Sc_ICMOReportBillList";
            mvarReportTitle = "生产汇报单";
            mvarItemKey = "3711";

            sCondtion = "     ";
            // Newest bill numbers first, then by hsubid within each bill.
            sOrderSql = " order by 单据号 desc,hsubid ";
            sKeyCol = "部门";
        }
    }
}
