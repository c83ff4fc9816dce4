/*
 * Sets up the list for the abnormal work-hours request bill over its list view, showing only
 * checked rows (non-empty 审核人), newest 单据号 first.
 */
using Pub_Class;

namespace DAL
{
    /// <summary>
    /// 异常工时申请单 单据列表
    /// </summary>
    public class Cls_S_Pay_ErrWorkTimesRequestBill : Cls_S_Xt_BaseBill 
    {
        public Cls_S_Pay_ErrWorkTimesRequestBill()
        {
            ViewName = "h_v_Pay_ErrWorkTimesRequestBillList";
            mvarReportTitle = "异常工时申请单";
            mvarItemKey = "2231";
            sCondtion = "   and isnull(审核人,'')<>''  ";
            sOrderSql = " order by 单据号 desc,hsubid ";
            sKeyCol = "单据号";
        }
    }
}
