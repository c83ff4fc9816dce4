/*
 * Loads one bill into omodel and DetailColl: a header row from Pay_DuSubsidyItemBillMain and its
 * lines from Pay_DuSubsidyItemBillSub, both keyed by HInterID. The constructor sets the table
 * names, report title and bill type codes used by the base bill class; only one detail table is
 * named, and the other sub keys are left empty. ShowBill reports its outcome both through its
 * return value and through sReturn. On an exception it stores the message in sReturn and then
 * rethrows.
 */
using System;
using System.Data;
using System.Windows.Forms;
using SQLHelper;
using Pub_Class;
using Pub_Control;

using DBUtility;
using Model;
namespace DAL
{
    public class ClsPay_DuSubsidyItemBill : ClsXt_BaseBill 
    {
        public ClsPay_DuSubsidyItemBillMain omodel = new ClsPay_DuSubsidyItemBillMain();

        /// <summary>
        /// Holds the loaded bill's detail lines in the order the query returns them; ShowBill
        /// clears and refills this list on each call.
        /// </summary>
        public System.Collections.Generic.List<ClsPay_DuSubsidyItemBillSub> DetailColl = new System.Collections.Generic.List<ClsPay_DuSubsidyItemBillSub>();

        public ClsPay_DuSubsidyItemBill()
        {
            MvarItemKeySub = "Pay_DuSubsidyItemBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Pay_DuSubsidyItemBillMain";
            MvarReportTitle = "扣补项目费用单";
            BillType = "2233";
            HBillSubType = "2233";
        }
        /// <summary>
        /// The finalizer only drops the reference to the detail list.
        /// </summary>
        ~ClsPay_DuSubsidyItemBill()
        {
            DetailColl = null;
        }

        public  override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                // Queries the table by name directly rather than through MvarItemKey, with
                // HInterID inserted as an unquoted number.
                DataSet DS_Main = oCn.RunProcReturn("Select * from Pay_DuSubsidyItemBillMain Where HInterID=" + lngBillKey.ToString(), "Pay_DuSubsidyItemBillMain");
           
                // A missing header returns false with a message and leaves omodel and DetailColl
                // as they were after any earlier load.
                if (DS_Main.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                // Fields are overwritten on the existing omodel rather than on a new instance, so
                // any field not read here keeps its value from an earlier bill.
                omodel.HYear = ClsPub.isLong(DS_Main.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(DS_Main.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(DS_Main.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(DS_Main.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = ClsPub.isLong(DS_Main.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(DS_Main.Tables[0].Rows[0]["HDate"]);
                // Calling ToString on a DBNull gives an empty string, so a null text column
                // becomes an empty value after Trim.
                omodel.HBillNo = DS_Main.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(DS_Main.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = ClsPub.isLong(DS_Main.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(DS_Main.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(DS_Main.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = DS_Main.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                // The back, check, make, update, close and delete dates are kept as trimmed
                // strings and are not converted the way HDate is.
                omodel.HBackDate = DS_Main.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = DS_Main.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = DS_Main.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = DS_Main.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HMaker = DS_Main.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = DS_Main.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = DS_Main.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = DS_Main.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCloseDate = DS_Main.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = DS_Main.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HCloseType = ClsPub.isBool(DS_Main.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = DS_Main.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = DS_Main.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();

                    // A header table lacking any of these columns makes the row indexer throw, and
                    // the catch below handles that exception.
                    omodel.HGroupID = ClsPub.isLong(DS_Main.Tables[0].Rows[0]["HGroupID"]);
                    omodel.HDeptID = ClsPub.isLong(DS_Main.Tables[0].Rows[0]["HDeptID"]);
                    omodel.HExplanation = ClsPub.isStrNull(DS_Main.Tables[0].Rows[0]["HExplanation"]);
                    omodel.HInnerBillNo = ClsPub.isStrNull(DS_Main.Tables[0].Rows[0]["HInnerBillNo"]);
                    omodel.HAutoSaveFlag = ClsPub.isBool(DS_Main.Tables[0].Rows[0]["HAutoSaveFlag"]);                
 
                // Lines are fetched even when the bill has none; an empty result leaves DetailColl
                // empty and ShowBill still returns true.
                DataSet DS = oCn.RunProcReturn("Select * from Pay_DuSubsidyItemBillSub Where HInterID=" + lngBillKey.ToString(), "Pay_DuSubsidyItemBillSub");
                // The list is cleared before filling so that a second ShowBill call replaces the
                // previous bill's lines instead of appending to them.
                DetailColl.Clear();
                for (int i = 0; i < DS.Tables[0].Rows.Count; i++)
                {
                    ClsPay_DuSubsidyItemBillSub oDetailModel = new ClsPay_DuSubsidyItemBillSub();
                    // Each row becomes a new detail model, and the source IDs, type and number are
                    // copied as stored.
                    oDetailModel.HInterID = ClsPub.isLong(DS.Tables[0].Rows[i]["HInterID"]);
                    oDetailModel.HEntryID = ClsPub.isLong(DS.Tables[0].Rows[i]["HEntryID"]);
                    oDetailModel.HSourceInterID = ClsPub.isLong(DS.Tables[0].Rows[i]["HSourceInterID"]);
                    oDetailModel.HSourceEntryID = ClsPub.isLong(DS.Tables[0].Rows[i]["HSourceEntryID"]);
                    oDetailModel.HSourceBillType = DS.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    oDetailModel.HSourceBillNo = DS.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    // Quantities, prices and money are read through ClsPub.isDoule; HMoney is
                    // taken as stored and not recomputed from HQty and HPrice.
                    oDetailModel.HRelationQty = ClsPub.isDoule(DS.Tables[0].Rows[i]["HRelationQty"]);
                    oDetailModel.HRelationMoney = ClsPub.isDoule(DS.Tables[0].Rows[i]["HRelationMoney"]);
                    oDetailModel.HCloseMan = ClsPub.isStrNull(DS.Tables[0].Rows[i]["HCloseMan"]);
                    oDetailModel.HCloseType = ClsPub.isBool(DS.Tables[0].Rows[i]["HCloseType"]);
                    oDetailModel.HEntryCloseDate = ClsPub.isDate(DS.Tables[0].Rows[i]["HEntryCloseDate"]);
                    oDetailModel.HRemark = DS.Tables[0].Rows[i]["HRemark"].ToString().Trim();

                    oDetailModel.HEmpID = ClsPub.isLong(DS.Tables[0].Rows[i]["HEmpID"]);
                    oDetailModel.HDuSubsidyItemID = ClsPub.isLong(DS.Tables[0].Rows[i]["HDuSubsidyItemID"]);
                    oDetailModel.HQty = ClsPub.isDoule(DS.Tables[0].Rows[i]["HQty"]);
                    oDetailModel.HPrice = ClsPub.isDoule(DS.Tables[0].Rows[i]["HPrice"]);
                    oDetailModel.HMoney = ClsPub.isDoule(DS.Tables[0].Rows[i]["HMoney"]);

                    DetailColl.Add(oDetailModel);

                }
                // The success message is set only after every line has been loaded.
                sReturn = "显示单据成功！";
                return true;
            }
            catch (System.Exception ex)
            {
                // The caller receives the message in sReturn as well as the exception itself.
                sReturn = ex.Message;
                throw ex;
            }
        }
    }
}
