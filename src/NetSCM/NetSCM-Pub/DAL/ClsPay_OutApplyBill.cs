/*
 * Reads a leave-application bill: one header row from Pay_OutApplyBillMain and its entry rows from
 * Pay_OutApplyBillSub, both keyed by HInterID. The header goes into omodel and the entries into
 * DetailColl. The constructor sets the table and web-view names and the bill type. ShowBill runs
 * two queries in order: the header must exist before the entry list is rebuilt. Status text is
 * returned through sReturn.
 */
using System;
using System.Collections.Generic;
using System.Data;
using SQLHelper;
using Pub_Class;

namespace DAL
{
    public class ClsPay_OutApplyBill : DBUtility.ClsXt_BaseBill
    {
        /// <summary>
        /// Reused across ShowBill calls. Its fields are overwritten in place rather than through a
        /// new instance.
        /// </summary>
        public Model.ClsPay_OutApplyBillMain omodel = new Model.ClsPay_OutApplyBillMain();
        /// <summary>
        /// Holds one model per entry row of the last bill shown. It is cleared only once the header
        /// has been found and the entry query has returned.
        /// </summary>
        public List<Model.ClsPay_OutApplyBillSub> DetailColl = new List<Model.ClsPay_OutApplyBillSub>();
        public ClsPay_OutApplyBill()
        {
            MvarItemKeyForWeb = "h_v_Pay_OutApplyBillMain_ForWeb";
            MvarItemKeySubForWeb = "h_v_Pay_OutApplyBillSub_ForWeb";
            MvarItemKeySub = "Pay_OutApplyBillSub";
            // Only one entry table is configured; the other sub keys are empty.
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Pay_OutApplyBillMain";
            MvarReportTitle = "请假申请单";
            // The bill type and the sub type share the same value, 2221.
            BillType = "2221";
            HBillSubType = BillType;
        }

        ~ClsPay_OutApplyBill()
        {
            // Drops the reference to the entry list when the object is finalized.
            DetailColl = null;
        }

        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                DataSet Ds = new DataSet();
                // lngBillKey is a long, so it is concatenated without quoting. The header table is
                // queried first.
                Ds = oCn.RunProcReturn("Select * from Pay_OutApplyBillMain Where HInterID=" + lngBillKey.ToString(), "Pay_OutApplyBillMain");
                // A missing header sets a message and returns false. In that case neither omodel
                // nor DetailColl changes.
                if (Ds.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }

                omodel.HYear = ClsPub.isLong(Ds.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(Ds.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(Ds.Tables[0].Rows[0]["HDate"]);
                // ToString().Trim() turns DBNull into an empty string. Date-like columns such as
                // HBackDate and HCheckDate are kept as trimmed strings, while HDate goes through
                // isDate.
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
                omodel.HDeptID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HDeptID"]);
                omodel.HGroupID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HGroupID"]);
                omodel.HMangerID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HMangerID"]);
                omodel.HLeaveID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HLeaveID"]);
                omodel.HExplanation = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HExplanation"]);
                omodel.HInnerBillNo = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HInnerBillNo"]);
                
                Ds = null;
                // The Ds variable is reused for the entry rows that share the same HInterID. If
                // this query throws, omodel already holds the new header while DetailColl still
                // holds the previous bill's entries.
                Ds = oCn.RunProcReturn("Select * from Pay_OutApplyBillSub Where HInterID=" + lngBillKey.ToString(), "Pay_OutApplyBillSub");
                // Clearing here keeps entries from an earlier bill from mixing with this one.
                DetailColl.Clear();
                // A bill with no entry rows ends with an empty DetailColl and still reports
                // success.
                for (int i = 0; i < Ds.Tables[0].Rows.Count; i++)
                {
                    Model.ClsPay_OutApplyBillSub  oModel = new Model.ClsPay_OutApplyBillSub();
                    oModel.HInterID = ClsPub.isLong(Ds.Tables[0].Rows[i]["HInterID"]);
                    oModel.HEntryID = ClsPub.isLong(Ds.Tables[0].Rows[i]["HEntryID"]);
                    oModel.HSourceInterID = ClsPub.isLong(Ds.Tables[0].Rows[i]["HSourceInterID"]);
                    oModel.HSourceEntryID = ClsPub.isLong(Ds.Tables[0].Rows[i]["HSourceEntryID"]);
                    oModel.HSourceBillType = Ds.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    oModel.HSourceBillNo = Ds.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    oModel.HRelationQty = ClsPub.isDoule(Ds.Tables[0].Rows[i]["HRelationQty"]);
                    oModel.HRelationMoney = ClsPub.isDoule(Ds.Tables[0].Rows[i]["HRelationMoney"]);
                    oModel.HCloseMan = ClsPub.isStrNull(Ds.Tables[0].Rows[i]["HCloseMan"]);
                    oModel.HCloseType = ClsPub.isBool(Ds.Tables[0].Rows[i]["HCloseType"]);
                    oModel.HEntryCloseDate = ClsPub.isDate(Ds.Tables[0].Rows[i]["HEntryCloseDate"]);
                    oModel.HRemark = Ds.Tables[0].Rows[i]["HRemark"].ToString().Trim();

                    // The start and end times stay as strings. Rest time, time and related time
                    // are converted with isSingle.
                    oModel.HEmpID = ClsPub.isLong(Ds.Tables[0].Rows[i]["HEmpID"]);
                    oModel.HBTimes = ClsPub.isStrNull(Ds.Tables[0].Rows[i]["HBTimes"]);
                    oModel.HETimes = ClsPub.isStrNull(Ds.Tables[0].Rows[i]["HETimes"]);
                    oModel.HRestFlag = ClsPub.isBool(Ds.Tables[0].Rows[i]["HRestFlag"]);
                    oModel.HRestTimes = ClsPub.isSingle(Ds.Tables[0].Rows[i]["HRestTimes"]);
                    oModel.HTimes = ClsPub.isSingle(Ds.Tables[0].Rows[i]["HTimes"]);
                    oModel.HRelTimes = ClsPub.isSingle(Ds.Tables[0].Rows[i]["HRelTimes"]);
                    DetailColl.Add(oModel);
                }
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ex)
            {
                // The exception text is put in sReturn before the rethrow, so the caller's
                // variable holds it even though the call ends in an exception.
                sReturn = ex.Message;
                throw ex;
            }
        }
    }
 }
