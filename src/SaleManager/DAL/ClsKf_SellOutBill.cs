/*
 * Loads a stock bill's header and detail lines from Kf_ICStockBillMain and Kf_ICStockBillSub into
 * omodel and DetailColl. It also answers three lookups: whether a material batch has a complaint
 * disposal of type 订错退回, which HCusID belongs to a bill number in a returned-goods view, and
 * whether a warehouse batch has positive stock. Every query goes through the inherited
 * oCn.RunProcReturn with SQL built by concatenation, and text arguments pass through SqlText
 * first. ShowBill must run before omodel or DetailColl describe a bill; the other methods share no
 * state with it.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

using DBUtility;
using Model;              
using SQLHelper;
using Pub_Class;

namespace DAL
{
    /// <summary>
    /// The base class ClsXt_BaseBill supplies oCn and the MvarItemKey, MvarReportTitle and BillType
    /// members; this class sets those keys and adds the reading and checking logic.
    /// </summary>
    public class ClsKf_SellOutBill : ClsXt_BaseBill
    {
        /// <summary>
        /// Each object has one header instance, and every ShowBill call overwrites it field by
        /// field; any field ShowBill does not assign keeps whatever value it held before.
        /// </summary>
        public ClsKf_SellOutBillMain omodel = new ClsKf_SellOutBillMain();
        /// <summary>
        /// Detail lines of the bill last loaded. ShowBill clears the list before refilling it, so
        /// lines from a previously shown bill do not linger.
        /// </summary>
        public List<ClsKf_SellOutBillSub> DetailColl = new List<ClsKf_SellOutBillSub>();

        public ClsKf_SellOutBill()
            : base()
        {
            MvarItemKeyForWeb = "h_v_Kf_SellOutBillMain_ForWeb";
            MvarItemKeySubForWeb = "h_v_Kf_SellOutBillSub_ForWeb";

            MvarItemKeySub = "Kf_ICStockBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Kf_ICStockBillMain";

            MvarReportTitle = "销售出库单";

            // BillType and HBillSubType both take "1205". ShowBill selects only by HInterID and
            // does not filter on this type, so any header row with that key loads.
            BillType = "1205";
            HBillSubType = "1205";
        }

        ~ClsKf_SellOutBill()
        {
            DetailColl = null;
        }

        /// <summary>
        /// Doubles every single quote so the value can sit inside a '...' SQL literal, and turns
        /// null into an empty string. Example: ab'c becomes ab''c.
        /// </summary>
        private static string SqlText(string sValue)
        {
            return (sValue ?? "").Replace("'", "''");
        }

        /// <summary>
        /// Reads the header row whose HInterID equals lngBillKey into omodel, then every sub row
        /// with the same HInterID into DetailColl. With no header row it returns false with a
        /// not-found message and leaves omodel and DetailColl untouched. On an exception the
        /// message is copied to sReturn and the exception is rethrown, so the caller gets both.
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                // Only Rows[0] is read below. HInterID is treated as the header's key, so a second
                // row with the same key would be ignored.
                DataSet rstemp_b = oCn.RunProcReturn("Select * from Kf_ICStockBillMain Where HInterID=" + lngBillKey.ToString(), "Kf_ICStockBillMain");
                if (rstemp_b.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }

                // Each column goes through a ClsPub conversion helper or ToString().Trim(). HDate
                // is read with isDate, while the back, check, make, update, close and delete dates
                // are kept as trimmed strings.
                omodel.HYear = ClsPub.isLong(rstemp_b.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(rstemp_b.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(rstemp_b.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(rstemp_b.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = ClsPub.isLong(rstemp_b.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(rstemp_b.Tables[0].Rows[0]["HDate"]);
                omodel.HBillNo = rstemp_b.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(rstemp_b.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = ClsPub.isLong(rstemp_b.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(rstemp_b.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(rstemp_b.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = rstemp_b.Tables[0].Rows[0]["HRemark"].ToString().Trim();

                omodel.HBackDate = rstemp_b.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = rstemp_b.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = rstemp_b.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = rstemp_b.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HMaker = rstemp_b.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = rstemp_b.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = rstemp_b.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = rstemp_b.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCloseDate = rstemp_b.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = rstemp_b.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HCloseType = ClsPub.isBool(rstemp_b.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = rstemp_b.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = rstemp_b.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                
                omodel.HSupID = ClsPub.isLong(rstemp_b.Tables[0].Rows[0]["HSupID"]);
                omodel.HWHID = ClsPub.isLong(rstemp_b.Tables[0].Rows[0]["HWHID"]);
                omodel.HSCWHID = ClsPub.isLong(rstemp_b.Tables[0].Rows[0]["HSCWHID"]);
                omodel.HEmpID = ClsPub.isLong(rstemp_b.Tables[0].Rows[0]["HEmpID"]);
                omodel.HManagerID = ClsPub.isLong(rstemp_b.Tables[0].Rows[0]["HManagerID"]);
                omodel.HSecManagerID = ClsPub.isLong(rstemp_b.Tables[0].Rows[0]["HSecManagerID"]);
                omodel.HKeeperID = ClsPub.isLong(rstemp_b.Tables[0].Rows[0]["HKeeperID"]);
                omodel.HDeptID =  ClsPub.isLong(rstemp_b.Tables[0].Rows[0]["HDeptID"]);
                omodel.HExplanation = ClsPub.isStrNull(rstemp_b.Tables[0].Rows[0]["HExplanation"]);
                omodel.HInnerBillNo = ClsPub.isStrNull(rstemp_b.Tables[0].Rows[0]["HInnerBillNo"]);
                omodel.HRedBlueFlag = ClsPub.isBool(rstemp_b.Tables[0].Rows[0]["HRedBlueFlag"]);
                omodel.HSellSID = ClsPub.isLong(rstemp_b.Tables[0].Rows[0]["HSellSID"]);

                // This query runs even when the bill has no lines, and an empty result yields an
                // empty DetailColl rather than a failure.
                DataSet rstemp = oCn.RunProcReturn("Select * from Kf_ICStockBillSub Where HInterID=" + lngBillKey.ToString(), "Kf_ICStockBillSub");

                DetailColl.Clear();
                // The query has no ORDER BY, so the list follows whatever row order the database
                // returns, which need not be HEntryID order.
                for (int i = 0; i < rstemp.Tables[0].Rows.Count; i++)
                {
                    ClsKf_SellOutBillSub omodel_S = new ClsKf_SellOutBillSub();

                    omodel_S.HInterID = ClsPub.isLong(rstemp.Tables[0].Rows[i]["HInterID"]);
                    omodel_S.HEntryID = ClsPub.isLong(rstemp.Tables[0].Rows[i]["HEntryID"]);
                    omodel_S.HSourceInterID = ClsPub.isLong(rstemp.Tables[0].Rows[i]["HSourceInterID"]);
                    omodel_S.HSourceEntryID = ClsPub.isLong(rstemp.Tables[0].Rows[i]["HSourceEntryID"]);
                    omodel_S.HSourceBillType = rstemp.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    omodel_S.HSourceBillNo = rstemp.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    omodel_S.HRelationQty = ClsPub.isDoule(rstemp.Tables[0].Rows[i]["HRelationQty"]);
                    omodel_S.HRelationMoney = ClsPub.isDoule(rstemp.Tables[0].Rows[i]["HRelationMoney"]);
                    omodel_S.HCloseMan = ClsPub.isStrNull(rstemp.Tables[0].Rows[i]["HCloseMan"]);
                    omodel_S.HCloseType = ClsPub.isBool(rstemp.Tables[0].Rows[i]["HCloseType"]);
                    omodel_S.HEntryCloseDate = ClsPub.isDate(rstemp.Tables[0].Rows[i]["HEntryCloseDate"]);
                    omodel_S.HRemark = rstemp.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    
                    omodel_S.HMaterID = ClsPub.isLong(rstemp.Tables[0].Rows[i]["HMaterID"]);
                    omodel_S.HPropertyID = ClsPub.isLong(rstemp.Tables[0].Rows[i]["HPropertyID"]);
                    omodel_S.HSecUnitID = ClsPub.isLong(rstemp.Tables[0].Rows[i]["HSecUnitID"]);
                    omodel_S.HSecUnitRate = ClsPub.isSingle(rstemp.Tables[0].Rows[i]["HSecUnitRate"]);
                    omodel_S.HUnitID = ClsPub.isLong(rstemp.Tables[0].Rows[i]["HUnitID"]);
                    omodel_S.HQtyMust = ClsPub.isDoule(rstemp.Tables[0].Rows[i]["HQtyMust"]);
                    omodel_S.HQty = ClsPub.isDoule(rstemp.Tables[0].Rows[i]["HQty"]);
                    omodel_S.HPrice = ClsPub.isDoule(rstemp.Tables[0].Rows[i]["HPrice"]);
                    omodel_S.HMoney = ClsPub.isDoule(rstemp.Tables[0].Rows[i]["HMoney"]);
                    omodel_S.HWHID = ClsPub.isLong(rstemp.Tables[0].Rows[i]["HWHID"]);
                    omodel_S.HSCWHID = ClsPub.isLong(rstemp.Tables[0].Rows[i]["HSCWHID"]);
                    omodel_S.HSPID = ClsPub.isLong(rstemp.Tables[0].Rows[i]["HSPID"]);
                    omodel_S.HSCSPID = ClsPub.isLong(rstemp.Tables[0].Rows[i]["HSCSPID"]);
                    omodel_S.HSPGroupID = ClsPub.isLong(rstemp.Tables[0].Rows[i]["HSPGroupID"]);
                    omodel_S.HBatchNo = ClsPub.isStrNull (rstemp.Tables[0].Rows[i]["HBatchNo"]);
                    omodel_S.HEngineNum = ClsPub.isStrNull(rstemp.Tables[0].Rows[i]["HEngineNum"]);
                    omodel_S.HUnderPanNum = ClsPub.isStrNull(rstemp.Tables[0].Rows[i]["HUnderPanNum"]);
                    omodel_S.HLeaveFactCard = ClsPub.isStrNull(rstemp.Tables[0].Rows[i]["HLeaveFactCard"]);
                    omodel_S.HPOOrderInterID = ClsPub.isLong(rstemp.Tables[0].Rows[i]["HPOOrderInterID"]);
                    omodel_S.HPOOrderEntryID = ClsPub.isLong(rstemp.Tables[0].Rows[i]["HPOOrderEntryID"]);
                    omodel_S.HPOOrderBillNo = ClsPub.isStrNull(rstemp.Tables[0].Rows[i]["HPOOrderBillNo"]);
                    omodel_S.HSeOrderInterID = ClsPub.isLong(rstemp.Tables[0].Rows[i]["HSeOrderInterID"]);
                    omodel_S.HSeOrderEntryID = ClsPub.isLong(rstemp.Tables[0].Rows[i]["HSeOrderEntryID"]);
                    omodel_S.HSeOrderBillNo = ClsPub.isStrNull(rstemp.Tables[0].Rows[i]["HSeOrderBillNo"]);
                    // Cost price and cost money are read with isSingle, unlike HPrice and HMoney
                    // above, which use isDoule.
                    omodel_S.HCostPrice = ClsPub.isSingle(rstemp.Tables[0].Rows[i]["HCostPrice"]);
                    omodel_S.HCostMoney = ClsPub.isSingle(rstemp.Tables[0].Rows[i]["HCostMoney"]);

                    DetailColl.Add(omodel_S);
                }

                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                throw (ex);
            }
        }

        /// <summary>
        /// Follows the first complaint line that matches HMaterID and sBatchNo to its disposal
        /// header. The only false result comes when that disposal's HBackType equals 订错退回. A
        /// missing complaint line or a missing disposal returns true, with a not-found text in
        /// sReturn.
        /// </summary>
        public bool IsSave(long HMaterID, string sBatchNo, ref string sReturn)
        {
            try
            {
                DataSet rstemp_b = oCn.RunProcReturn("Select * from Crm_CusAppealBillSub Where HMaterID=" + HMaterID.ToString()
                                                          +" and HBatchNo='"+SqlText(sBatchNo)+"'", "Crm_CusAppealBillSub");
                // No complaint line exists for this material and batch, so nothing blocks and the
                // method returns true with an informational message.
                if (rstemp_b.Tables[0].Rows.Count == 0)
                {
                    sReturn = "投诉记录单据未找到！";
                    return true;
                }

                // Only the first matching complaint line is followed, even when several exist. Its
                // HInterID and HEntryID are matched against the disposal's HSourceInterID and
                // HSourceEntryID.
                DataSet rstemp_c = oCn.RunProcReturn("Select HBackType from Crm_CusAppealDisposeBillMain Where HSourceInterID=" + ClsPub.isLong(rstemp_b.Tables[0].Rows[0]["HInterID"]).ToString()
                                                         + " and HSourceEntryID=" + ClsPub.isLong(rstemp_b.Tables[0].Rows[0]["HEntryID"]).ToString() + "", "Crm_CusAppealDisposeBillMain");

                if (rstemp_c.Tables[0].Rows.Count == 0)
                {
                    sReturn = "投诉处理单据未找到！";
                    return true;
                }
                // Compares the first column of the first disposal row, which is HBackType, with
                // the exact text 订错退回. Any other value falls through to true.
                if (ClsPub.isStrNull(rstemp_c.Tables[0].Rows[0][0]) == "订错退回")
                {
                    sReturn = "投诉处理单 类型为 订错退回！";
                    return false;
                }

                // Reached when a disposal exists with some other back type. The success text is
                // the same one ShowBill uses.
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                throw (ex);
            }
        }

        /// <summary>
        /// Returns HCusID from the first view row whose 单据号 equals the argument. When no row
        /// matches it returns 0, so 0 also means "not found". Exceptions are rethrown unchanged.
        /// </summary>
        public long Get_CusBySeOutStockBackBillNo(string sBatchNo)
        {
            try
            {
                DataSet rstemp_b = oCn.RunProcReturn("Select * from h_v_Xs_SeOutStockBackBillList_K3 Where 单据号='" + SqlText(sBatchNo) + "'", "h_v_Xs_SeOutStockBackBillList_K3");
                if (rstemp_b.Tables[0].Rows.Count == 0)
                {
                    return 0;
                }

                long lngResBackCusID = ClsPub.isLong(rstemp_b.Tables[0].Rows[0]["HCusID"]);

                return lngResBackCusID;
            }
            catch (Exception ex)
            {
                throw (ex);
            }
        }

        /// <summary>
        /// Returns true only when the first row for this material, warehouse and 批次 has a 即时库存
        /// value above zero. No row, zero or negative stock all give false. Example: 0.5 passes and
        /// 0 fails.
        /// </summary>
        public bool CheckStockQty(long HMaterID, long HWhID, string sBatchNo)
        {
            try
            {
                DataSet rstemp_b = oCn.RunProcReturn("Select 即时库存 from h_v_KF_ICInventoryList " +
                                                       "Where HMaterID=" + HMaterID.ToString() + " and HWHID=" + HWhID.ToString() + " and 批次='" + SqlText(sBatchNo) + "'", "h_v_KF_ICInventoryList");

                if (rstemp_b.Tables[0].Rows.Count == 0) return false;
                if (ClsPub.isDoule(rstemp_b.Tables[0].Rows[0][0]) <= 0) return false;

                return true;
            }
            catch (Exception ex)
            {
                throw (ex);
            }
        }
       
    }
}
