/*
 * Loads, inserts and updates one marketing-campaign bill, which is a single header row in
 * Crm_CampaignBillMain, using the connection oCn and the table keys inherited from
 * DBUtility.ClsXt_BaseBill. Each operation builds its SQL by concatenating the fields of the
 * shared omodel instance, with every text value passed through SqlText. AddBill and ModifyBill
 * read omodel and run inside a transaction on oCn, while ShowBill overwrites omodel from the
 * database. So a caller fills omodel, or loads it with ShowBill, before saving. CheckBill_Status
 * changes only the status column, outside any transaction.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using Pub_Class;
using System.Windows.Forms;
using Model;
using System.Data.SqlClient;


namespace DAL
{
    /// <summary>
    /// Campaign bills touch only the header table in the SQL shown here.
    /// </summary>
    public class ClsCrm_CampaignBill :DBUtility.ClsXt_BaseBill 
    {
        /// <summary>
        /// Shared header record: ShowBill writes into it, and AddBill and ModifyBill read every
        /// column value from it.
        /// </summary>
        public Model.ClsCrm_CampaignBillMain omodel = new Model.ClsCrm_CampaignBillMain();
        /// <summary>
        /// Holds detail rows, but no method shown here fills or saves it.
        /// </summary>
        public List<Model.ClsCrm_CampaignBillSub> DetailColl = new List<ClsCrm_CampaignBillSub>(); 

        /// <summary>
        /// Sets the base-class keys naming the header table, the detail table and the web view,
        /// along with the report title and the bill type that AddBill writes into HBillType and
        /// passes to CreateBillID.
        /// </summary>
        public ClsCrm_CampaignBill()
        {
            MvarItemKeySub = "Crm_CampaignBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Crm_CampaignBillMain";
            MvarItemKeySubForWeb = "";
            MvarItemKeyForWeb = "h_v_Crm_CampaignBillMain";
            MvarReportTitle = "市场活动";
            BillType = "4006";
        }

        /// <summary>
        /// Drops the reference to the detail list when the object is finalized.
        /// </summary>
        ~ClsCrm_CampaignBill()
        {
            DetailColl = null;
        }

        /// <summary>
        /// Doubles each single quote so that a value stays inside the quoted SQL literal it is
        /// placed in; for example, O'Neil becomes O''Neil. A null input is returned unchanged, and
        /// concatenation then inserts nothing between the quotes.
        /// </summary>
        private static string SqlText(string sValue)
        {
            return sValue == null ? sValue : sValue.Replace("'", "''");
        }

        /// <summary>
        /// Rewrites every editable header column of the row whose HInterID is lngBillKey, then
        /// calls DeleteRelation in the same transaction. It returns true with a success message,
        /// and on any exception it stores the message, rolls back and rethrows.
        /// </summary>
        public override bool ModifyBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                oCn.BeginTran();
                // Dates and text go in as quoted literals, while costs, quantities, rates, year
                // and period go in unquoted through ToString(). HBillNo, HMaker and HMakeDate are
                // not touched. The updater name and the server time from getdate() are recorded
                // here.
                oCn.RunProc("UpDate Crm_CampaignBillMain set "
                      + "   HDate = '" + omodel.HDate.ToShortDateString() + "'"
                      + ",HCampaignName = '" + SqlText(omodel.HCampaignName) + "'"
                      + ",HCampaignStatus ='" + SqlText(omodel.HCampaignStatus) + "'"
                      + ",HManager ='" + SqlText(omodel.HManager) + "'"
                      + ",HProduct ='" + SqlText(omodel.HProduct) + "'"
                      + ",HCampaignType ='" + SqlText(omodel.HCampaignType) + "'"
                      + ",HBeginDate ='" + SqlText(omodel.HBeginDate) + "'"
                      + ",HEndDate ='" + SqlText(omodel.HEndDate) + "'"
                      + ",HRelBeginDate ='" + SqlText(omodel.HRelBeginDate) + "'"
                      + ",HRelEndDate ='" + SqlText(omodel.HRelEndDate) + "'"
                      + ",HCampaignContext ='" + SqlText(omodel.HCampaignContext) + "'"
                      + ",HCampaignTag ='" + SqlText(omodel.HCampaignTag) + "'"
                      + ",HCampaignProc ='" + SqlText(omodel.HCampaignProc) + "'"
                      + ",HTarget ='" + SqlText(omodel.HTarget) + "'"
                      + ",HTargetArea ='" + SqlText(omodel.HTargetArea) + "'"
                      + ",HSponsor ='" + SqlText(omodel.HSponsor) + "'"
                      + ",HSponsorQty ='" + SqlText(omodel.HSponsorQty) + "'"
                      + ",HPlanCost =" + omodel.HPlanCost.ToString()
                      + ",HRelCost =" + omodel.HRelCost.ToString()
                      + ",HPlanResult ='" + SqlText(omodel.HPlanResult) + "'"
                      + ",HPlanEarning =" + omodel.HPlanEarning.ToString()
                      +",HPlanSellQty =" + omodel.HPlanSellQty.ToString()
                      +",HRelSellQty =" + omodel.HRelSellQty.ToString()
                      +",HPlanResponseQty =" + omodel.HPlanResponseQty.ToString()
                      +",HRelResponseQty =" + omodel.HRelResponseQty.ToString()
                      +",HPlanBackRate =" + omodel.HPlanBackRate.ToString()
                      +",HRelBackRate =" + omodel.HRelBackRate.ToString()
                      +",HYear="+ omodel.HYear.ToString()
                      +",HPeriod="+ omodel.HPeriod.ToString()
                      +",HExplanation='" + SqlText(omodel.HExplanation) + "'"
                      +",HInnerBillNo='" + SqlText(omodel.HInnerBillNo) + "'"
                      +",HRemark='" + SqlText(omodel.HRemark) + "'"
                      + ",HUpDater='" + SqlText(ClsPub.CurUserName) + "'"
                      + ",HUpDateDate=getdate() where HInterID=" + lngBillKey.ToString());
                // Runs after the update and before the commit, so an exception from it also rolls
                // back the header update.
                DeleteRelation(ref sReturn, lngBillKey);
                sReturn = "修改单据成功！";
                oCn.Commit();
                return true ;
            }
            catch (Exception er)
            {
                // sReturn is set before the exception is rethrown, so a caller that catches it can
                // still read the message.
                sReturn = er.Message;
                oCn.RollBack();
                throw er;
            }
        }

        /// <summary>
        /// Allocates a new internal ID, stores it in omodel.HInterID, and inserts one header row
        /// from omodel, stamped with the current user as maker and getdate() as make time.
        /// </summary>
        public override bool AddBill(ref string sReturn)
        {
            try
            {
                // CreateBillID is called before BeginTran, so it runs outside the transaction that
                // the catch block rolls back.
                omodel.HInterID = ClsPub.CreateBillID(this.BillType, ref ClsPub.sExeReturnInfo);
                oCn.BeginTran();
                // The column list and the value list must stay in the same order. Every new column
                // needs an entry in both places, and numeric columns take no quotes.
                oCn.RunProc("Insert Into Crm_CampaignBillMain "
                    + "   (HBillType,HInterID,HBillNo,HDate,HYear,HPeriod,HMaker,HMakeDate"
                    + ",HCampaignName,HCampaignStatus,HManager,HProduct,HCampaignType,HBeginDate,HEndDate,HRelBeginDate"
                    + ",HRelEndDate,HCampaignContext,HCampaignTag,HCampaignProc,HTarget,HTargetArea,HSponsor,HSponsorQty"
                    + ",HPlanCost,HRelCost,HPlanResult,HPlanEarning,HPlanSellQty,HRelSellQty,HPlanResponseQty,HRelResponseQty"
                    + ",HPlanBackRate,HRelBackRate,HExplanation,HInnerBillNo,HRemark)  values('" + SqlText(this.BillType) + "'," + omodel.HInterID.ToString() + ",'" + SqlText(omodel.HBillNo) + "'"
                    + ",'" + omodel.HDate.ToShortDateString() + "'," + omodel.HYear.ToString() + "," + omodel.HPeriod.ToString() + ",'" + SqlText(ClsPub.CurUserName) + "',getdate()"
                    + ",'" + SqlText(omodel.HCampaignName) + "'"
                     + ",'" + SqlText(omodel.HCampaignStatus) + "'"
                     + ",'" + SqlText(omodel.HManager) + "'"
                     + ",'" + SqlText(omodel.HProduct) + "'"
                     + ",'" + SqlText(omodel.HCampaignType) + "'"
                     + ",'" + SqlText(omodel.HBeginDate) + "'"
                     + ",'" + SqlText(omodel.HEndDate) + "'"
                     + ",'" + SqlText(omodel.HRelBeginDate) + "'"
                     + ",'" + SqlText(omodel.HRelEndDate) + "'"
                     + ",'" + SqlText(omodel.HCampaignContext) + "'"
                     + ",'" + SqlText(omodel.HCampaignTag) + "'"
                     + ",'" + SqlText(omodel.HCampaignProc) + "'"
                     + ",'" + SqlText(omodel.HTarget) + "'"
                     + ",'" + SqlText(omodel.HTargetArea) + "'"
                     + ",'" + SqlText(omodel.HSponsor) + "'"
                     + ",'" + SqlText(omodel.HSponsorQty) + "'"
                     +","+ omodel.HPlanCost.ToString()
                     +","+ omodel.HRelCost.ToString()
                     + ",'" + SqlText(omodel.HPlanResult.ToString())+ "'"
                     +","+ omodel.HPlanEarning.ToString()
                     + "," +omodel.HPlanSellQty.ToString()
                     +"," +omodel.HRelSellQty.ToString()
                     +"," +omodel.HPlanResponseQty.ToString()
                     +"," +omodel.HRelResponseQty.ToString()
                     +"," +omodel.HPlanBackRate.ToString()
                     +"," +omodel.HRelBackRate.ToString()
                     + ",'" + SqlText(omodel.HExplanation) + "'"
                     + ",'" + SqlText(omodel.HInnerBillNo) + "'"
                     + ",'" + SqlText(omodel.HRemark) + "') ");
                sReturn = "新增单据成功！";
                oCn.Commit();

                return true;
            }
            catch (Exception er)
            {
                sReturn = er.Message;
                oCn.RollBack();
                throw er;
            }
        }
        /// <summary>
        /// Reads the header row whose HInterID is lngBillKey into omodel. It returns false with a
        /// not-found message when no row exists; in that case omodel keeps its earlier values.
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                // Only row 0 of the result is used, so HInterID is expected to identify at most
                // one row.
                DataSet oDataSet = oCn.RunProcReturn("Select * from Crm_CampaignBillMain Where HInterID=" + lngBillKey.ToString(), "Crm_CampaignBillMain");
                if (oDataSet.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                omodel.HInterID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HInterID"]);
                omodel.HBillNo = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HBillNo"]);
                omodel.HDate = ClsPub.isDate(oDataSet.Tables[0].Rows[0]["HDate"]);
                omodel.HYear = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HPeriod"]);
                omodel.HCampaignName = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HCampaignName"]);
                omodel.HCampaignStatus = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HCampaignStatus"]);
                omodel.HManager = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HManager"]);
                omodel.HProduct = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HProduct"]);
                omodel.HCampaignType = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HCampaignType"]);
                // The four planned and actual dates are kept as short-date strings in the model,
                // and AddBill and ModifyBill write them back as quoted text.
                omodel.HBeginDate = ClsPub.isDate(oDataSet.Tables[0].Rows[0]["HBeginDate"]).ToShortDateString();
                omodel.HEndDate = ClsPub.isDate(oDataSet.Tables[0].Rows[0]["HEndDate"]).ToShortDateString();
                omodel.HRelBeginDate = ClsPub.isDate(oDataSet.Tables[0].Rows[0]["HRelBeginDate"]).ToShortDateString();
                omodel.HRelEndDate = ClsPub.isDate(oDataSet.Tables[0].Rows[0]["HRelEndDate"]).ToShortDateString();
                omodel.HCampaignContext = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HCampaignContext"]);
                omodel.HCampaignTag = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HCampaignTag"]);
                omodel.HCampaignProc = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HCampaignProc"]);

                omodel.HTarget = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HTarget"]);
                omodel.HTargetArea = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HTargetArea"]);
                omodel.HSponsor = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HSponsor"]);
                omodel.HSponsorQty = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HSponsorQty"]);
                omodel.HPlanCost =ClsPub.isDoule(oDataSet.Tables[0].Rows[0]["HPlanCost"]);
                omodel.HRelCost = ClsPub.isDoule(oDataSet.Tables[0].Rows[0]["HRelCost"]);
                omodel.HPlanResult = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HPlanResult"]);
                omodel.HPlanEarning = ClsPub.isDoule(oDataSet.Tables[0].Rows[0]["HPlanEarning"]);
                omodel.HPlanSellQty = ClsPub.isDoule(oDataSet.Tables[0].Rows[0]["HPlanSellQty"]);
                omodel.HRelSellQty = ClsPub.isDoule(oDataSet.Tables[0].Rows[0]["HRelSellQty"]);
                omodel.HPlanResponseQty = ClsPub.isDoule(oDataSet.Tables[0].Rows[0]["HPlanResponseQty"]);
                omodel.HRelResponseQty = ClsPub.isDoule(oDataSet.Tables[0].Rows[0]["HRelResponseQty"]);
                omodel.HPlanBackRate = ClsPub.isDoule(oDataSet.Tables[0].Rows[0]["HPlanBackRate"]);
                omodel.HRelBackRate = ClsPub.isDoule(oDataSet.Tables[0].Rows[0]["HRelBackRate"]);
                omodel.HExplanation = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HExplanation"]);
                omodel.HInnerBillNo = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HInnerBillNo"]);
                omodel.HRemark = ClsPub.isStrNull( oDataSet.Tables[0].Rows[0]["HRemark"]);
                // DBNull.ToString() gives an empty string, so an unset audit column such as
                // HCheckDate becomes "" rather than null.
                omodel.HMaker = oDataSet.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = oDataSet.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = oDataSet.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = oDataSet.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HBackDate = oDataSet.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = oDataSet.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = oDataSet.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = oDataSet.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HCloseDate = oDataSet.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = oDataSet.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HDeleteDate = oDataSet.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = oDataSet.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                sReturn = "显示单据成功！";
                return true  ;
            }
            catch (Exception er)
            {
                sReturn = er.Message;
                throw er;
            }
        }

        /// <summary>
        /// Writes HStatus into HCampaignStatus for one bill in a single statement, with no
        /// transaction. It clears sReturn on success, and on failure stores the exception message
        /// and rethrows.
        /// </summary>
        public bool CheckBill_Status(long lngBillKey,string HStatus,  ref string sReturn)
        {
            try
            {
                oCn.RunProc(" Update Crm_CampaignBillMain set HCampaignStatus='" + SqlText(HStatus) + "' Where HInterID=" + lngBillKey.ToString());
                sReturn = "";
                return true;
            }
            catch (Exception er)
            {
                sReturn = er.Message;
                throw er;
            }
        }
  }
}
