/*
 * Sets up the base bill list for h_v_Crm_SellChanceBillList with a non-empty 审核人 condition,
 * ascending 单据号 order and hmainid as the key.
 */
namespace DAL
{
    public class Cls_S_Crm_SellChanceBill : Cls_S_Xt_BaseBill
    {
        //重新构造
        public Cls_S_Crm_SellChanceBill()
        {
            ViewName = "h_v_Crm_SellChanceBillList";
            mvarReportTitle = "销售机会";
            mvarItemKey = "4001";
            sCondtion = " and isnull(审核人,'')<>'' ";
            sOrderSql = "   order by 单据号  ";
            sKeyCol = "hmainid";
        }
    }
}
