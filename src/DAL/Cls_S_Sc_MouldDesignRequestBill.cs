/*
 * Sets up the mould design request list over its list view, with no extra filter, ordered by 单据号
 * descending, and with 申请部门 as key column.
 */
using Pub_Class;

namespace DAL
{
    /// <summary>
    /// 模具设计申请单 单据列表
    /// </summary>
    public class Cls_S_Sc_MouldDesignRequestBill : Cls_S_Xt_BaseBill 
    {
        public Cls_S_Sc_MouldDesignRequestBill()
        {
            ViewName = "h_v_Sc_MouldDesignRequestBillList";
            mvarReportTitle = "模具设计申请单";
            mvarItemKey = "3811";
            sCondtion = " ";
            sOrderSql = " order by 单据号 desc,hsubid ";
            sKeyCol = "申请部门";
        }
    }
}
