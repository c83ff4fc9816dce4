/*
 * Maintains header rows of Sc_ICMOSortCloseBillMain on top of ClsXt_BaseBill. AddBill replaces all
 * rows for a date and department with the entries in DetailColl. ModifyBill rewrites one row from
 * omodel and then calls the inherited DeleteRelation. ShowBill reads one row back into omodel. The
 * two writing methods run in a transaction on the inherited oCn and roll back and rethrow on any
 * error, while ShowBill only reads.
 */
using System;
using System.Collections.Generic;
using Model;
using SQLHelper;
using Pub_Class;

namespace DAL
{
    public class ClsSc_ICMOSortCloseBill : DBUtility.ClsXt_BaseBill
    {
        public Model.ClsSc_ICMOSortCloseBillMain omodel = new Model.ClsSc_ICMOSortCloseBillMain();
       /// <summary>
       /// Holds header models rather than line models. Each entry becomes one inserted row in
       /// AddBill.
       /// </summary>
       public List<Model.ClsSc_ICMOSortCloseBillMain> DetailColl = new List<Model.ClsSc_ICMOSortCloseBillMain>();

        /// <summary>
        /// Tells the base class which tables hold this bill's header and lines and sets its report
        /// title and bill type. The extra sub keys are left empty.
        /// </summary>
        public ClsSc_ICMOSortCloseBill() {
            MvarItemKeySub = "Sc_ICMOSortCloseBillSub";
            MvarItemKeySub2 ="";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Sc_ICMOSortCloseBillMain";
            MvarReportTitle = "日计划结案";
            BillType = "3733";
        }
        ~ClsSc_ICMOSortCloseBill()
        {
            DetailColl = null;
        }

        private static string SqlText(object sValue)
        {
            return sValue == null ? "" : sValue.ToString().Replace("'", "''");
        }

        /// <summary>
        /// Updates the row whose HInterID equals lngBillKey from omodel, then calls the inherited
        /// DeleteRelation in the same transaction before committing, so a failure in either step
        /// rolls both back. DeleteRelation receives sReturn, but that value is overwritten with the
        /// success text afterwards. HMaker and HMakeDate are not written here, so the stored
        /// creator fields stay as they were.
        /// </summary>
        public override bool ModifyBill(long lngBillKey, ref string sReturn)
        {
            try {
                oCn.BeginTran();

                oCn.RunProc("UpDate Sc_ICMOSortCloseBillMain set   HBillNo='" + SqlText(omodel.HBillNo) + "',HDeptID="+omodel.HDeptID+",HDate='"+omodel.HDate+"',HYear='"+omodel.HYear+"',HPeriod='"+omodel.HPeriod+"',HRemark='"+SqlText(omodel.HRemark)+"',HUpDater='"+SqlText(omodel.HUpDater)+"',HUpDateDate='"+SqlText(omodel.HUpDateDate)+"' where HInterID=" + lngBillKey + "");

                DeleteRelation(ref sReturn, lngBillKey);

                sReturn = "修改单据成功！";
                oCn.Commit();
                return true;
            }

            catch (Exception Err)
            {
                sReturn = Err.Message;
                oCn.RollBack();
                throw Err;
            }
        }

        /// <summary>
        /// Replace-all save: deletes every row with the given date and department, then inserts one
        /// row per DetailColl entry, all in one transaction. The delete is keyed by the parameters,
        /// while each insert uses the entry's own HDate and HDeptID. With an empty DetailColl the
        /// call only removes that day's rows for the department. For example, three entries for one
        /// date and department leave exactly three rows after commit.
        /// </summary>
        public bool AddBill(DateTime HDate,Int64 HDeptID, ref string sReturn)
        {
            try {

                oCn.BeginTran();
                // Running the delete inside the transaction means a failed insert also restores
                // the deleted rows on rollback.
                oCn.RunProc("delete Sc_ICMOSortCloseBillMain where HDate='" +HDate + "' and HDeptID=" + HDeptID );
                
                foreach(Model.ClsSc_ICMOSortCloseBillMain oModel in DetailColl)
                {
                    oCn.RunProc("Insert into Sc_ICMOSortCloseBillMain  (HBillType,HDate,HDeptID,HSourceID,HRemark,HMaker,HMakeDate) values('" + SqlText(oModel.HBillType) + "','" + oModel.HDate + "'," + oModel.HDeptID +"," + oModel.HSourceID +",'" + SqlText(oModel.HRemark) + "','" + SqlText(oModel.HMaker) + "','" + SqlText(oModel.HMakeDate) + "') ");
                    
                }

                sReturn = "保存单据成功！";
                oCn.Commit();
                return true;
            }

            catch (Exception Err)
            {
                sReturn = Err.Message;
                oCn.RollBack();
                throw Err;
            }
        }
        /// <summary>
        /// Loads only the header row, looked up by HInterID, into omodel; DetailColl is not
        /// touched. Text fields go through ToString().Trim(), so a database NULL becomes an empty
        /// string.
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try {
                System.Data.DataSet objDS;

                objDS = oCn.RunProcReturn("Select * from Sc_ICMOSortCloseBillMain Where HInterID=" + lngBillKey + "", "Sc_ICMOSortCloseBillMain");
                // The not-found path returns false before omodel is changed.
                if (objDS.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                   omodel.HInterID=Pub_Class.ClsPub.isLong(objDS.Tables[0].Rows[0]["HInterID"]);
                   omodel.HBillNo= objDS.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                   omodel.HDate=Pub_Class.ClsPub.isDate( objDS.Tables[0].Rows[0]["HDate"]);
                   omodel.HYear=Pub_Class.ClsPub.isLong(objDS.Tables[0].Rows[0]["HYear"]);
                   omodel.HPeriod=Pub_Class.ClsPub.isLong(objDS.Tables[0].Rows[0]["HPeriod"]);
                   omodel.HRemark=objDS.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                   omodel.HDeptID=Pub_Class.ClsPub.isLong(objDS.Tables[0].Rows[0]["HDeptID"]);
                   omodel.HMaker= objDS.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                   omodel.HMakeDate= objDS.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                   omodel.HUpDateDate= objDS.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                   omodel.HUpDater= objDS.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                   omodel.HBackDate= objDS.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                   omodel.HBacker= objDS.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                   omodel.HCheckDate= objDS.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                   omodel.HChecker= objDS.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                   omodel.HCloseDate= objDS.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                   omodel.HCloseMan= objDS.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                   omodel.HDeleteDate= objDS.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                   omodel.HDeleteMan= objDS.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();

                 sReturn = "显示单据成功！";
                return true;
            }

            catch (Exception Err)
            {
                // The message is stored in sReturn and the exception is rethrown, so the caller
                // gets both.
                sReturn = Err.Message;
                throw Err;
            }
        }
    }
}
