/*
 * Creates, updates, reloads and re-flags one work-injury bill row in OF_WorkInjuryBillMain.
 * AddBill and ModifyBill build SQL text from the fields of omodel, escaping string fields with
 * SqlText. Both run their statements between oCn.BeginTran and Commit, and on failure they roll
 * back, put the error text in sReturn and rethrow. ShowBill reads a row back into omodel by
 * HInterID, and CheckBill_Status writes a status value without a transaction. None of these
 * methods reads or fills DetailColl.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DBUtility;
using System.Data;
using Model;
using SQLHelper;
using Pub_Class;

namespace DAL
{
    public class ClsOF_WorkInjuryBill : ClsXt_BaseBill
    {
        /// <summary>
        /// Set these fields before calling AddBill or ModifyBill. ShowBill writes into this same
        /// instance field by field rather than replacing it.
        /// </summary>
        public ClsOF_WorkInjuryBillMain omodel = new ClsOF_WorkInjuryBillMain();
        public List<ClsOF_WorkInjuryBillSub> DetailColl = new List<ClsOF_WorkInjuryBillSub>();
        public ClsOF_WorkInjuryBill()
        {
            // Only the main table, the first sub-table and the main web view get names; the other
            // sub keys and the web sub view stay empty.
            this.MvarItemKeySub = "OF_WorkInjuryBillSub";
            this.MvarItemKeySub2 = "";
            this.MvarItemKeySub3 = "";
            this.MvarItemKeySub4 = "";
            this.MvarItemKey = "OF_WorkInjuryBillMain";
            this.MvarItemKeySubForWeb = "";
            this.MvarItemKeyForWeb = "h_v_OF_WorkInjuryBillMain";

            this.MvarReportTitle = "工伤记录单";
            // BillType is passed to ClsPub.CreateBillID in AddBill and stored as HBillType on
            // insert.
            this.BillType = "7801";
        }
        ~ClsOF_WorkInjuryBill()
        {
            // Drops the list reference when the object is finalized.
            DetailColl = null;
        }

        //SQL文本转义
        private static string SqlText(string sValue)
        {
            // Doubles each single quote, e.g. a'b becomes a''b, and turns null into an empty
            // string, so text fields can sit inside quoted literals.
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        //修改单据
        public override bool ModifyBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                // The update and the DeleteRelation call both sit inside this try block, so an
                // exception from either reaches the RollBack below.
                oCn.BeginTran();
                // Rewrites every editable column of the row whose HInterID equals lngBillKey.
                // Dates use the current culture's short date form, and ids and year/period are
                // written unquoted, so they must be numbers. Bill number, bill type, maker and
                // make date are left unchanged. HUpDater and HUpDateDate record the current user
                // and the server time.
                oCn.RunProc("UpDate OF_WorkInjuryBillMain set   HDate = '" + omodel.HDate.ToShortDateString() + "'"
                                            + ",HEmpID=" + omodel.HEmpID
                                            + ",HSex='" + SqlText(omodel.HSex) + "'"
                                            + ",HIDCard='" + SqlText(omodel.HIDCard) + "'"
                                            + ",HNation='" + SqlText(omodel.HNation) + "'"
                                            + ",HInsuranceStatus='" + SqlText(omodel.HInsuranceStatus) + "'"
                                            + ",HWorkTypeID=" + omodel.HWorkTypeID + ",HBookNo='" + SqlText(omodel.HBookNo) + "'"
                                            + ",HInjuryDate = '" + omodel.HInjuryDate.ToShortDateString() + "'"
                                            + ",HInjuryType='" + SqlText(omodel.HInjuryType) + "'"
                                            + ",HInjuryLev='" + SqlText(omodel.HInjuryLev) + "'"
                                            + ",HInjuryReason='" + SqlText(omodel.HInjuryReason) + "'"
                                            + ",HDiagnose='" + SqlText(omodel.HDiagnose) + "'"
                                            + ",HConclusion='" + SqlText(omodel.HConclusion) + "'"
                                            + ",HYear=" + omodel.HYear + ",HPeriod=" + omodel.HPeriod + ",HRemark='" + SqlText(omodel.HRemark) + "'"
                                            + ",HUpDater='" + SqlText(ClsPub.CurUserName) + "',HUpDateDate=getdate() where HInterID=" + lngBillKey);

                // Any text this call leaves in sReturn is overwritten by the success message on
                // the next line.
                DeleteRelation(ref sReturn, lngBillKey);

                sReturn = "修改单据成功！";
                // Commits only after both the update and DeleteRelation have finished without an
                // exception.
                oCn.Commit();
                return true;
            }
            catch (Exception error)
            {
                // After the rollback, the caller gets the error text in sReturn and the exception
                // itself.
                sReturn = error.Message;
                oCn.RollBack();
                throw error;
            }
        }

        //新增单据
        public override bool AddBill(ref string sReturn)
        {
            try
            {
                // The new id is requested before BeginTran, so the RollBack below does not cover
                // this call. omodel.HInterID keeps the new value even if the insert fails.
                omodel.HInterID = ClsPub.CreateBillID(this.BillType, ref ClsPub.sExeReturnInfo);
                oCn.BeginTran();
                // Inserts one main row, with HBillType taken from BillType, HMaker from the
                // current user and HMakeDate from the server time. HDate uses the short date form,
                // while HInjuryDate is written in its default string form, which includes the
                // time. Columns not listed, such as HUpDater or HCampaignStatus, get the table
                // default or NULL.
                oCn.RunProc("Insert Into OF_WorkInjuryBillMain   (HBillType,HInterID,HBillNo,HDate,HYear,HPeriod,HMaker,HMakeDate"
                                    + ",HEmpID,HSex,HIDCard,HNation,HInsuranceStatus,HWorkTypeID,HBookNo,HInjuryDate,HInjuryType,HInjuryLev"
                                    + ",HInjuryReason,HDiagnose,HConclusion"
                                    + ",HRemark)  values('" + this.BillType + "'," + omodel.HInterID + ",'" + SqlText(omodel.HBillNo) + "'"
                                    + ",'" + omodel.HDate.ToShortDateString() + "'," + omodel.HYear + "," + omodel.HPeriod + ",'" + SqlText(ClsPub.CurUserName) + "',getdate()"
                                    + ","+omodel.HEmpID
                                    + ",'" + SqlText(omodel.HSex) + "'"
                                    + ",'" + SqlText(omodel.HIDCard) + "'"
                                    + ",'" + SqlText(omodel.HNation) + "'"
                                    + ",'" + SqlText(omodel.HInsuranceStatus) + "'"
                                    + "," + omodel.HWorkTypeID
                                    + ",'" + SqlText(omodel.HBookNo) + "'"
                                    + ",'" + omodel.HInjuryDate + "'"
                                    + ",'" + SqlText(omodel.HInjuryType) + "'"
                                    + ",'" + SqlText(omodel.HInjuryLev) + "'"
                                    + ",'" + SqlText(omodel.HInjuryReason) + "'"
                                    + ",'" + SqlText(omodel.HDiagnose) + "'"
                                    + ",'" + SqlText(omodel.HConclusion) + "'"                                 
                                    + ",'" + SqlText(omodel.HRemark) + "') ");
                sReturn = "新增单据成功！";
                oCn.Commit();
                return true;
            }
            catch (Exception error)
            {
                sReturn = error.Message;
                // Undoes the insert; the rethrow follows, with sReturn already set.
                oCn.RollBack();
                throw error;
            }
        }

        //显示单据
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                // Runs outside any transaction and reads the main row only.
                DataSet Ds = oCn.RunProcReturn("Select * from OF_WorkInjuryBillMain Where HInterID=" + lngBillKey.ToString(), "OF_WorkInjuryBillMain");
                if (Ds.Tables[0].Rows.Count == 0)
                {
                    // Returns false without an exception and leaves omodel unchanged.
                    sReturn = "单据未找到！";
                    return false;
                }
                else
                {
                    // Typed fields go through the ClsPub converters, so each value arrives in the
                    // model's field type.
                    omodel.HInterID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HInterID"]);
                    omodel.HBillNo = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HBillNo"]);
                    omodel.HDate = ClsPub.isDate(Ds.Tables[0].Rows[0]["HDate"]);
                    omodel.HYear = ClsPub.isLong(Ds.Tables[0].Rows[0]["HYear"]);
                    omodel.HPeriod = ClsPub.isLong(Ds.Tables[0].Rows[0]["HPeriod"]);

                    omodel.HEmpID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HEmpID"]);
                    omodel.HSex = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HSex"]);
                    omodel.HIDCard = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HIDCard"]);
                    omodel.HNation = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HNation"]);
                    omodel.HInsuranceStatus = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HInsuranceStatus"]);
                    omodel.HWorkTypeID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HWorkTypeID"]);
                    omodel.HBookNo = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HBookNo"]);
                    omodel.HInjuryDate = ClsPub.isDate(Ds.Tables[0].Rows[0]["HInjuryDate"]);
                    omodel.HInjuryType = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HInjuryType"]);
                    omodel.HInjuryLev = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HInjuryLev"]);
                    omodel.HInjuryReason = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HInjuryReason"]);
                    omodel.HDiagnose = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HDiagnose"]);
                    omodel.HConclusion = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HConclusion"]);
                    omodel.HRemark = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HRemark"]);

                    // Audit columns are kept as trimmed text. A DBNull value becomes an empty
                    // string, and dates arrive in their default string form.
                    omodel.HMaker = Ds.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                    omodel.HMakeDate = Ds.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                    omodel.HUpDateDate = Ds.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                    omodel.HUpDater = Ds.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                    omodel.HBackDate = Ds.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                    omodel.HBacker = Ds.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                    omodel.HCheckDate = Ds.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                    omodel.HChecker = Ds.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                    omodel.HCloseDate = Ds.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                    omodel.HCloseMan = Ds.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                    omodel.HDeleteDate = Ds.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                    omodel.HDeleteMan = Ds.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();

                    sReturn = "显示单据成功！";
                    return true;
                }
            }
            catch (Exception error)
            {
                sReturn = error.Message;
                // sReturn is set before the rethrow, so a caller that catches the exception still
                // sees the message.
                throw error;
            }
        }

        //终结结束
        #region 状态处理方式

        public bool CheckBill_Status(long lngBillKey, string HStatus,ref string sReturn)
        {//审批状态
            try
            {
                // Writes HStatus into HCampaignStatus for the row whose HInterID equals
                // lngBillKey, with no transaction. The result of RunProc is not checked, so a true
                // return only means no exception was raised.
                oCn.RunProc(" Update OF_WorkInjuryBillMain set HCampaignStatus='" + SqlText(HStatus) + "' Where HInterID=" + lngBillKey.ToString());
                // Success is signalled by an empty sReturn here, rather than by a message as in
                // the other methods.
                sReturn = "";
                return true;
            }
            catch (Exception error)
            {
                sReturn = error.Message;
                throw error;
            }
        }

        #endregion	
    }
}
