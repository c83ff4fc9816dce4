/*
 * Loads one receipt bill (the header and its detail lines) from YS_ReceiveBillMain and
 * YS_ReceiveBillSub into memory, on top of the bill framework in ClsXt_BaseBill. The constructor
 * sets the table names, web view names, report title and bill type codes that the base class works
 * with. ShowBill reads the header row matching HInterID into omodel, then reads every detail row
 * with the same key into DetailColl. Callers must run ShowBill before reading omodel or
 * DetailColl. Both are public shared state, so each successful call overwrites the header fields
 * and rebuilds the list.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using SQLHelper;
using Model;
using Pub_Class;
using DBUtility;

namespace DAL
{
    public class ClsYS_ReceiveBeforeBill : ClsXt_BaseBill
    {
        /// <summary>
        /// Created once and reused: ShowBill assigns its fields in place rather than replacing the
        /// object, so any field it does not assign keeps its earlier value.
        /// </summary>
        public ClsYS_ReceiveBeforeBillMain omodel = new ClsYS_ReceiveBeforeBillMain();
        /// <summary>
        /// Holds one entry per detail row of the last bill loaded, in whatever order the detail
        /// query returns them, since that query has no ORDER BY.
        /// </summary>
        public List<ClsYS_ReceiveBeforeBillSub> DetailColl = new List<ClsYS_ReceiveBeforeBillSub>();
        public ClsYS_ReceiveBeforeBill()
        {
            // View names for web-side header and detail lookups. They are kept as inherited
            // settings for the base class.
            MvarItemKeyForWeb = "h_v_YS_ReceiveBeforeBillMain_ForWeb";
            MvarItemKeySubForWeb = "h_v_YS_ReceiveBeforeBillSub_ForWeb";
            // The detail table name matches the table that ShowBill queries directly. The other
            // three detail keys are left empty because this bill reads a single detail table.
            MvarItemKeySub = "YS_ReceiveBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            // The header table name matches the table in ShowBill's first query. BillType and
            // HBillSubType are both set to the same code.
            MvarItemKey = "YS_ReceiveBillMain";
            MvarReportTitle = "预收款单";
            BillType = "2004";
            HBillSubType = "2004";
        }
        /// <summary>
        /// Drops the list reference when the garbage collector finalizes the object. It does
        /// nothing to omodel.
        /// </summary>
        ~ClsYS_ReceiveBeforeBill()
        {
            DetailColl = null;
        }

        /// <summary>
        /// Returns true with a success message once the header and all detail rows are mapped, and
        /// false with a not-found message when no header row exists. On an exception it copies the
        /// message into sReturn and then rethrows, so callers receive both.
        /// </summary>
        public override bool ShowBill(Int64 lngBillKey, ref string sReturn)
        {
            try
            {
                DataSet Ds = new DataSet();
                // lngBillKey is an Int64, so it is inlined as a plain number. For example, 1052
                // gives "...Where HInterID=1052".
                Ds = oCn.RunProcReturn("Select * from YS_ReceiveBillMain Where HInterID=" + lngBillKey.ToString(), "YS_ReceiveBillMain");
                // The not-found exit comes before the detail step, so omodel and DetailColl still
                // hold whatever an earlier call loaded.
                if (Ds.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }

                // Typed fields go through the ClsPub converters. The audit columns below (back,
                // check, make, update, close, delete) are copied as the trimmed text of the raw
                // value, so those dates stay strings.
                omodel.HYear = ClsPub.isLong(Ds.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(Ds.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(Ds.Tables[0].Rows[0]["HDate"]);
                omodel.HBillNo = Ds.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(Ds.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = Ds.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HBackDate = Ds.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = Ds.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = Ds.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = Ds.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HMaker = Ds.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = Ds.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = Ds.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = Ds.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCloseDate = Ds.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = Ds.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HCloseType = ClsPub.isBool(Ds.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = Ds.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = Ds.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();

                // The second group holds customer, currency, department, bank and write-off
                // amounts. HSumMoney is read with isDoule, while most other amounts use isSingle.
                omodel.HAccDate = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HAccDate"]);
                omodel.HCusID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HCusID"]);
                omodel.HAccCusID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HAccCusID"]);
                omodel.HSSID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HSSID"]);
                omodel.HCurID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HCurID"]);
                omodel.HExRate = ClsPub.isSingle(Ds.Tables[0].Rows[0]["HExRate"]);
                omodel.HDeptID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HDeptID"]);
                omodel.HEmpID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HEmpID"]);
                omodel.HSumMoney = ClsPub.isDoule(Ds.Tables[0].Rows[0]["HSumMoney"]);
                omodel.HBankID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HBankID"]);
                omodel.HBankNo = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HBankNo"]);
                omodel.HExplanation = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HExplanation"]);
                omodel.HInnerBillNo = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HInnerBillNo"]);
                omodel.HCheckMoney = ClsPub.isSingle(Ds.Tables[0].Rows[0]["HCheckMoney"]);
                omodel.HCheckMoneyFor = ClsPub.isSingle(Ds.Tables[0].Rows[0]["HCheckMoneyFor"]);
                omodel.HRemainMoney = ClsPub.isSingle(Ds.Tables[0].Rows[0]["HRemainMoney"]);
                omodel.HCheckStatus = ClsPub.isLong(Ds.Tables[0].Rows[0]["HCheckStatus"]);
                omodel.HSSNum = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HSSNum"]);
                omodel.HDiscountRate = ClsPub.isSingle(Ds.Tables[0].Rows[0]["HDiscountRate"]);
                omodel.HRelSumMoney = ClsPub.isSingle(Ds.Tables[0].Rows[0]["HRelSumMoney"]);
                omodel.HSumMoneyBB = ClsPub.isSingle(Ds.Tables[0].Rows[0]["HSumMoneyBB"]);
                omodel.HRelSumMoneyBB = ClsPub.isSingle(Ds.Tables[0].Rows[0]["HRelSumMoneyBB"]);

                DataSet Ds2 = new DataSet();
                // Uses the same key as the header query. The list is cleared only after the header
                // has been found, so a missing bill never empties the previous lines.
                Ds2 = oCn.RunProcReturn("Select * from YS_ReceiveBillSub Where HInterID=" + lngBillKey.ToString(), "YS_ReceiveBillSub");
                DetailColl.Clear();
                for (int k = 0; k < Ds2.Tables[0].Rows.Count; k++)
                {
                    // A new object per row keeps the entries from sharing state.
                    ClsYS_ReceiveBeforeBillSub oSub = new ClsYS_ReceiveBeforeBillSub();

                    oSub.HInterID = ClsPub.isLong(Ds2.Tables[0].Rows[k]["HInterID"]);
                    oSub.HEntryID = ClsPub.isLong(Ds2.Tables[0].Rows[k]["HEntryID"]);
                    // Fields linking this line back to the source bill it was drawn from.
                    oSub.HSourceInterID = ClsPub.isLong(Ds2.Tables[0].Rows[k]["HSourceInterID"]);
                    oSub.HSourceEntryID = ClsPub.isLong(Ds2.Tables[0].Rows[k]["HSourceEntryID"]);
                    oSub.HSourceBillType = Ds2.Tables[0].Rows[k]["HSourceBillType"].ToString().Trim();
                    oSub.HSourceBillNo = Ds2.Tables[0].Rows[k]["HSourceBillNo"].ToString().Trim();
                    oSub.HRelationQty = ClsPub.isDoule(Ds2.Tables[0].Rows[k]["HRelationQty"]);
                    oSub.HRelationMoney = ClsPub.isDoule(Ds2.Tables[0].Rows[k]["HRelationMoney"]);
                    oSub.HCloseMan = ClsPub.isStrNull(Ds2.Tables[0].Rows[k]["HCloseMan"]);
                    oSub.HCloseType = ClsPub.isBool(Ds2.Tables[0].Rows[k]["HCloseType"]);
                    oSub.HEntryCloseDate = ClsPub.isDate(Ds2.Tables[0].Rows[k]["HEntryCloseDate"]);
                    oSub.HRemark = Ds2.Tables[0].Rows[k]["HRemark"].ToString().Trim();
                    oSub.HMaterID = ClsPub.isLong(Ds2.Tables[0].Rows[k]["HMaterID"]);
                    oSub.HUnitID = ClsPub.isLong(Ds2.Tables[0].Rows[k]["HUnitID"]);
                    oSub.HQty = ClsPub.isDoule(Ds2.Tables[0].Rows[k]["HQty"]);
                    oSub.HPrice = ClsPub.isDoule(Ds2.Tables[0].Rows[k]["HPrice"]);
                    oSub.HMoney = ClsPub.isDoule(Ds2.Tables[0].Rows[k]["HMoney"]);
                    // Links to purchase and sales orders and contracts, each as an interior ID,
                    // entry ID and bill number.
                    oSub.HPOOrderInterID = ClsPub.isLong(Ds2.Tables[0].Rows[k]["HPOOrderInterID"]);
                    oSub.HPOOrderEntryID = ClsPub.isLong(Ds2.Tables[0].Rows[k]["HPOOrderEntryID"]);
                    oSub.HPOOrderBillNo = ClsPub.isStrNull(Ds2.Tables[0].Rows[k]["HPOOrderBillNo"]);
                    oSub.HSeOrderInterID = ClsPub.isLong(Ds2.Tables[0].Rows[k]["HSeOrderInterID"]);
                    oSub.HSeOrderEntryID = ClsPub.isLong(Ds2.Tables[0].Rows[k]["HSeOrderEntryID"]);
                    oSub.HSeOrderBillNo = ClsPub.isStrNull(Ds2.Tables[0].Rows[k]["HSeOrderBillNo"]);
                    oSub.HPOContractInterID = ClsPub.isLong(Ds2.Tables[0].Rows[k]["HPOContractInterID"]);
                    oSub.HPOContractEntryID = ClsPub.isLong(Ds2.Tables[0].Rows[k]["HPOContractEntryID"]);
                    oSub.HPOContractBillNo = ClsPub.isStrNull(Ds2.Tables[0].Rows[k]["HPOContractBillNo"]);
                    oSub.HSeContractInterID = ClsPub.isLong(Ds2.Tables[0].Rows[k]["HSeContractInterID"]);
                    oSub.HSeContractEntryID = ClsPub.isLong(Ds2.Tables[0].Rows[k]["HSeContractEntryID"]);
                    oSub.HSeContractBillNo = ClsPub.isStrNull(Ds2.Tables[0].Rows[k]["HSeContractBillNo"]);
                    // Links to a receive bill line, followed by the source amounts and the check
                    // and write-off amounts for this line.
                    oSub.HReceiveBillNo = ClsPub.isStrNull(Ds2.Tables[0].Rows[k]["HReceiveBillNo"]);
                    oSub.HReceiveBillInterID = ClsPub.isLong(Ds2.Tables[0].Rows[k]["HReceiveBillInterID"]);
                    oSub.HReceiveBillEntryID = ClsPub.isLong(Ds2.Tables[0].Rows[k]["HReceiveBillEntryID"]);
                    oSub.HSourceDate = ClsPub.isStrNull(Ds2.Tables[0].Rows[k]["HSourceDate"]);
                    oSub.HSourceMoney = ClsPub.isSingle(Ds2.Tables[0].Rows[k]["HSourceMoney"]);
                    oSub.HSourceMoneyBB = ClsPub.isSingle(Ds2.Tables[0].Rows[k]["HSourceMoneyBB"]);
                    oSub.HReadyCheckMoney = ClsPub.isSingle(Ds2.Tables[0].Rows[k]["HReadyCheckMoney"]);
                    oSub.HUnCheckMoney = ClsPub.isSingle(Ds2.Tables[0].Rows[k]["HUnCheckMoney"]);
                    oSub.HCheckMoney = ClsPub.isSingle(Ds2.Tables[0].Rows[k]["HCheckMoney"]);
                    oSub.HCheckMoneyBB = ClsPub.isSingle(Ds2.Tables[0].Rows[k]["HCheckMoneyBB"]);
                    oSub.HInovceExRate = ClsPub.isSingle(Ds2.Tables[0].Rows[k]["HInovceExRate"]);
                    oSub.HSourceRemark = ClsPub.isStrNull(Ds2.Tables[0].Rows[k]["HSourceRemark"]);

                    DetailColl.Add(oSub);
                }

                // Set only after every detail row has been mapped without an exception.
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception Err) { sReturn = Err.Message; throw Err; }
        }
    }
}
