/*
 * Loads one saved stock bill (header plus entry lines) from Kf_ICStockBillMain and
 * Kf_ICStockBillSub into the public omodel and DetailColl fields, where callers read it after
 * ShowBill returns. The constructor only sets the table keys, report title and bill type codes
 * that the base bill class works with. ShowBill queries the header first and the lines second,
 * both by the same HInterID. If no header row is found it stops at once, before the line query and
 * before DetailColl is cleared. Reading omodel or DetailColl only gives this bill's data after a
 * successful ShowBill call.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using DBUtility;
using Pub_Class;

namespace DAL
{
    public class ClsKf_MateOutBill : DBUtility.ClsXt_BaseBill
    {
        #region 构造函数
        /// <summary>
        /// The header object is reused by every ShowBill call and filled in place, so any field
        /// ShowBill does not assign keeps whatever value it had before.
        /// </summary>
        public Model.ClsKf_MateOutBillMain omodel = new Model.ClsKf_MateOutBillMain();
        /// <summary>
        /// Holds the entry lines of the last bill shown, one object per Kf_ICStockBillSub row, in
        /// the order the query returned them.
        /// </summary>
        public System.Collections.Generic.List<Model.ClsKf_MateOutBillSub> DetailColl = new System.Collections.Generic.List<Model.ClsKf_MateOutBillSub>();
        public ClsKf_MateOutBill()
        {
            // These are keys for the base class. MvarItemKey and MvarItemKeySub name the same two
            // tables that ShowBill also queries by name.
            MvarItemKeyForWeb = "h_v_Kf_MateOutBillMain_ForWeb";
            MvarItemKeySubForWeb = "h_v_Kf_MateOutBillSub_ForWeb";
            MvarItemKeySub = "Kf_ICStockBillSub";
            // The extra sub-table keys are left empty because this bill has only one line table.
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Kf_ICStockBillMain";
            MvarReportTitle = "生产领料单";
            // BillType and HBillSubType are given the same code here.
            BillType = "1204";

            HBillSubType = "1204";
        }
        /// <summary>
        /// The finalizer only drops the reference to the line list and does nothing else.
        /// </summary>
        ~ClsKf_MateOutBill()
        {
            if (DetailColl != null) DetailColl = null;
        }
        #endregion
        #region "其他过程"

        /// <summary>
        /// 显示单据
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            // Returns true after filling both fields, or false with a message when the bill is
            // missing. On any exception it puts the message into sReturn and then rethrows, so a
            // caller that catches the exception can still read sReturn.
            try
            {
                DataSet ds;
                // lngBillKey is a long, so joining it into the string only adds digits.
                ds = oCn.RunProcReturn("Select * from Kf_ICStockBillMain Where HInterID=" + lngBillKey, "Kf_ICStockBillMain");

                // With no header row the method returns false before the line query runs, so
                // DetailColl still holds the previous bill's lines.
                if (ds.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }

                // Only the first row is read. If more than one header row matched, the others
                // would be ignored.
                omodel.HYear = ClsPub.isLong(ds.Tables[0].Rows[0]["HYear"]);			// 年份
                omodel.HPeriod = ClsPub.isLong(ds.Tables[0].Rows[0]["HPeriod"]);		// 期间
                omodel.HBillType = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBillType"]);	// 单据类型
                omodel.HBillSubType = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBillSubType"]);	// 单据子类型
                omodel.HInterID = ClsPub.isLong(ds.Tables[0].Rows[0]["HInterID"]);		// 内码
                omodel.HDate = ClsPub.isDate(ds.Tables[0].Rows[0]["HDate"]);			// 单据日期
                // Text columns go through ToString().Trim(). A DBNull value becomes an empty
                // string this way.
                omodel.HBillNo = ds.Tables[0].Rows[0]["HBillNo"].ToString().Trim();		// 单据号码
                omodel.HBillStatus = ClsPub.isInt(ds.Tables[0].Rows[0]["HBillStatus"]);	// 单据状态
                omodel.HCheckItemNowID = ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckItemNowID"]); // 当前步骤
                omodel.HCheckItemNextID = ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckItemNextID"]);	//下个步骤
                omodel.HCheckFlowID = ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckFlowID"]);// 审批路线
                omodel.HRemark = ds.Tables[0].Rows[0]["HRemark"].ToString().Trim();		// 摘要
                // The audit dates (back, check, make, update, close, delete) are kept as trimmed
                // text. HDate above is the only header date converted with ClsPub.isDate.
                omodel.HBackDate = ds.Tables[0].Rows[0]["HBackDate"].ToString().Trim();	// 取消审核日期
                omodel.HBacker = ds.Tables[0].Rows[0]["HBacker"].ToString().Trim();		// 取消审核人
                omodel.HCheckDate = ds.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();// 审核日期
                omodel.HChecker = ds.Tables[0].Rows[0]["HChecker"].ToString().Trim();	// 审核人
                omodel.HMaker = ds.Tables[0].Rows[0]["HMaker"].ToString().Trim();		// 制单人
                omodel.HMakeDate = ds.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();	// 制单日期
                omodel.HUpDateDate = ds.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();// 修改日期
                omodel.HUpDater = ds.Tables[0].Rows[0]["HUpDater"].ToString().Trim();	// 修改人
                omodel.HCloseDate = ds.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();// 关闭日期
                omodel.HCloseMan = ds.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();	// 关闭人
                omodel.HCloseType = ClsPub.isBool(ds.Tables[0].Rows[0]["HCloseType"]);	// 关闭标志
                omodel.HDeleteDate = ds.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();// 作废日期
                omodel.HDeleteMan = ds.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();// 作废人

                // The header warehouse IDs are stored separately from the per-line HWHID and
                // HSCWHID read below. The two levels are not checked against each other.
                omodel.HSupID = ClsPub.isLong(ds.Tables[0].Rows[0]["HSupID"]);			// 客户
                omodel.HWHID = ClsPub.isLong(ds.Tables[0].Rows[0]["HWHID"]);			// 仓库
                omodel.HSCWHID = ClsPub.isLong(ds.Tables[0].Rows[0]["HSCWHID"]);		// 调入仓库
                omodel.HEmpID = ClsPub.isLong(ds.Tables[0].Rows[0]["HEmpID"]);			// 职员
                omodel.HManagerID = ClsPub.isLong(ds.Tables[0].Rows[0]["HManagerID"]);	// 部门经理
                omodel.HSecManagerID = ClsPub.isLong(ds.Tables[0].Rows[0]["HSecManagerID"]);	// 主管
                omodel.HKeeperID = ClsPub.isLong(ds.Tables[0].Rows[0]["HKeeperID"]);	// 仓管员
                omodel.HDeptID = ClsPub.isLong(ds.Tables[0].Rows[0]["HDeptID"]);		// 部门
                omodel.HExplanation = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HExplanation"]);	// 备注
                omodel.HInnerBillNo = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HInnerBillNo"]);	// 内部票号
                omodel.HRedBlueFlag = ClsPub.isBool(ds.Tables[0].Rows[0]["HRedBlueFlag"]);	// 红蓝字


                //----- 填充单据明细
                DataSet dsMX;
                // Uses the same key as the header query. If no rows come back, DetailColl ends up
                // empty and the method still returns true.
                dsMX = oCn.RunProcReturn("Select * from Kf_ICStockBillSub Where HInterID=" + lngBillKey, "Kf_ICStockBillSub");
                // This clear is needed because DetailColl is a field kept across calls. Without
                // it, lines from the bill shown before would remain ahead of the new ones.
                DetailColl.Clear();
                for (int i = 0; i < dsMX.Tables[0].Rows.Count; i++)
                {
                    // A new object is made for each row so that every list entry is independent of
                    // the others.
                    Model.ClsKf_MateOutBillSub o = new Model.ClsKf_MateOutBillSub();
                    o.HInterID = ClsPub.isLong(dsMX.Tables[0].Rows[i]["HInterID"]);						// 单据内码
                    o.HEntryID = ClsPub.isLong(dsMX.Tables[0].Rows[i]["HEntryID"]);						// 分录内码
                    o.HSourceInterID = ClsPub.isLong(dsMX.Tables[0].Rows[i]["HSourceInterID"]);			// 源单据内码
                    o.HSourceEntryID = ClsPub.isLong(dsMX.Tables[0].Rows[i]["HSourceEntryID"]);			// 源单据分录
                    o.HSourceBillType = dsMX.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();	// 源单据类型
                    o.HSourceBillNo = dsMX.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();		// 源单据编号
                    o.HRelationQty = ClsPub.isDoule(dsMX.Tables[0].Rows[i]["HRelationQty"]);				// 关联数量
                    o.HRelationMoney = ClsPub.isDoule(dsMX.Tables[0].Rows[i]["HRelationMoney"]);			// 关联金额
                    o.HCloseMan = ClsPub.isStrNull(dsMX.Tables[0].Rows[i]["HCloseMan"]);				// 分录关闭人
                    o.HCloseType = ClsPub.isBool(dsMX.Tables[0].Rows[i]["HCloseType"]);				// 分录关闭类型
                    // The line close date is converted with isDate, while the header's HCloseDate
                    // stays as text.
                    o.HEntryCloseDate = ClsPub.isDate(dsMX.Tables[0].Rows[i]["HEntryCloseDate"]);		// 分录关闭日期
                    o.HRemark = dsMX.Tables[0].Rows[i]["HRemark"].ToString().Trim();					//摘要

                    o.HMaterID = ClsPub.isLong(dsMX.Tables[0].Rows[i]["HMaterID"]);						// 物料
                    o.HPropertyID = ClsPub.isLong(dsMX.Tables[0].Rows[i]["HPropertyID"]);				// 属性
                    o.HSecUnitID = ClsPub.isLong(dsMX.Tables[0].Rows[i]["HSecUnitID"]);					// 辅助单位
                    // The conversion rate is read with isSingle, while quantities, price and money
                    // are read with isDoule.
                    o.HSecUnitRate = ClsPub.isSingle(dsMX.Tables[0].Rows[i]["HSecUnitRate"]);			// 辅助单位换算数
                    o.HUnitID = ClsPub.isLong(dsMX.Tables[0].Rows[i]["HUnitID"]);						// 库存单位
                    o.HQtyMust = ClsPub.isDoule(dsMX.Tables[0].Rows[i]["HQtyMust"]);						// 大货数量
                    o.HQty = ClsPub.isDoule(dsMX.Tables[0].Rows[i]["HQty"]);								// 实发数量
                    o.HPrice = ClsPub.isDoule(dsMX.Tables[0].Rows[i]["HPrice"]);							// 分录单价
                    // Money is taken as stored and not recomputed from HQty × HPrice. For example,
                    // 3 × 2.5 gives 7.5, but a stored HMoney of 8 would be kept as 8.
                    o.HMoney = ClsPub.isDoule(dsMX.Tables[0].Rows[i]["HMoney"]);							// 金额
                    o.HWHID = ClsPub.isLong(dsMX.Tables[0].Rows[i]["HWHID"]);							// 发料仓库
                    o.HSCWHID = ClsPub.isLong(dsMX.Tables[0].Rows[i]["HSCWHID"]);						// 调入仓库
                    o.HSPID = ClsPub.isLong(dsMX.Tables[0].Rows[i]["HSPID"]);							// 货位
                    o.HSCSPID = ClsPub.isLong(dsMX.Tables[0].Rows[i]["HSCSPID"]);						// 目标货位
                    o.HSPGroupID = ClsPub.isLong(dsMX.Tables[0].Rows[i]["HSPGroupID"]);					// 库区
                    o.HBatchNo = ClsPub.isStrNull(dsMX.Tables[0].Rows[i]["HBatchNo"]);					// 批次
                    o.HPOOrderInterID = ClsPub.isLong(dsMX.Tables[0].Rows[i]["HPOOrderInterID"]);		// 生产任务单FInterID
                    o.HPOOrderEntryID = ClsPub.isLong(dsMX.Tables[0].Rows[i]["HPOOrderEntryID"]);		// 生产任务单明细FInterID
                    o.HPOOrderBillNo = ClsPub.isStrNull(dsMX.Tables[0].Rows[i]["HPOOrderBillNo"]);		// 生产任务单号
                    o.HSeOrderInterID = ClsPub.isLong(dsMX.Tables[0].Rows[i]["HSeOrderInterID"]);		// 销售订单FInterID
                    o.HSeOrderEntryID = ClsPub.isLong(dsMX.Tables[0].Rows[i]["HSeOrderEntryID"]);		// 销售订单明细FInterID
                    o.HSeOrderBillNo = ClsPub.isStrNull(dsMX.Tables[0].Rows[i]["HSeOrderBillNo"]);		// 销售单号

                    // Lines are appended in the order the rows were returned.
                    DetailColl.Add(o);
                }
                //----- 填充单据明细
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception e)
            {
                // sReturn is set before the rethrow so the caller still gets the message text.
                sReturn = e.Message;
                throw e;
            }
        }

        #endregion
    }
}
