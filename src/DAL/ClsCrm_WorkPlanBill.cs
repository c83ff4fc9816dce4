/*
 * Saves and loads a work plan bill held in the Crm_WorkPlanBillMain table, using the public omodel
 * as the one buffer between caller and database. AddBill takes a new HInterID for bill type 4007,
 * fills in the maker if it is blank, and inserts one row. ModifyBill rewrites the editable columns
 * of an existing row and then calls DeleteRelation. ShowBill reads a row back into omodel. Each
 * statement is built as SQL text, with strings passed through SqlText and numbers written
 * unquoted; the two writing methods run in a transaction on oCn, roll back on any exception and
 * rethrow it after putting its message in sReturn.
 */
using System;
using System.Collections.Generic;
using Model;
using DBUtility;
using Pub_Class;
using System.Data;
namespace DAL
{
    public class ClsCrm_WorkPlanBill:ClsXt_BaseBill
    {
        /// <summary>
        /// Holds the header values that AddBill and ModifyBill write and that ShowBill overwrites,
        /// so a caller fills it before saving and reads it after loading.
        /// </summary>
        public ClsCrm_WorkPlanBillMain omodel = new ClsCrm_WorkPlanBillMain();
        public List<ClsCrm_WorkPlanBillSub> DetailColl = new List<ClsCrm_WorkPlanBillSub>();
        public ClsCrm_WorkPlanBill()
        {
            // The keys name the detail table, the main table and the web view used for this bill.
            MvarItemKeySub = "Crm_WorkPlanBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Crm_WorkPlanBillMain";
            MvarItemKeySubForWeb = "";
            MvarItemKeyForWeb = "h_v_Crm_WorkPlanBillMain";
            MvarReportTitle = "工作计划";
            // BillType is passed to ClsPub.CreateBillID and written into HBillType by AddBill.
            BillType = "4007";
        }
        ~ClsCrm_WorkPlanBill()
        {
            DetailColl = null;
        }
        /// <summary>
        /// Turns a value into text for a quoted SQL literal: null becomes an empty string and each
        /// single quote is doubled, so it's is sent as it''s and does not end the literal early.
        /// </summary>
        private static string SqlText(object value)
        {
            return value == null ? "" : value.ToString().Replace("'", "''");
        }
        #region 修改无图片的单据
        public override Boolean ModifyBill(long lngBillKey, ref string sReturn)
        {
            try
            {

                // Everything from here to Commit is one transaction, so if the update or
                // DeleteRelation throws, the catch rolls both back.
                oCn.BeginTran();
                // HCusID, HLinkManID, HYear and HPeriod go in unquoted as numbers; HBillNo,
                // HMaker, HExplanation, HInnerBillNo and the source ids are not in the SET list,
                // so they keep what AddBill stored, and HUpDateDate comes from the server's
                // getdate().
                string sSql;
                //修改主表
                sSql = "UpDate Crm_WorkPlanBillMain set   HDate = '" + omodel.HDate.ToShortDateString() +
              "',HConText = '" + SqlText(omodel.HConText) +
               "',HCusID = " + omodel.HCusID.ToString() +
               ",HCusNumber = '" + SqlText(omodel.HCusNumber) +
               "',HLinkManID = " + omodel.HLinkManID.ToString() +
                        ",HBeginDate = '" + SqlText(omodel.HBeginDate) +
                        "',HEndDate = '" + SqlText(omodel.HEndDate) +
                        "',HLev ='" + SqlText(omodel.HLev) +
                        "',HWorkType = '" + SqlText(omodel.HWorkType) +
                        "',HWorkStatus = '" + SqlText(omodel.HWorkStatus) +
                        "',HAddr = '" + SqlText(omodel.HAddr) +
              "',HYear=" + omodel.HYear.ToString() +
              ",HPeriod=" + omodel.HPeriod.ToString() +
              ",HRemark='" + SqlText(omodel.HRemark) +
              "',HUpDater='" + SqlText(ClsPub.CurUserName) +
             "',HUpDateDate=getdate() where HInterID=" + lngBillKey.ToString();
                oCn.RunProc(sSql);
                // DeleteRelation runs after the update and inside the same transaction; any text
                // it puts in sReturn is replaced by the success message on the next line.
                DeleteRelation(ref sReturn, lngBillKey);
                sReturn = "修改单据成功！";
                oCn.Commit();
                return true;

            }
            catch (Exception ex)
            {
                // The caller gets the exception, not a false return; sReturn still carries the
                // message for callers that catch it.
                sReturn = ex.Message;
                oCn.RollBack();
                throw ex;
            }


        }
        #endregion
        #region 新增无图片的单据
        public override Boolean AddBill(ref string sReturn)
        {
            try
            {
                // CreateBillID is called before BeginTran, so it lies outside the rollback below.
                omodel.HInterID = ClsPub.CreateBillID(BillType, ref ClsPub.sExeReturnInfo);
                // A maker already set by the caller is kept; a blank or whitespace-only one is
                // replaced by the current user name.
                if (omodel.HMaker.Trim() == "")
                {
                    omodel.HMaker = ClsPub.CurUserName;
                }
                oCn.BeginTran();
                // The column list and the value list must stay in step, 23 entries each; HMakeDate
                // comes from getdate(), while HSourceInterID and HSourceEntryID go in as quoted
                // text.
                string sSql;
                //插入主表
                sSql = "Insert Into Crm_WorkPlanBillMain " +
                   "  (HBillType,HInterID,HBillNo,HDate,HYear,HPeriod,HMaker,HMakeDate,HConText,HCusID,HCusNumber,HLinkManID,HBeginDate,HEndDate,HLev,HWorkType,HWorkStatus,HAddr,HExplanation,HInnerBillNo,HRemark,HSourceInterID,HSourceEntryID) " +
                        " values('" + BillType + "'," + omodel.HInterID.ToString() + ",'" + SqlText(omodel.HBillNo) + "','" + omodel.HDate.ToShortDateString() + "'," + omodel.HYear.ToString() + "," + omodel.HPeriod.ToString() + ",'" + SqlText(omodel.HMaker) +
                        "',getdate(),'" + SqlText(omodel.HConText) + "'," +omodel.HCusID.ToString()+
                        ",'" +SqlText(omodel.HCusNumber)+"',"+omodel.HLinkManID.ToString() +
                        ",'"+SqlText(omodel.HBeginDate) +"','"+SqlText(omodel.HEndDate) +"','"+SqlText(omodel.HLev) +
                        "','"+SqlText(omodel.HWorkType) +"','"+SqlText(omodel.HWorkStatus) +"','"+SqlText(omodel.HAddr) +
                        "','"+SqlText(omodel.HExplanation)+"','"+SqlText(omodel.HInnerBillNo) +"','"+SqlText(omodel.HRemark)+
                        "','"+SqlText(omodel.HSourceInterID) +"','"+SqlText(omodel.HSourceEntryID) +
                        "') ";
                oCn.RunProc(sSql);

                sReturn = "新增单据成功！";
                oCn.Commit();
                return true;

            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                oCn.RollBack();
                throw ex;
            }


        }
        #endregion
        #region 显示
        public override Boolean ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {

                DataSet rDataSets;
                //加在主表
                rDataSets = oCn.RunProcReturn("Select * from Crm_WorkPlanBillMain Where HInterID=" + lngBillKey.ToString(), "Crm_WorkPlanBillMain");
                // A missing bill is reported by returning false with a message, not by throwing,
                // and omodel is left as it was.
                if (rDataSets.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";

                    return false;
                }
                // Only the first row is read; HExplanation and HInnerBillNo are not loaded, so
                // omodel keeps whatever values it already had for them.
                omodel.HInterID = ClsPub.isLong(rDataSets.Tables[0].Rows[0]["HInterID"]);
                omodel.HBillNo = ClsPub.isStrNull(rDataSets.Tables[0].Rows[0]["HBillNo"]);
                omodel.HDate = ClsPub.isDate(rDataSets.Tables[0].Rows[0]["HDate"]);
                omodel.HYear = ClsPub.isLong(rDataSets.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(rDataSets.Tables[0].Rows[0]["HPeriod"]);
                omodel.HRemark = ClsPub.isStrNull(rDataSets.Tables[0].Rows[0]["HRemark"]);
                omodel.HConText = ClsPub.isStrNull(rDataSets.Tables[0].Rows[0]["HConText"]);
                omodel.HCusID = ClsPub.isLong(rDataSets.Tables[0].Rows[0]["HCusID"]);
                omodel.HCusNumber =ClsPub.isStrNull(rDataSets.Tables[0].Rows[0]["HCusNumber"]);
                omodel.HLinkManID =ClsPub.isLong(rDataSets.Tables[0].Rows[0]["HLinkManID"]);
                // Begin and end dates are kept as strings: the stored value goes through
                // ClsPub.isDate and back to text with ToShortDateString, whose layout follows the
                // current culture.
                omodel.HBeginDate = ClsPub.isDate(rDataSets.Tables[0].Rows[0]["HBeginDate"]).ToShortDateString();
                omodel.HEndDate = ClsPub.isDate(rDataSets.Tables[0].Rows[0]["HEndDate"]).ToShortDateString();
                omodel.HLev = ClsPub.isStrNull(rDataSets.Tables[0].Rows[0]["HLev"]);
                omodel.HWorkType = ClsPub.isStrNull(rDataSets.Tables[0].Rows[0]["HWorkType"]);
                omodel.HWorkStatus = ClsPub.isStrNull(rDataSets.Tables[0].Rows[0]["HWorkStatus"]);
                omodel.HAddr = ClsPub.isStrNull(rDataSets.Tables[0].Rows[0]["HAddr"]);
                omodel.HSourceInterID = ClsPub.isStrNull(rDataSets.Tables[0].Rows[0]["HSourceInterID"]);
                omodel.HSourceEntryID = ClsPub.isStrNull(rDataSets.Tables[0].Rows[0]["HSourceEntryID"]);
                // Audit fields are read as plain text; a database null is DBNull, whose ToString
                // is empty, so unset dates and names come back as empty strings.
                omodel.HMaker = rDataSets.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = rDataSets.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = rDataSets.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = rDataSets.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HBackDate = rDataSets.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = rDataSets.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = rDataSets.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = rDataSets.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HCloseDate = rDataSets.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = rDataSets.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HDeleteDate = rDataSets.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = rDataSets.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                 
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ex)
            {
                // No transaction is open in this method, so there is nothing to roll back.
                sReturn = ex.Message;
                throw ex;
            }


        }
        #endregion
    }
}
