/*
 * Loads and checks bills stored as one Sc_MateWasterRequestBillMain header row plus
 * Sc_MateWasterRequestBillSub entry rows that share HInterID. ShowBill copies the header into
 * omodel and the entries into DetailColl, and both objects are reused across calls. CheckBill
 * stamps the checker on the header. In the same transaction on the inherited oCn, it obtains a new
 * bill ID and bill code for type 1207 and passes them, with the request key and user name, to a
 * stored procedure. Exceptions in either method are rethrown after sReturn is filled.
 */
using System;
using System.Data;
using System.Collections.Generic;
using DBUtility;
using Pub_Class;
using Model;

namespace DAL
{
    public class ClsSc_MateWasterRequestBill : ClsXt_BaseBill
    {
        /// <summary>
        /// A single instance is reused. ShowBill overwrites its fields on each successful load
        /// rather than creating a new object.
        /// </summary>
        public ClsSc_MateWasterRequestBillMain omodel = new ClsSc_MateWasterRequestBillMain();
        /// <summary>
        /// Holds the entry rows of the most recently loaded bill, in the order the query returned
        /// them.
        /// </summary>
        public List<ClsSc_MateWasterRequestBillSub> DetailColl = new List<ClsSc_MateWasterRequestBillSub>();

        /// <summary>
        /// Sets the header and entry table names used as item keys, the report title, and the bill
        /// type and subtype codes. The extra subtable keys are left empty.
        /// </summary>
        public ClsSc_MateWasterRequestBill()
        {
            MvarItemKeySub = "Sc_MateWasterRequestBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Sc_MateWasterRequestBillMain";
            MvarReportTitle = "报废申请单";
            BillType = "3735";
            HBillSubType = "3735";
        }

        /// <summary>
        /// Runs during garbage collection and only drops the list reference. It does not touch the
        /// database.
        /// </summary>
        ~ClsSc_MateWasterRequestBill()
        {
            DetailColl = null;
        }

        /// <summary>
        /// Reads the header by HInterID and then its entries. It returns false only when the header
        /// is missing. Any exception, including a missing column, is rethrown after its message is
        /// put in sReturn.
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                DataSet oDataSet = oCn.RunProcReturn("Select * from Sc_MateWasterRequestBillMain Where HInterID=" + lngBillKey.ToString(), "Sc_MateWasterRequestBillMain");
                // Returns before omodel or DetailColl is touched, so after a missing bill both
                // still hold whatever an earlier call loaded.
                if (oDataSet.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }

