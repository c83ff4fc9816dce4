/*
 * Configures the source-bill lookup for production task bills: both lists read their own view
 * under key 3710 without an extra condition, sort by 单据号 descending and then hsubid, and use 批次 as
 * the key column.
 */
using Pub_Class;
using Model;
using DBUtility;

namespace DAL
{
    /// <summary>
    /// 生产任务单
    /// </summary>
    public class Cls_S_K3_ICMOBill : Cls_S_Xt_BaseBill
    {

        public Cls_S_K3_ICMOBill()
        {
            ViewName = "h_v_K3_ICMOBillList_add";
            mvarReportTitle = "生产任务单";
            mvarItemKey = "3710";
            sCondtion = "";
            sOrderSql = "  order by 单据号 desc,hsubid ";
            sKeyCol = "批次";

            //设置关联表
            ViewName2 = "h_v_K3_ICMOBillList_add2";
            mvarReportTitle2 = "生产任务单";
            mvarItemKey2 = "3710";
            sCondtion2 = "";
            sOrderSql2 = "  order by 单据号 desc,hsubid ";
            sKeyCol2 = "批次";
        }

    }
}
