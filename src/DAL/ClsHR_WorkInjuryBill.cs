/*
 * Loads a stored bill, both its header row and its detail rows, into omodel and DetailColl. The
 * constructor sets the inherited table and view keys, the report title, and bill type and sub-type
 * 2321. ShowBill reads HR_WorkInjuryBillMain and HR_WorkInjuryBillSub by the same HInterID and
 * converts each column with ClsPub helpers. This class declares no add or modify method of its
 * own, and ShowBill only reads.
 */
using System;
using System.Collections.Generic;
using Model;
using DBUtility;
using Pub_Class;
using System.Data;

namespace DAL
{
    public class ClsHR_WorkInjuryBill : ClsXt_BaseBill
    {

        /// <summary>
        /// Header of the last bill loaded by ShowBill; a call that finds no header row leaves it as
        /// it was.
        /// </summary>
        public ClsHR_WorkInjuryBillMain omodel = new ClsHR_WorkInjuryBillMain();
        /// <summary>
        /// Detail rows of the last bill shown, one element per HR_WorkInjuryBillSub row; the
        /// finalizer sets it to null.
        /// </summary>
        public List<ClsHR_WorkInjuryBillSub> DetailColl = new List<ClsHR_WorkInjuryBillSub>();
        public ClsHR_WorkInjuryBill()
        {
            // View keys kept alongside the table keys below; ShowBill queries the tables by name,
            // not these views.
            MvarItemKeyForWeb = "h_v_HR_WorkInjuryBillMain_ForWeb";
			MvarItemKeySubForWeb = "h_v_HR_WorkInjuryBillSub_ForWeb";	
			MvarItemKeySub = "HR_WorkInjuryBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            this.MvarItemKey = "HR_WorkInjuryBillMain";
            this.MvarReportTitle = "工作记录";
            // Type and sub-type are both 2321; ShowBill fills omodel.HBillType and HBillSubType
            // from the stored row rather than from these fields.
            this.BillType = "2321";
            this.HBillSubType = "2321";
        }
        ~ClsHR_WorkInjuryBill()
        {
            this.DetailColl =null;
        }
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                DataSet oDataSet = oCn.RunProcReturn("Select * from HR_WorkInjuryBillMain Where HInterID=" + lngBillKey.ToString(), "HR_WorkInjuryBillMain");
                // With no header row, the method returns false with a message before any detail
                // query runs.
                if (oDataSet.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                // Only the first header row is read. Keys use isLong, HBillStatus uses isInt,
                // HCloseType uses isBool and HDate uses isDate, while several text columns use
                // ToString().Trim(), which turns a database NULL into an empty string.
                this.omodel.HYear = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HYear"]);
                this.omodel.HPeriod = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HPeriod"]);
                this.omodel.HBillType = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HBillType"]);
                this.omodel.HBillSubType = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HBillSubType"]);
                this.omodel.HInterID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HInterID"]);
                this.omodel.HDate = ClsPub.isDate(oDataSet.Tables[0].Rows[0]["HDate"]);
                this.omodel.HBillNo = oDataSet.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                this.omodel.HBillStatus = ClsPub.isInt(oDataSet.Tables[0].Rows[0]["HBillStatus"]);
                this.omodel.HCheckItemNowID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HCheckItemNowID"]);
                this.omodel.HCheckItemNextID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HCheckItemNextID"]);
                this.omodel.HCheckFlowID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HCheckFlowID"]);
                this.omodel.HRemark = oDataSet.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                this.omodel.HBackDate = oDataSet.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                this.omodel.HBacker = oDataSet.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                this.omodel.HCheckDate = oDataSet.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                this.omodel.HChecker = oDataSet.Tables[0].Rows[0]["HChecker"].ToString().Trim();

                this.omodel.HMaker = oDataSet.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                this.omodel.HMakeDate = oDataSet.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                this.omodel.HUpDateDate = oDataSet.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                this.omodel.HUpDater = oDataSet.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                this.omodel.HCloseDate = oDataSet.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                this.omodel.HCloseMan = oDataSet.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                this.omodel.HCloseType = ClsPub.isBool(oDataSet.Tables[0].Rows[0]["HCloseType"]);
                this.omodel.HDeleteDate = oDataSet.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                this.omodel.HDeleteMan = oDataSet.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                omodel.HEmpID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HEmpID"]);
                // Details are matched on the header key and arrive in whatever order the database
                // returns, since the query has no ORDER BY; zero rows leaves DetailColl empty and
                // the method still succeeds.
                DataSet oDataSet2 = oCn.RunProcReturn("Select * from HR_WorkInjuryBillSub Where HInterID=" + lngBillKey.ToString(), "HR_WorkInjuryBillSub");
                // Cleared before filling so a repeat call replaces the old rows instead of
                // appending: showing a 3-row bill after a 2-row bill leaves 3 elements, not 5.
                this.DetailColl.Clear();
                for (int i = 0; i < oDataSet2.Tables[0].Rows.Count; i++)
                {
                    // A fresh object per row, so each list element holds its own values.
                    ClsHR_WorkInjuryBillSub oModel = new ClsHR_WorkInjuryBillSub();
                    oModel.HInterID = ClsPub.isLong(oDataSet2.Tables[0].Rows[i]["HInterID"]);
                    oModel.HEntryID = ClsPub.isLong(oDataSet2.Tables[0].Rows[i]["HEntryID"]);
                    oModel.HSourceInterID = ClsPub.isLong(oDataSet2.Tables[0].Rows[i]["HSourceInterID"]);
                    oModel.HSourceEntryID = ClsPub.isLong(oDataSet2.Tables[0].Rows[i]["HSourceEntryID"]);
                    oModel.HSourceBillType = oDataSet2.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    oModel.HSourceBillNo = oDataSet2.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    oModel.HRelationQty = ClsPub.isDoule(oDataSet2.Tables[0].Rows[i]["HRelationQty"]);
                    oModel.HRelationMoney = ClsPub.isDoule(oDataSet2.Tables[0].Rows[i]["HRelationMoney"]);
                    oModel.HCloseMan = ClsPub.isStrNull(oDataSet2.Tables[0].Rows[i]["HCloseMan"]);
                    oModel.HCloseType = ClsPub.isBool(oDataSet2.Tables[0].Rows[i]["HCloseType"]);
                    oModel.HEntryCloseDate = ClsPub.isDate(oDataSet2.Tables[0].Rows[i]["HEntryCloseDate"]);
                    oModel.HRemark = oDataSet2.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    oModel.HCompName = ClsPub.isStrNull(oDataSet2.Tables[0].Rows[i]["HCompName"]);
                    oModel.HBookNo = ClsPub.isStrNull(oDataSet2.Tables[0].Rows[i]["HBookNo"]);
                    // HInjuryDate is kept as text, unlike HEntryCloseDate, which is converted with
                    // isDate.
                    oModel.HInjuryDate = ClsPub.isStrNull(oDataSet2.Tables[0].Rows[i]["HInjuryDate"]);
                    oModel.HInjuryPart = ClsPub.isStrNull(oDataSet2.Tables[0].Rows[i]["HInjuryPart"]);
                    oModel.HInjuryType = ClsPub.isStrNull(oDataSet2.Tables[0].Rows[i]["HInjuryType"]);
                    oModel.HInjuryLev = ClsPub.isStrNull(oDataSet2.Tables[0].Rows[i]["HInjuryLev"]);
                    oModel.HInjuryReason = ClsPub.isStrNull(oDataSet2.Tables[0].Rows[i]["HInjuryReason"]);
                    oModel.HDiagnose = ClsPub.isStrNull(oDataSet2.Tables[0].Rows[i]["HDiagnose"]);
                    oModel.HConclusion = ClsPub.isStrNull(oDataSet2.Tables[0].Rows[i]["HConclusion"]);
                    oModel.HSafeLearn = ClsPub.isStrNull(oDataSet2.Tables[0].Rows[i]["HSafeLearn"]);
                    this.DetailColl.Add(oModel);
                }
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception e)
            {
                // No transaction is open in this method, so the error path only records the
                // message and rethrows.
                sReturn = e.Message;

                throw e;
            }
        }
    }
}
