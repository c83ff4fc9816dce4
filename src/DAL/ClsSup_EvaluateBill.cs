/*
 * Loads one supplier evaluation bill from the database into memory: a header row from
 * Sup_EvaluateBillMain goes into omodel and its matching Sup_EvaluateBillSub rows go into
 * DetailColl. The constructor first fills the inherited key fields with the view and table names,
 * report title and bill type 1504. ShowBill then looks up both tables by the same HInterID, so
 * callers construct the object, call ShowBill, and read omodel and DetailColl only after it
 * returns true.
 */
using System;
using System.Collections.Generic;
using DBUtility;
using Model;

namespace DAL
{
    public class ClsSup_EvaluateBill : ClsXt_BaseBill
    {
        /// <summary>
        /// Filled field by field by ShowBill from the first matching header row; when no row
        /// matches it keeps whatever an earlier call left in it.
        /// </summary>
        public ClsSup_EvaluateBillMain omodel = new ClsSup_EvaluateBillMain();

        /// <summary>
        /// Cleared and rebuilt by each ShowBill call that finds a header, with one entry per detail
        /// row in the order the query returns them; the query has no ORDER BY.
        /// </summary>
        public List<ClsSup_EvaluateBillSub> DetailColl = new List<ClsSup_EvaluateBillSub>();

        public List<ClsSup_EvaluateBillSub> DetailColl_Source = new List<ClsSup_EvaluateBillSub>();

        public ClsSup_EvaluateBill()
        {
            // Only one detail table is named; the second to fourth sub keys are set to empty
            // strings.
            this.MvarItemKeyForWeb = "h_v_Sup_EvaluateBillMain_ForWeb";
            this.MvarItemKeySubForWeb = "h_v_Sup_EvaluateBillSub_ForWeb";
            this.MvarItemKeySub = "Sup_EvaluateBillSub";
            this.MvarItemKeySub2 = "";
            this.MvarItemKeySub3 = "";
            this.MvarItemKeySub4 = "";
            this.MvarItemKey = "Sup_EvaluateBillMain";

            this.MvarReportTitle = "供应商评估表";

            // Both bill type and sub-type are 1504 here, but ShowBill copies HBillType and
            // HBillSubType from the row without comparing them with these values.
            base.BillType = "1504";
            this.HBillSubType = "1504";
        }

        ~ClsSup_EvaluateBill()
        {
            DetailColl = null;
        }

