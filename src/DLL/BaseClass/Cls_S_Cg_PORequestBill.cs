/*
 * Configures the source-bill picker for purchase requests (采购申请单, type 1101) read from view
 * h_v_Cg_PORequestBillList.
 */
using System.Windows.Forms;
using Pub_Class;
using DBUtility;
using SQLHelper;

namespace DAL
{
    public class Cls_S_Cg_PORequestBill : Cls_S_Xt_BaseBill
    {
        #region 构造函数
        public Cls_S_Cg_PORequestBill()
        {
            //初始化当前界面的查询SQL
            ViewName = "h_v_Cg_PORequestBillList";
            
            //单据名称及默认单据类型字符
            mvarReportTitle = "采购申请单";
            mvarItemKey = "1101";
            // Keeps rows that are reviewed, not closed at bill or line level, and whose quantity
            // exceeds the linked quantity.
            sCondtion="   and isnull(审核人,'')<>'' and isnull(关闭人,'')='' and isnull(行关闭人,'')='' and isnull(数量,0)>isnull(关联数量,0) ";
            sOrderSql = " order by 单据号 desc,hsubid ";
            sKeyCol = "HBillType";

        }
        #endregion

    }
}
