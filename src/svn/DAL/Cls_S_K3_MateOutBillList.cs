/*
 * Sets up the base bill list for h_v_Kf_MateOutBillList_K3 with a blank condition, descending 单据号
 * order and 部门 as the key column.
 */
namespace DAL
{
    public class Cls_S_K3_MateOutBillList : Cls_S_Xt_BaseBill
    {
        //重新构造
        public Cls_S_K3_MateOutBillList()
        {
            ViewName = "h_v_Kf_MateOutBillList_K3";
            mvarReportTitle = "KD生产领料单";
            mvarItemKey = "24";
            sCondtion = "  ";
            sOrderSql = "  order by 单据号 desc ";
            sKeyCol = "部门";
        }
    }
}
