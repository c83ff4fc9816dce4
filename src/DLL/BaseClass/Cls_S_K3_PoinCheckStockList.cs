/*
 * Configures the source-bill picker for 检验申请单 (type 702) read from view
 * h_v_K3_PoinStockList_Source.
 */
using System.Windows.Forms;
using Pub_Class;
using DBUtility;
using SQLHelper;

namespace DAL
{
    public class Cls_S_K3_PoinCheckStockList : Cls_S_Xt_BaseBill
    {
        #region 构造函数
        public Cls_S_K3_PoinCheckStockList()
        {
            //初始化当前界面的查询SQL
            ViewName = "h_v_K3_PoinStockList_Source";

            //单据名称及默认单据类型字符
            mvarReportTitle = "检验申请单";
            mvarItemKey = "702";
            // A blank condition adds no filter, so only the caller's sWhere narrows the list.
            sCondtion = "  ";

            sOrderSql = "  order by 单据号 desc,hsubid ";
            sKeyCol = "供应商";

        }
        #endregion

    }
}
