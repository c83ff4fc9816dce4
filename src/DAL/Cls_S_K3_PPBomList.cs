/*
 * Sets up the base bill-selection class for released production issue lists from h_v_K3_PPBomList,
 * where required quantity exceeds both requested and issued, newest first.
 */
using DBUtility;
using SQLHelper;
using Pub_Class;
using Model;

namespace DAL
{
    public class Cls_S_K3_PPBomList : Cls_S_Xt_BaseBill
    {
        public Cls_S_K3_PPBomList()
        {
            ViewName = "h_v_K3_PPBomList";
            mvarReportTitle = "KD生产投料单";
            mvarItemKey = "88";
            sCondtion = "   and 应发数量>已申请数量 and 应发数量>已领数量 and 状态='下达' ";
            sOrderSql = "  order by 单据号 desc ";
            sKeyCol = "单据号";
        }
    }
}
