/*
 * Sets up the base bill list for h_v_Crm_CampaignBillList with a non-empty 审核人 condition,
 * descending 单据号 order and HMainID as the key.
 */
namespace DAL
{
    public class Cls_S_Crm_CampaignBill : Cls_S_Xt_BaseBill
    {
        //重新构造
        public Cls_S_Crm_CampaignBill()
        {
            ViewName = "h_v_Crm_CampaignBillList";
            mvarReportTitle = "市场活动";
            mvarItemKey = "4006";
            sCondtion = "   and isnull(审核人,'')<>'' ";
            sOrderSql = " order by 单据号 desc,hsubid ";
            sKeyCol = "HMainID";
        }
    }
}
