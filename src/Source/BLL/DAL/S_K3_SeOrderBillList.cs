/*
 * Configures the base bill list for KD sales orders: it reads the h_v_Xs_SeOrderBillList_K3 view,
 * sorted by bill number descending, keyed on the customer column.
 */
using Model;
using DBUtility;
namespace DAL
{
	/// <summary>
	///K3销售订单类型
	/// </summary>
	public class Cls_S_K3_SeOrderBillList: Cls_S_Xt_BaseBill
	{
        public Cls_S_K3_SeOrderBillList()
        {
            ViewName = "h_v_Xs_SeOrderBillList_K3";//单据系统名
            mvarReportTitle  = "KD销售订单";
            mvarItemKey = "81";
            sCondtion = "  ";
            sOrderSql = "  order by 单据号 desc ";
            sKeyCol = "客户";
        }
    }
	}
