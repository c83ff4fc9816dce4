/*
 * Configures the receipt notice source list: it reads the view h_v_Cg_POInStockBillList_Source,
 * uses no extra condition, sorts by bill number descending and then hsubid, and uses 供应商 as the
 * key column.
 */
using DBUtility;
using Model;
using Pub_Class;

namespace DAL

{
    /// <summary>
    /// 收料通知单列表
    /// </summary>
    public class Cls_S_K3_PoinStockList : Cls_S_Xt_BaseBill
    {
        #region 构造函数
        public Cls_S_K3_PoinStockList()
        {
            ViewName = "h_v_Cg_POInStockBillList_Source";//视图名  


            mvarReportTitle = "收料通知单";
            mvarItemKey = "72";
            sCondtion = "  ";
            sOrderSql = "  order by 单据号 desc,hsubid ";//排序
            sKeyCol = "供应商";
        }
        #endregion
    }

}
