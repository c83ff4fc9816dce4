/*
 * Loads mould dot-check rule bills: one header row from Sc_MouldDotCheckRuleBillMain and its item
 * rows from Sc_MouldDotCheckRuleBillSub, both keyed by HInterID, using the oCn object of the
 * ClsXt_BaseBill base class. The constructor fixes the table keys, the report title and the
 * BillType that the base class works with. ShowBill fills the omodel header and rebuilds
 * DetailColl, reports through sReturn and rethrows any exception after recording its message.
 */
using System;
using DBUtility;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Pub_Class;
using Model;
using System.Windows.Forms;

namespace DAL
{
    public class ClsSc_MouldDotCheckRuleBill : ClsXt_BaseBill
    {
        /// <summary>
        /// Only BillType is assigned here. Unlike ClsSc_MouldOtherInBill, this constructor never
        /// sets HBillSubType, so it keeps whatever value the base class gives it.
        /// </summary>
        public ClsSc_MouldDotCheckRuleBill()
        {
            MvarItemKeySub = "Sc_MouldDotCheckRuleBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";

            MvarItemKey = "Sc_MouldDotCheckRuleBillMain";
            MvarReportTitle = "模具点检规程单";
            BillType = "3834";
        }

        /// <summary>
        /// Drops only this class's own DetailColl; the base class field of the same name is
        /// separate.
        /// </summary>
        ~ClsSc_MouldDotCheckRuleBill()
        {
            DetailColl = null;
        }
        /// <summary>
        /// Receives the header fields on each successful ShowBill; on a not-found result it keeps
        /// the previous bill's values.
        /// </summary>
        public ClsSc_MouldDotCheckRuleBillMain omodel = new ClsSc_MouldDotCheckRuleBillMain();

        /// <summary>
        /// The new modifier hides the base DetailColl with a list of this bill's item rows. Code
        /// that uses the base type sees the other field.
        /// </summary>
        public new List<ClsSc_MouldDotCheckRuleBillSub> DetailColl = new List<ClsSc_MouldDotCheckRuleBillSub>();

        //显示一张单据
        public override bool ShowBill(Int64 lngBillKey, ref string sReturn)
        {
            try
            {
                DataSet ds = oCn.RunProcReturn("Select * from Sc_MouldDotCheckRuleBillMain Where HInterID=" + lngBillKey.ToString(), "Sc_MouldDotCheckRuleBillMain");
                // Returning false here skips the detail query entirely, so DetailColl also keeps
                // the rows of any earlier bill.
                if (ds.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                omodel.HYear = ClsPub.isLong(ds.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(ds.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = ClsPub.isLong(ds.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(ds.Tables[0].Rows[0]["HDate"]);
                omodel.HBillNo = ds.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(ds.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckFlowID"]);

                omodel.HRemark = ds.Tables[0].Rows[0]["HRemark"].ToString().Trim();

                omodel.HBackDate = ds.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = ds.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = ds.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = ds.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HMaker = ds.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = ds.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = ds.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = ds.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCloseDate = ds.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = ds.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HCloseType = ClsPub.isBool(ds.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = ds.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = ds.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();

                // The rule header ties the bill to one mould through HMouldID. The begin and end
                // dates are parsed with isDate and HCheckCycle with isLong, while HCycleUnit stays
                // as trimmed text.
                omodel.HMouldID = ClsPub.isLong(ds.Tables[0].Rows[0]["HMouldID"]);
                omodel.HBeginDate = ClsPub.isDate(ds.Tables[0].Rows[0]["HBeginDate"]);
                omodel.HEndDate = ClsPub.isDate(ds.Tables[0].Rows[0]["HEndDate"]);
                omodel.HCycleUnit = ds.Tables[0].Rows[0]["HCycleUnit"].ToString().Trim();
                omodel.HCheckCycle = ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckCycle"]);
                // Unlike ClsSc_MouldOtherInBill, which reads these two fields through isStrNull,
                // this class reads them with ToString().Trim(), so a database null becomes an
                // empty string.
                omodel.HExplanation = ds.Tables[0].Rows[0]["HExplanation"].ToString().Trim();
                omodel.HInnerBillNo = ds.Tables[0].Rows[0]["HInnerBillNo"].ToString().Trim();
                
      

                // Item rows are selected by the same HInterID with no ORDER BY, so their list
                // order is whatever the database returns.
                DataSet dsSub = oCn.RunProcReturn("Select * from Sc_MouldDotCheckRuleBillSub Where HInterID=" + lngBillKey.ToString(), "Sc_MouldDotCheckRuleBillSub");
                // Cleared before filling, so loading a second bill on the same object replaces the
                // rows rather than appending to them.
                DetailColl.Clear();
                for (int i = 0; i < dsSub.Tables[0].Rows.Count; i++)
                {
                    ClsSc_MouldDotCheckRuleBillSub omodelDetail = new ClsSc_MouldDotCheckRuleBillSub();
                    omodelDetail.HInterID = ClsPub.isLong(dsSub.Tables[0].Rows[i]["HInterID"]);
                    omodelDetail.HEntryID = ClsPub.isLong(dsSub.Tables[0].Rows[i]["HEntryID"]);
                    omodelDetail.HSourceInterID = ClsPub.isLong(dsSub.Tables[0].Rows[i]["HSourceInterID"]);
                    omodelDetail.HSourceEntryID = ClsPub.isLong(dsSub.Tables[0].Rows[i]["HSourceEntryID"]);
                    omodelDetail.HSourceBillType = dsSub.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    omodelDetail.HSourceBillNo = dsSub.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    omodelDetail.HRelationQty = ClsPub.isDoule(dsSub.Tables[0].Rows[i]["HRelationQty"]);
                    omodelDetail.HRelationMoney = ClsPub.isDoule(dsSub.Tables[0].Rows[i]["HRelationMoney"]);
                    omodelDetail.HCloseMan = ClsPub.isStrNull(dsSub.Tables[0].Rows[i]["HCloseMan"]);
                    omodelDetail.HCloseType = ClsPub.isBool(dsSub.Tables[0].Rows[i]["HCloseType"]);
                    omodelDetail.HEntryCloseDate = ClsPub.isDate(dsSub.Tables[0].Rows[i]["HEntryCloseDate"]);
                    omodelDetail.HRemark = dsSub.Tables[0].Rows[i]["HRemark"].ToString().Trim();

                    // Each item keeps both HDotCheckItemID and the HDotCheckItem text exactly as
                    // stored; the two are not cross-checked here.
                    omodelDetail.HDotCheckItemID = ClsPub.isLong(dsSub.Tables[0].Rows[i]["HDotCheckItemID"]);
                    omodelDetail.HDotCheckItem = dsSub.Tables[0].Rows[i]["HDotCheckItem"].ToString().Trim();
                    omodelDetail.HDotCheckPart = dsSub.Tables[0].Rows[i]["HDotCheckPart"].ToString().Trim();
                    omodelDetail.HClaim = dsSub.Tables[0].Rows[i]["HClaim"].ToString().Trim();
                    omodelDetail.HManagerID = ClsPub.isLong(dsSub.Tables[0].Rows[i]["HManagerID"]);
                 

                    DetailColl.Add(omodelDetail);
                }

                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ex)
            {
                // The message is recorded before the exception is rethrown, so a caller that
                // catches it can still show sReturn.
                sReturn = ex.Message;
                throw ex;
            }
        }
    }
}