        #region 显示单据
        /// <summary>
        /// Returns true after filling omodel and DetailColl, or false with a message when no header
        /// row has that HInterID. On a database or conversion error it stores the message in
        /// sReturn and rethrows, so callers need both a return-value check and a catch.
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            // The key is appended as text, so lngBillKey 1025 gives "Select * from
            // Sup_EvaluateBillMain Where HInterID=1025". The detail query below is built the same
            // way.
            try
            {
                //单据
                System.Data.DataSet objDs = oCn.RunProcReturn("Select * from Sup_EvaluateBillMain Where HInterID=" + lngBillKey.ToString(), "Sup_EvaluateBillMain");

                // Returning here skips the detail load as well, so after a miss DetailColl still
                // holds the previous bill's entries.
                if (objDs.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }

                // Only row 0 is read, and any further header rows with the same HInterID are
                // ignored. Text columns use ToString().Trim(), which turns a database null into an
                // empty string. Numeric, date and flag columns go through the ClsPub helpers.
                omodel.HYear = Pub_Class.ClsPub.isLong(objDs.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = Pub_Class.ClsPub.isLong(objDs.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = Pub_Class.ClsPub.isStrNull(objDs.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = Pub_Class.ClsPub.isStrNull(objDs.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = Pub_Class.ClsPub.isLong(objDs.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = Pub_Class.ClsPub.isDate(objDs.Tables[0].Rows[0]["HDate"]);
                omodel.HBillNo = objDs.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = Pub_Class.ClsPub.isInt(objDs.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = Pub_Class.ClsPub.isLong(objDs.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = Pub_Class.ClsPub.isLong(objDs.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = Pub_Class.ClsPub.isLong(objDs.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = objDs.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                // The back, check, make, update, close and delete dates stay as trimmed text,
                // unlike HDate, which is converted with isDate.
                omodel.HBackDate = objDs.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = objDs.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = objDs.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = objDs.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HMaker = objDs.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = objDs.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = objDs.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = objDs.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCloseDate = objDs.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = objDs.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HCloseType = Pub_Class.ClsPub.isBool(objDs.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = objDs.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = objDs.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();

                omodel.HSupID = Pub_Class.ClsPub.isLong(objDs.Tables[0].Rows[0]["HSupID"]);
                omodel.HSchemeID = Pub_Class.ClsPub.isLong(objDs.Tables[0].Rows[0]["HSchemeID"]);
                omodel.HSchemeType = objDs.Tables[0].Rows[0]["HSchemeType"].ToString().Trim();
                omodel.HSchemeMark = Pub_Class.ClsPub.isLong(objDs.Tables[0].Rows[0]["HSchemeMark"]);
                omodel.HCheckMark = Pub_Class.ClsPub.isLong(objDs.Tables[0].Rows[0]["HCheckMark"]);
                // HEvaluateMark is read as single while the scheme and check marks are long. Each
                // helper's result must match the model property's type, or the assignment will not
                // compile.
                omodel.HEvaluateMark = Pub_Class.ClsPub.isSingle(objDs.Tables[0].Rows[0]["HEvaluateMark"]);
                omodel.HEvaluateResult = objDs.Tables[0].Rows[0]["HEvaluateResult"].ToString().Trim();
                omodel.HAdvice = objDs.Tables[0].Rows[0]["HAdvice"].ToString().Trim();
                omodel.HEmpID = Pub_Class.ClsPub.isLong(objDs.Tables[0].Rows[0]["HEmpID"]);
                omodel.HDeptID = Pub_Class.ClsPub.isLong(objDs.Tables[0].Rows[0]["HDeptID"]);
                omodel.HExplanation = objDs.Tables[0].Rows[0]["HExplanation"].ToString().Trim();

                //分录
                System.Data.DataSet objDs2 = oCn.RunProcReturn("Select * from Sup_EvaluateBillSub Where HInterID=" + lngBillKey.ToString(), "Sup_EvaluateBillSub");

                // Clearing first keeps entries from a previous call from piling up. A bill with no
                // detail rows ends with an empty list and still returns true.
                DetailColl.Clear();
                for (int t = 0; t < objDs2.Tables[0].Rows.Count; t++)
                {
                    ClsSup_EvaluateBillSub obj = new ClsSup_EvaluateBillSub();
                    obj.HInterID = Pub_Class.ClsPub.isLong(objDs2.Tables[0].Rows[t]["HInterID"]);
                    obj.HEntryID = Pub_Class.ClsPub.isLong(objDs2.Tables[0].Rows[t]["HEntryID"]);
                    obj.HSourceInterID = Pub_Class.ClsPub.isLong(objDs2.Tables[0].Rows[t]["HSourceInterID"]);
                    obj.HSourceEntryID = Pub_Class.ClsPub.isLong(objDs2.Tables[0].Rows[t]["HSourceEntryID"]);
                    obj.HSourceBillType = objDs2.Tables[0].Rows[t]["HSourceBillType"].ToString().Trim();
                    obj.HSourceBillNo = objDs2.Tables[0].Rows[t]["HSourceBillNo"].ToString().Trim();
                    obj.HRelationQty = Pub_Class.ClsPub.isDoule(objDs2.Tables[0].Rows[t]["HRelationQty"]);
                    obj.HRelationMoney = Pub_Class.ClsPub.isDoule(objDs2.Tables[0].Rows[t]["HRelationMoney"]);
                    obj.HCloseMan = Pub_Class.ClsPub.isStrNull(objDs2.Tables[0].Rows[t]["HCloseMan"]);
                    obj.HCloseType = Pub_Class.ClsPub.isBool(objDs2.Tables[0].Rows[t]["HCloseType"]);
                    obj.HEntryCloseDate = Pub_Class.ClsPub.isDate(objDs2.Tables[0].Rows[t]["HEntryCloseDate"]);
                    obj.HRemark = objDs2.Tables[0].Rows[t]["HRemark"].ToString().Trim();
                    obj.HSupTargetID = Pub_Class.ClsPub.isLong(objDs2.Tables[0].Rows[t]["HSupTargetID"]);
                    obj.HEvaluateTarget = objDs2.Tables[0].Rows[t]["HEvaluateTarget"].ToString().Trim();
                    // Rate, mark, evaluate rate and real mark are all single-precision, matching
                    // how the header's HEvaluateMark is read.
                    obj.HRate = Pub_Class.ClsPub.isSingle(objDs2.Tables[0].Rows[t]["HRate"]);
                    obj.HMark = Pub_Class.ClsPub.isSingle(objDs2.Tables[0].Rows[t]["HMark"]);
                    obj.HEvaluateRate = Pub_Class.ClsPub.isSingle(objDs2.Tables[0].Rows[t]["HEvaluateRate"]);
                    obj.HRelMark = Pub_Class.ClsPub.isSingle(objDs2.Tables[0].Rows[t]["HRelMark"]);
                    DetailColl.Add(obj);
                }

                sReturn = "显示单据成功！";
                return true;

            }
            catch (Exception ex)
            {
                // The message goes through the ref parameter before the rethrow, so the caller's
                // variable holds it even though the method does not return normally.
                sReturn = ex.Message;
                throw ex;
            }
        }
        #endregion
    }
}
