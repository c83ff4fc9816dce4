/*
 * Loads one subsidy adjustment bill (type 2234) from Pay_SubsidyChangeBillMain and
 * Pay_SubsidyChangeBillSub into the omodel header and the DetailColl list. ShowBill reads the
 * header row by HInterID and stops with a not-found message if there is none. Otherwise it
 * replaces DetailColl with the entries that share that HInterID. The same omodel instance and list
 * are reused on every call, so each call overwrites the bill loaded before. Database errors are
 * put into sReturn and then rethrown.
 */
using System;
using System.Collections.Generic;
using DBUtility;
using System.Data;
using Model;

namespace DAL
{
    /// <summary>
    /// 补助调整单
    /// </summary>
    public class ClsPay_SubsidyChangeBill : ClsXt_BaseBill
    {
        /// <summary>
        /// Header of the bill most recently loaded by ShowBill; its fields are overwritten in place
        /// rather than replaced with a new object.
        /// </summary>
        public ClsPay_SubsidyChangeBillMain omodel = new ClsPay_SubsidyChangeBillMain();
        public List<ClsPay_SubsidyChangeBillSub> DetailColl = new List<ClsPay_SubsidyChangeBillSub>();
        public ClsPay_SubsidyChangeBill()
        {
            // Table names and bill type codes for the base class; the three extra entry-table keys
            // stay empty because this bill reads a single entry table.
            MvarItemKeySub = "Pay_SubsidyChangeBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Pay_SubsidyChangeBillMain";
            MvarReportTitle = "补助调整单";
            BillType = "2234";
            HBillSubType = "2234";
        }
        /// <summary>
        /// The finalizer only drops the list reference.
        /// </summary>
        ~ClsPay_SubsidyChangeBill()
        {
            DetailColl = null;
        }
        /// <summary>
        /// 显示单据
        /// </summary>
        /// <param name="lngBillKey"></param>
        /// <param name="sReturn"></param>
        /// <returns></returns>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                DataSet ods = oCn.RunProcReturn("Select * from Pay_SubsidyChangeBillMain Where HInterID=" + lngBillKey.ToString(), "Pay_SubsidyChangeBillMain");
                // A missing header returns false before omodel or DetailColl is touched, so both
                // still hold whatever bill was loaded earlier.
                if (ods.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                omodel.HYear = Pub_Class.ClsPub.isLong(ods.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = Pub_Class.ClsPub.isLong(ods.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType =Pub_Class.ClsPub.isStrNull( ods.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = Pub_Class.ClsPub.isStrNull(ods.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = Pub_Class.ClsPub.isLong(ods.Tables[0].Rows[0]["HInterID"]);
                // HDate goes through isDate, but the audit dates below (back, check, make, update,
                // close and delete) are kept as trimmed strings. A DBNull column turns into an
                // empty string through ToString.
                omodel.HDate =Pub_Class.ClsPub.isDate( ods.Tables[0].Rows[0]["HDate"]);
                omodel.HBillNo = ods.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = Pub_Class.ClsPub.isInt(ods.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = Pub_Class.ClsPub.isLong(ods.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = Pub_Class.ClsPub.isLong(ods.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = Pub_Class.ClsPub.isLong(ods.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = ods.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HBackDate = ods.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = ods.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = ods.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = ods.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HMaker = ods.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = ods.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = ods.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = ods.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCloseDate = ods.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = ods.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                // HCloseType and, further down, HWriteFlag are read as bools through isBool; the
                // three amount columns go through isDoule.
                omodel.HCloseType = Pub_Class.ClsPub.isBool(ods.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = ods.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = ods.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                omodel.HChangeReason = Pub_Class.ClsPub.isStrNull(ods.Tables[0].Rows[0]["HChangeReason"]);
                omodel.HAddFlag = Pub_Class.ClsPub.isStrNull(ods.Tables[0].Rows[0]["HAddFlag"]);
                omodel.HMoney = Pub_Class.ClsPub.isDoule(ods.Tables[0].Rows[0]["HMoney"]);
                omodel.HDiscount = Pub_Class.ClsPub.isDoule(ods.Tables[0].Rows[0]["HDiscount"]);
                omodel.HCash = Pub_Class.ClsPub.isDoule(ods.Tables[0].Rows[0]["HCash"]);
                omodel.HWriteFlag = Pub_Class.ClsPub.isBool(ods.Tables[0].Rows[0]["HWriteFlag"]);
                // Entries are selected by the same HInterID, so a header with no entries gives an
                // empty DetailColl and still a true result.
                DataSet oDs = oCn.RunProcReturn("Select * from Pay_SubsidyChangeBillSub Where HInterID=" + lngBillKey.ToString(), "Pay_SubsidyChangeBillSub");
                // Clearing before the loop keeps entries from a bill shown earlier out of this
                // one.
                DetailColl.Clear();
                for (int i = 0; i < oDs.Tables[0].Rows.Count; i++)
                {
                    ClsPay_SubsidyChangeBillSub oDetail = new ClsPay_SubsidyChangeBillSub();
                    oDetail.HInterID = Pub_Class.ClsPub.isLong(oDs.Tables[0].Rows[i]["HInterID"]);
                    oDetail.HEntryID = Pub_Class.ClsPub.isLong(oDs.Tables[0].Rows[i]["HEntryID"]);
                    oDetail.HSourceInterID = Pub_Class.ClsPub.isLong(oDs.Tables[0].Rows[i]["HSourceInterID"]);
                    oDetail.HSourceEntryID = Pub_Class.ClsPub.isLong(oDs.Tables[0].Rows[i]["HSourceEntryID"]);
                    oDetail.HSourceBillType = oDs.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    oDetail.HSourceBillNo = oDs.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    oDetail.HRelationQty = Pub_Class.ClsPub.isDoule(oDs.Tables[0].Rows[i]["HRelationQty"]);
                    oDetail.HRelationMoney = Pub_Class.ClsPub.isDoule(oDs.Tables[0].Rows[i]["HRelationMoney"]);
                    oDetail.HCloseMan = Pub_Class.ClsPub.isStrNull(oDs.Tables[0].Rows[i]["HCloseMan"]);
                    oDetail.HCloseType = Pub_Class.ClsPub.isBool(oDs.Tables[0].Rows[i]["HCloseType"]);
                    oDetail.HEntryCloseDate = Pub_Class.ClsPub.isDate(oDs.Tables[0].Rows[i]["HEntryCloseDate"]);
                    oDetail.HRemark = oDs.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    DetailColl.Add(oDetail);
                }
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception e)
            {
                sReturn = e.Message;
                // Unlike the not-found case, an error is rethrown after sReturn is set, so callers
                // get an exception rather than false.
                throw (e);
            }
        }
    }
}
