/*
 * Configures the K3 transfer-bill list for Cls_S_Xt_BaseBill: the view to read, the title, the
 * item key, the sort order and the key column.
 */
using System.Windows.Forms;

using DBUtility;
using SQLHelper;
using Pub_Class;
using Model;


namespace DAL
{
    /// <summary>
    /// 单据界面数据初始化 Cls_S_K3_MoveStockBill
    /// </summary>
    public class Cls_S_K3_MoveStockBill : Cls_S_Xt_BaseBill
    {
        #region 方法
        public Cls_S_K3_MoveStockBill()
        {
            ViewName = "h_v_Kf_MoveStockBillList_K3";
            mvarReportTitle = "调拨单";
            mvarItemKey = "41";
            sCondtion="  ";
            // Sorts by the 单据号 alias in descending order, then by hsubid.
            sOrderSql = "  order by 单据号 desc,hsubid ";
            sKeyCol = "部门";
        }


        #endregion
    }
}
