/*
 * Configures the source-bill lookup for production dispatch bills, key 3708, with both lists
 * reading the same view sorted by 日期 and then hsubid, and using 部门 as the key column. The first
 * list shows only rows whose HRelationQty is still below 本日计划数 and whose HDeleteMan is empty. The
 * second list keeps the quantity condition but does not filter on HDeleteMan.
 */
using Pub_Class;
using Model;
using DBUtility;

namespace DAL
{
    /// <summary>
    /// 生产派工单
    /// </summary>
    public class Cls_S_Sc_ICMOSortBill : Cls_S_Xt_BaseBill
    {

        public Cls_S_Sc_ICMOSortBill()
        {
            ViewName = "h_v_Sc_ICMOSortBillHisList_Source";
            mvarReportTitle = "生产派工单";
            mvarItemKey = "3708";
            // The condition starts with "and", so it is appended to an existing WHERE clause; a
            // row drops out once HRelationQty reaches that day's planned quantity.
            sCondtion = "  and HRelationQty<本日计划数 and HDeleteMan='' ";
            sOrderSql = " order by 日期,hsubid";
            sKeyCol = "部门";

            //设置关联表
            ViewName2 = "h_v_Sc_ICMOSortBillHisList_Source";
            mvarReportTitle2 = "生产派工单";
            mvarItemKey2 = "3708";
            // This condition leaves out the HDeleteMan check, so the second list also includes
            // rows with a value in HDeleteMan.
            sCondtion2 = "   and HRelationQty<本日计划数  ";
            sOrderSql2 = " order by 日期,hsubid";
            sKeyCol2 = "部门";
        }



        /// <summary>
        /// Both Refresh overrides pass sWhere straight to the base class without changing it.
        /// </summary>
        public override bool Refresh(string sWhere)
        {
            return base.Refresh(sWhere);
        }


        public override bool Refresh2(string sWhere)
        {
            return base.Refresh2(sWhere);
        }

    }
}
