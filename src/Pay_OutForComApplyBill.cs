/*
 * Reads one bill of type 2220 from Pay_OutForComApplyBillMain, and its entry rows from
 * Pay_OutForComApplyBillSub, into the public omodel and DetailColl fields. The constructor stores
 * the main and entry table names, the web view names, the report title and the bill type codes in
 * inherited fields, and leaves the extra sub-table keys empty. ShowBill fetches the header by
 * HInterID and returns false with a message if none exists. Otherwise it fills omodel from the
 * first row, then clears DetailColl and refills it from every entry row with the same HInterID. On
 * an exception, the message goes into sReturn and the exception is rethrown.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Windows .Forms ;
using Pub_Class;
using Pub_Control;
using Model;
using SQLHelper;

namespace DAL
{
    /// <summary>
    /// 单据操作
    /// </summary>
    public class ClsPay_OutForComApplyBill : DBUtility.ClsXt_BaseBill 
    {
        public Model.ClsPay_OutForComApplyBillMain omodel = new Model.ClsPay_OutForComApplyBillMain();
        public List<Model.ClsPay_OutForComApplyBillSub> DetailColl = new List<Model.ClsPay_OutForComApplyBillSub>();
        public ClsPay_OutForComApplyBill()
        {
            MvarItemKeyForWeb = "h_v_Pay_OutForComApplyBillMain_ForWeb";
            MvarItemKeySubForWeb = "h_v_Pay_OutForComApplyBillSub_ForWeb";
            MvarItemKeySub = "Pay_OutForComApplyBillSub";
            // Sub2 to Sub4 are set to empty strings, so only one entry table is named for this
            // bill.
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Pay_OutForComApplyBillMain";
            MvarReportTitle = "公出申请单";
            BillType = "2220";
            HBillSubType = "2220";
        }
        ~ClsPay_OutForComApplyBill()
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
                //取主表信息
                DataSet Dds = oCn.RunProcReturn("Select * from Pay_OutForComApplyBillMain Where HInterID=" + lngBillKey.ToString(), "Pay_OutForComApplyBillMain");
                // A missing header returns false before anything is assigned, so omodel and
                // DetailColl keep whatever an earlier load put there.
                if (Dds.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                //表头部分信息
                omodel.HYear = ClsPub.isLong(Dds.Tables[0].Rows[0]["HYear"]);
                // omodel is filled in place rather than recreated, so any field not assigned below
                // keeps its value from a previously shown bill.
                omodel.HPeriod = ClsPub.isLong(Dds.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(Dds.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(Dds.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = ClsPub.isLong(Dds.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(Dds.Tables[0].Rows[0]["HDate"]);
                omodel.HBillNo = Dds.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(Dds.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = ClsPub.isLong(Dds.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(Dds.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(Dds.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = Dds.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                // Only HDate goes through isDate. The back, check, make, update, close and delete
                // dates are kept as trimmed text, so a NULL column gives an empty string.
                omodel.HBackDate = Dds.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = Dds.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = Dds.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = Dds.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HMaker = Dds.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = Dds.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = Dds.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = Dds.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCloseDate = Dds.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = Dds.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HCloseType = ClsPub.isBool(Dds.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = Dds.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = Dds.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                omodel.HDeptID = ClsPub.isLong(Dds.Tables[0].Rows[0]["HDeptID"]);
                omodel.HGroupID = ClsPub.isLong(Dds.Tables[0].Rows[0]["HGroupID"]);
                omodel.HTarget = ClsPub.isStrNull(Dds.Tables[0].Rows[0]["HTarget"]);
                omodel.HLeaveName = ClsPub.isStrNull(Dds.Tables[0].Rows[0]["HLeaveName"]);
                omodel.HAddress = ClsPub.isStrNull(Dds.Tables[0].Rows[0]["HAddress"]);
                omodel.HExplanation = ClsPub.isStrNull(Dds.Tables[0].Rows[0]["HExplanation"]);
                omodel.HExplanation = ClsPub.isStrNull(Dds.Tables[0].Rows[0]["HExplanation"]);
                omodel.HInnerBillNo = ClsPub.isStrNull(Dds.Tables[0].Rows[0]["HInnerBillNo"]);

                //单据子表
                DataSet Dds1 = oCn.RunProcReturn("Select * from Pay_OutForComApplyBillSub Where HInterID=" + lngBillKey.ToString(), "Pay_OutForComApplyBillSub");
                // DetailColl is cleared only after the header has loaded. A bill with no entry
                // rows ends with an empty list and still returns true.
                DetailColl.Clear();
                for (int i = 0; i < Dds1.Tables[0].Rows.Count; i++)
                {
                    Model.ClsPay_OutForComApplyBillSub  omodel1 = new Model.ClsPay_OutForComApplyBillSub();
                    omodel1.HInterID = ClsPub.isLong(Dds1.Tables[0].Rows[i]["HInterID"]);
                    omodel1.HEntryID = ClsPub.isLong(Dds1.Tables[0].Rows[i]["HEntryID"]);
                    // Each entry keeps its link to a source bill (interior ID, entry ID, type and
                    // number), plus the related quantity and money read as doubles.
                    omodel1.HSourceInterID = ClsPub.isLong(Dds1.Tables[0].Rows[i]["HSourceInterID"]);
                    omodel1.HSourceEntryID = ClsPub.isLong(Dds1.Tables[0].Rows[i]["HSourceEntryID"]);
                    omodel1.HSourceBillType = Dds1.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    omodel1.HSourceBillNo = Dds1.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    omodel1.HRelationQty = ClsPub.isDoule(Dds1.Tables[0].Rows[i]["HRelationQty"]);
                    omodel1.HRelationMoney = ClsPub.isDoule(Dds1.Tables[0].Rows[i]["HRelationMoney"]);
                    omodel1.HCloseMan = ClsPub.isStrNull(Dds1.Tables[0].Rows[i]["HCloseMan"]);
                    omodel1.HCloseType = ClsPub.isBool(Dds1.Tables[0].Rows[i]["HCloseType"]);
                    omodel1.HEntryCloseDate = ClsPub.isDate(Dds1.Tables[0].Rows[i]["HEntryCloseDate"]);
                    omodel1.HRemark = Dds1.Tables[0].Rows[i]["HRemark"].ToString().Trim();

                    omodel1.HEmpID = ClsPub.isLong (Dds1 .Tables[0].Rows[i]["HEmpID"]);
                    omodel1.HShiftsID = ClsPub.isLong(Dds1.Tables[0].Rows[i]["HShiftsID"]);
                    // HBTimes and HETimes are kept as text, while HRestTimes, HTimes and HRelTimes
                    // are read as single-precision numbers through isSingle.
                    omodel1.HBTimes = ClsPub.isStrNull (Dds1.Tables[0].Rows[i]["HBTimes"]);
                    omodel1.HETimes = ClsPub.isStrNull(Dds1.Tables[0].Rows[i]["HETimes"]);
                    omodel1.HRestFlag = ClsPub.isBool(Dds1.Tables[0].Rows[i]["HRestFlag"]);
                    omodel1.HRestTimes = ClsPub.isSingle(Dds1.Tables[0].Rows[i]["HRestTimes"]);
                    omodel1.HTimes = ClsPub.isSingle(Dds1.Tables[0].Rows[i]["HTimes"]);
                    omodel1.HRelTimes = ClsPub.isSingle(Dds1.Tables[0].Rows[i]["HRelTimes"]);
                    omodel1.HWorkShop = ClsPub.isStrNull(Dds1.Tables[0].Rows[i]["HWorkShop"]);
                    DetailColl.Add(omodel1);
                }
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception E)
            {
                // sReturn is set before the rethrow, so a caller that catches the exception can
                // still read the message.
                sReturn = E.Message;
                throw E;
            }
        }
    }
}