                // IDs, dates, status and numbers go through ClsPub converters. Text fields such as
                // HBillNo and the maker and date stamps use ToString().Trim(), so a NULL column
                // becomes an empty string, because DBNull.ToString() returns String.Empty.
                omodel.HInterID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HInterID"]);
                omodel.HBillNo = oDataSet.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HDate = ClsPub.isDate(oDataSet.Tables[0].Rows[0]["HDate"]);
                omodel.HYear = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HPeriod"]);
                omodel.HCheckItemNowID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = oDataSet.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(oDataSet.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HBillType = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HMaker = oDataSet.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = oDataSet.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = oDataSet.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = oDataSet.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HBackDate = oDataSet.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = oDataSet.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = oDataSet.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = oDataSet.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HCloseDate = oDataSet.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = oDataSet.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HDeleteDate = oDataSet.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = oDataSet.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();

                omodel.HDeptID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HDeptID"]);
                omodel.HDeptNumber = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HDeptNumber"]);
                omodel.HEmpID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HEmpID"]);
                omodel.HEmpNumber = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HEmpNumber"]);
                omodel.HGroupID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HGroupID"]);
                omodel.HWHID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HWHID"]);
                omodel.HSCWHID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HSCWHID"]);
                omodel.HInnerBillNo = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HInnerBillNo"]);
                omodel.HExplanation = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HExplanation"]);
                omodel.HStockType = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HStockType"]);

                DataSet oDataSet1 = oCn.RunProcReturn("Select * from Sc_MateWasterRequestBillSub Where HInterID=" + lngBillKey.ToString(), "Sc_MateWasterRequestBillSub");
                // Cleared only after the header was found. A bill with no entry rows leaves the
                // list empty and still reports success.
                DetailColl.Clear();
                for (int iRow = 0; iRow < oDataSet1.Tables[0].Rows.Count; iRow++)
                {
                    ClsSc_MateWasterRequestBillSub omodel1 = new ClsSc_MateWasterRequestBillSub();
                    omodel1.HInterID = ClsPub.isLong(oDataSet1.Tables[0].Rows[iRow]["HInterID"]);
                    omodel1.HEntryID = ClsPub.isLong(oDataSet1.Tables[0].Rows[iRow]["HEntryID"]);
                    omodel1.HSourceInterID = ClsPub.isLong(oDataSet1.Tables[0].Rows[iRow]["HSourceInterID"]);
                    omodel1.HSourceEntryID = ClsPub.isLong(oDataSet1.Tables[0].Rows[iRow]["HSourceEntryID"]);
                    omodel1.HSourceBillType = oDataSet1.Tables[0].Rows[iRow]["HSourceBillType"].ToString().Trim();
                    omodel1.HSourceBillNo = oDataSet1.Tables[0].Rows[iRow]["HSourceBillNo"].ToString().Trim();
                    omodel1.HRelationQty = ClsPub.isDoule(oDataSet1.Tables[0].Rows[iRow]["HRelationQty"]);
                    omodel1.HRelationMoney = ClsPub.isDoule(oDataSet1.Tables[0].Rows[iRow]["HRelationMoney"]);
                    omodel1.HCloseMan = ClsPub.isStrNull(oDataSet1.Tables[0].Rows[iRow]["HCloseMan"]);
                    omodel1.HCloseType = ClsPub.isBool(oDataSet1.Tables[0].Rows[iRow]["HCloseType"]);
                    omodel1.HEntryCloseDate = ClsPub.isDate(oDataSet1.Tables[0].Rows[iRow]["HEntryCloseDate"]);

                    omodel1.HRemark = oDataSet1.Tables[0].Rows[iRow]["HRemark"].ToString().Trim();
                    omodel1.HMaterID = ClsPub.isLong(oDataSet1.Tables[0].Rows[iRow]["HMaterID"]);
                    omodel1.HMaterNumber = oDataSet1.Tables[0].Rows[iRow]["HMaterNumber"].ToString().Trim();
                    omodel1.HUnitID = ClsPub.isLong(oDataSet1.Tables[0].Rows[iRow]["HUnitID"]);
                    omodel1.HUnitNumber = oDataSet1.Tables[0].Rows[iRow]["HUnitNumber"].ToString().Trim();
                    omodel1.HBatchNo = ClsPub.isStrNull(oDataSet1.Tables[0].Rows[iRow]["HBatchNo"]);
                    omodel1.HQty = ClsPub.isDoule(oDataSet1.Tables[0].Rows[iRow]["HQty"]);
                    omodel1.HPrice = ClsPub.isDoule(oDataSet1.Tables[0].Rows[iRow]["HPrice"]);
                    omodel1.HMoney = ClsPub.isDoule(oDataSet1.Tables[0].Rows[iRow]["HMoney"]);
                    omodel1.HICMOInterID = ClsPub.isLong(oDataSet1.Tables[0].Rows[iRow]["HICMOInterID"]);
                    omodel1.HICMOBillNo = oDataSet1.Tables[0].Rows[iRow]["HICMOBillNo"].ToString().Trim();

                    DetailColl.Add(omodel1);
                }
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception err)
            {
                // Unlike the not-found case, failures propagate, so callers must catch. sReturn
                // still carries the message for those that do.
                sReturn = err.Message;
                throw (err);
            }

        }

        /// <summary>
        /// Updates the header and calls the stored procedure with the request key, the new bill ID
        /// and code, and the checker name. Returns true after commit. On any exception it rolls
        /// back oCn and rethrows.
        /// </summary>
        public bool CheckBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                string sUserName = (ClsPub.CurUserName ?? "").Replace("'", "''");
                string sDateTime = ClsPub.GetServerDate(-1);
                // The header update and the procedure call are committed together. The catch rolls
                // back oCn if anything before Commit throws.
                oCn.BeginTran();
                // MvarItemKey holds the header table name from the constructor, so only the header
                // row keyed by HInterID is stamped.
                oCn.RunProc(" Update " + MvarItemKey + " set HChecker='" + sUserName + "',HCheckDate='" + sDateTime + "' Where HInterID=" + lngBillKey.ToString());

                long lngMoveBillKey = 0;
                string strMoveBillCode = "";
                //处理转库单
                lngMoveBillKey = ClsPub.CreateBillID("1207", ref ClsPub.sExeReturnInfo);
                // The new ID and code are obtained before the procedure because it receives both.
                // Their status text goes to the shared ClsPub.sExeReturnInfo, not to sReturn.
                strMoveBillCode = ClsPub.CreateBillCode("1207", ref ClsPub.sExeReturnInfo, true);

                // Argument order: request key, new bill ID, new bill code as a quoted string, then
                // the checker name, whose quotes were already doubled.
                oCn.RunProc("exec h_p_Kf_MoveStockBill_Add " + lngBillKey.ToString() + "," + lngMoveBillKey.ToString() + ",'" + strMoveBillCode + "','" + sUserName + "'");
                oCn.Commit();
                sReturn = "";
                return true;
            }
            catch (Exception err)
            {
                sReturn = err.Message;
                oCn.RollBack();
                throw (err);
            }

        }
    }
}
