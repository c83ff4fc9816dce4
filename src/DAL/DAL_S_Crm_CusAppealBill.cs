/*
 * Configures the customer complaint list: which view it reads, its title, item key, row filter,
 * sort order and key column.
 */
using System.Windows.Forms;
using DBUtility;
using Pub_Class;
using Model;
using SQLHelper;
namespace DAL
{ 
    /// 客户投诉
    public class Cls_S_Crm_CusAppealBill : Cls_S_Xt_BaseBill
    {
        /// <summary>
        /// 构造
        /// </summary>
        public Cls_S_Crm_CusAppealBill()
            : base()
        {
            this.ViewName = "h_v_Crm_CusAppealBillList";
            this.mvarReportTitle = "客户投诉单";
            this.mvarItemKey = "3030";
            // Only rows whose 审核人 is non-empty, that is audited bills, are listed.
            this.sCondtion = "   and isnull(审核人,'')<>''  ";
            this.sOrderSql = " order by 单据号 desc,hsubid ";
            this.sKeyCol = "单据号";
        }

    }
}
