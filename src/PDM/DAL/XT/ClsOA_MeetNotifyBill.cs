/*
 * Loads one meeting notice bill: a header row from OA_MeetNotifyBillMain goes into omodel, and its
 * entry rows from OA_MeetNotifyBillSub go into DetailColl. The constructor sets the table names,
 * the title and bill type 4508. ShowBill finds the header by HInterID. If no header exists, it
 * reports that in sReturn and returns false with omodel and DetailColl unchanged. Otherwise it
 * overwrites omodel field by field, rebuilds DetailColl from the entry rows and reports success.
 * On an exception it puts the message into sReturn before rethrowing. oCn is not declared here and
 * comes from the base class.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Pub_Class;
using Model;
using DBUtility;
using System.Collections.Generic;
using SQLHelper;

namespace DAL
{
    public class ClsOA_MeetNotifyBill : ClsXt_BaseBill
    {
        public Model.ClsOA_MeetNotifyBillMain omodel = new Model.ClsOA_MeetNotifyBillMain();
        /// <summary>
        /// The same list is reused across ShowBill calls, which clears it before refilling it.
        /// </summary>
        public List<Model.ClsOA_MeetNotifyBillSub> DetailColl = new List<Model.ClsOA_MeetNotifyBillSub>();
        public ClsOA_MeetNotifyBill()
        {
            MvarItemKeySub = "OA_MeetNotifyBillSub";
            // Only one entry table is named; the extra sub-table keys are left empty.
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "OA_MeetNotifyBillMain";
            MvarReportTitle = "会议通知";
            BillType = "4508";
            HBillSubType = "4508";
        }
        /// <summary>
        /// The finalizer only drops the reference to the entry list.
        /// </summary>
        ~ClsOA_MeetNotifyBill()
        {
            DetailColl = null;
        }

        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                // lngBillKey is a long, so the concatenated filter holds only digits and an
                // optional minus sign.
                DataSet Ds = oCn.RunProcReturn("Select * from OA_MeetNotifyBillMain Where HInterID=" + lngBillKey.ToString(), "OA_MeetNotifyBillMain");
                // When no header is found, the method returns before omodel or DetailColl is
                // touched, so both still hold the previously shown bill.
                if (Ds.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                // omodel is not recreated, so any model field not assigned below keeps its value
                // from an earlier call.
                omodel.HYear  = ClsPub.isLong(Ds.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod   = ClsPub.isLong(Ds.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType  = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType= ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID  = ClsPub.isLong(Ds.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(Ds.Tables[0].Rows[0]["HDate"]);
                // ToString on a DBNull value gives an empty string, and Trim removes padding, so a
                // missing bill number becomes "".
                omodel.HBillNo = Ds.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(Ds.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = Ds.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                // The audit dates from here on are kept as trimmed strings, while HDate,
                // HBeginDate and HEndDate go through isDate.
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
                omodel.HBeginDate=ClsPub.isDate(Ds.Tables[0].Rows[0]["HBeginDate"]);
                omodel.HEndDate  =ClsPub.isDate(Ds.Tables[0].Rows[0]["HEndDate"])  ;
                omodel.HManager  =ClsPub.isLong(Ds.Tables[0].Rows[0]["HManager"])  ;
                omodel.HNoteMan  =ClsPub.isLong(Ds.Tables[0].Rows[0]["HNoteMan"])  ;
                omodel.HDeptID  =ClsPub.isLong(Ds.Tables[0].Rows[0]["HDeptID"])  ;
                omodel.HSendMan  =ClsPub.isLong(Ds.Tables[0].Rows[0]["HSendMan"])  ;
                // HReceiveMan on the header is read as a string, while the entry's HReceiveMan is
                // read as a long.
                omodel.HReceiveMan  =ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HReceiveMan"])  ;
                omodel.HAddr   =ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HAddr"])  ;
                omodel.HSummary   =ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HSummary"])  ;
                omodel.HContext    =ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HContext"])  ;
                omodel.HDescription  =ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HDescription"])  ;
                
                // Entry rows are matched on the same HInterID. With no ORDER BY, DetailColl
                // follows whatever order the database returns.
                DataSet Dssub = oCn.RunProcReturn("Select * from OA_MeetNotifyBillSub Where HInterID=" + lngBillKey.ToString(), "OA_MeetNotifyBillSub");
                // Clearing happens only after the header is found, so entries from a previously
                // shown bill do not mix with the new ones.
                DetailColl.Clear();
                for (int i = 0; i < Dssub.Tables[0].Rows.Count; i++)
                {
                    Model.ClsOA_MeetNotifyBillSub oModelClass = new Model.ClsOA_MeetNotifyBillSub();
                    oModelClass.HInterID = ClsPub.isLong(Dssub.Tables[0].Rows[i]["HInterID"]);
                    oModelClass.HEntryID = ClsPub.isLong(Dssub.Tables[0].Rows[i]["HEntryID"]);
                    oModelClass.HSourceInterID = ClsPub.isLong(Dssub.Tables[0].Rows[i]["HSourceInterID"]);
                    oModelClass.HSourceEntryID = ClsPub.isLong(Dssub.Tables[0].Rows[i]["HSourceEntryID"]);
                    oModelClass.HSourceBillType = Dssub.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    oModelClass.HSourceBillNo = Dssub.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    // Quantities and amounts go through isDoule, unlike the integer IDs above,
                    // which go through isLong.
                    oModelClass.HRelationQty = ClsPub.isDoule(Dssub.Tables[0].Rows[i]["HRelationQty"]);
                    oModelClass.HRelationMoney = ClsPub.isDoule(Dssub.Tables[0].Rows[i]["HRelationMoney"]);
                    oModelClass.HCloseMan = ClsPub.isStrNull(Dssub.Tables[0].Rows[i]["HCloseMan"]);
                    oModelClass.HCloseType = ClsPub.isBool(Dssub.Tables[0].Rows[i]["HCloseType"]);
                    oModelClass.HEntryCloseDate = ClsPub.isDate(Dssub.Tables[0].Rows[i]["HEntryCloseDate"]);
                    oModelClass.HRemark = Dssub.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    oModelClass.HReceiveMan = ClsPub.isLong(Dssub.Tables[0].Rows[i]["HReceiveMan"]);
                    oModelClass.HReadFlag = ClsPub.isBool(Dssub.Tables[0].Rows[i]["HReadFlag"]);
                    DetailColl.Add(oModelClass);
                }
                sReturn = "显示单据成功！";        
                return true;
            }
            catch (System.Exception er)
            {
                // sReturn is a ref parameter, so the caller's variable already holds the error
                // message when it catches the rethrown exception.
                sReturn = er.Message;
                throw er;
            }
        }    
    
    }
}
