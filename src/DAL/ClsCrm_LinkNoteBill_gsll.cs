/*
 * Stores contact records in Crm_LinkNoteBillMain, each of which can point to a row of
 * Crm_SellChanceBillMain through HSourceInterID and HSourceEntryID. The constructor sets the table
 * names, the report title and bill type 4004 for the base class. AddBill and ModifyBill build SQL
 * from omodel and run it inside a transaction on oCn. AddBill also copies the record's HSellStatus
 * onto the source row. ShowBill reads one record into omodel, while ShowBillMainBySource returns
 * the source row from h_v_Crm_SellChanceBillMain as a DataSet and does not touch omodel.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Model;
using Pub_Class;
using Pub_Control;
using SQLHelper;
namespace DAL
{
    public class ClsCrm_LinkNoteBill :DBUtility.ClsXt_BaseBill    
    {
        public ClsCrm_LinkNoteBillMain omodel = new ClsCrm_LinkNoteBillMain();
        public List<ClsCrm_LinkNoteBillSub> DetailColl = new List<ClsCrm_LinkNoteBillSub>();
        public ClsCrm_LinkNoteBill()
        {
            MvarItemKeySub = "Crm_LinkNoteBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKeySubForWeb = "";
            MvarItemKeyForWeb = "h_v_Crm_LinkNoteBillMain";
            MvarItemKey = "Crm_LinkNoteBillMain";
            MvarReportTitle = "联系记录";
            BillType = "4004";
        }
        ~ClsCrm_LinkNoteBill()
        {
            DetailColl = null;
        }

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string SqlText(string sValue)
        {
            // Each ' becomes '' so a value stays inside its quoted literal, and a null becomes an
            // empty string.
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        /// <summary>
        /// 修改单据
        /// </summary>
        /// <returns></returns>
        public override bool ModifyBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                oCn.BeginTran();
                // HLinkTime and HNextLinkDate are strings in omodel and are written as quoted
                // text. HMaker, HBillNo, HExplanation, HInnerBillNo and both source keys are not
                // updated. Unlike AddBill, this method writes no status to Crm_SellChanceBillMain.
                oCn.RunProc("UpDate Crm_LinkNoteBillMain set   HDate = '" + omodel.HDate.ToShortDateString() + "'"
                    + ",HConText = '" + SqlText(omodel.HConText) + "'"
                    + ",HManager ='" + SqlText(omodel.HManager) + "'"
                    + ",HCusID = " + omodel.HCusID
                    + ",HLinkManID = " + omodel.HLinkManID
                    + ",HLinkType ='" + SqlText(omodel.HLinkType) + "'"
                    + ",HLinkTime ='" + SqlText(omodel.HLinkTime) + "'"
                    + ",HSellStatus = '" + SqlText(omodel.HSellStatus) + "'"
                    + ",HCusStatus = '" + SqlText(omodel.HCusStatus) + "'"
                    + ",HNextLinkDate = '" + SqlText(omodel.HNextLinkDate) + "'"
                    + ",HDescription = '" + SqlText(omodel.HDescription) + "'"
                    + ",HYear=" + omodel.HYear
                    + ",HPeriod=" + omodel.HPeriod
                    + ",HRemark='" + SqlText(omodel.HRemark)
                    + "',HUpDater='" + SqlText(ClsPub.CurUserName)
                    + "',HUpDateDate=getdate() where HInterID=" + lngBillKey);
                // DeleteRelation runs inside the try block before Commit, so an exception from it
                // rolls back the update too. Its sReturn text is then overwritten by the success
                // message.
                DeleteRelation(ref sReturn, lngBillKey);
                sReturn = "修改单据成功！";
                oCn.Commit();
                return true;
            }
            catch (Exception e)
            {
                sReturn = e.Message;
                oCn.RollBack();
                throw e;
            }
        }

        #region AddBill 新增单据
        /// <summary>
        /// 新增单据
        /// </summary>
        /// <returns></returns>
        public override bool AddBill(ref string sReturn)
        {

            try
            {
                // The key is generated before the transaction starts, so omodel.HInterID changes
                // even when the insert fails.
                omodel.HInterID = ClsPub.CreateBillID(BillType, ref  ClsPub.sExeReturnInfo);
                // A maker name already set on omodel is kept. Only a value that isStrNull turns
                // into an empty string is replaced by the current user.
                if (ClsPub.isStrNull(omodel.HMaker) == "")
                {
                    omodel.HMaker = ClsPub.CurUserName;
                }
                oCn.BeginTran();
                // HSourceInterID and HSourceEntryID are written inside quotes, unlike HCusID and
                // HLinkManID, which are appended bare. HMakeDate comes from getdate() on the
                // database side.
                oCn.RunProc("Insert Into Crm_LinkNoteBillMain   (HBillType,HInterID,HBillNo,HDate,HYear,HPeriod,HMaker,HMakeDate,HConText,HManager,HCusID,HLinkManID,HLinkType,HLinkTime,HSellStatus,HCusStatus,HNextLinkDate,HDescription,HExplanation,HInnerBillNo,HRemark,HSourceInterID,HSourceEntryID)  values('"
                    + BillType + "',"
                    + omodel.HInterID + ",'"
                    + SqlText(omodel.HBillNo) + "','"
                    + omodel.HDate.ToShortDateString() + "',"
                    + omodel.HYear + ","
                    + omodel.HPeriod + ",'"
                    + SqlText(omodel.HMaker) + "',getdate(),'"
                    + SqlText(omodel.HConText) + "','"
                    + SqlText(omodel.HManager) + "',"
                    + omodel.HCusID + ","
                    + omodel.HLinkManID + ",'"
                    + SqlText(omodel.HLinkType) + "','"
                    + SqlText(omodel.HLinkTime) + "','"
                    + SqlText(omodel.HSellStatus) + "','"
                    + SqlText(omodel.HCusStatus) + "','"
                    + SqlText(omodel.HNextLinkDate) + "','"
                    + SqlText(omodel.HDescription) + "','"
                    + SqlText(omodel.HExplanation) + "','"
                    + SqlText(omodel.HInnerBillNo) + "','"
                    + SqlText(omodel.HRemark) + "','"
                    + omodel.HSourceInterID + "','"
                    + omodel.HSourceEntryID + "') ");
                // This update runs in the same transaction as the insert, so if it fails, the new
                // contact record is rolled back with it. If HSourceInterID matches no row, the
                // update changes nothing and the insert still commits.
                oCn.RunProc("update Crm_SellChanceBillMain set HSellStatus='" + SqlText(omodel.HSellStatus) + "' where HInterID=" + omodel.HSourceInterID + "");
                sReturn = "新增单据成功！";
                oCn.Commit();
                return true;
            }
            catch (Exception e)
            {
                sReturn = e.Message;
                oCn.RollBack();
                throw e;

            }
            
        }
        #endregion

        #region ShowBill 显示单据
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                DataSet DsTemp = new DataSet();
                DsTemp = oCn.RunProcReturn("Select * from Crm_LinkNoteBillMain Where HInterID=" + lngBillKey, "Crm_LinkNoteBillMain");
                if (DsTemp.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                // Values are copied onto the existing omodel, so fields not read here, such as
                // HExplanation and HInnerBillNo, keep their earlier values.
                omodel.HInterID = ClsPub.isLong(DsTemp.Tables[0].Rows[0]["HInterID"]);
                omodel.HBillNo = ClsPub.isStrNull(DsTemp.Tables[0].Rows[0]["HBillNo"]);
                omodel.HDate = ClsPub.isDate(DsTemp.Tables[0].Rows[0]["HDate"]);
                omodel.HYear = ClsPub.isLong(DsTemp.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(DsTemp.Tables[0].Rows[0]["HPeriod"]);
                omodel.HRemark = ClsPub.isStrNull(DsTemp.Tables[0].Rows[0]["HRemark"]);
                omodel.HConText = ClsPub.isStrNull(DsTemp.Tables[0].Rows[0]["HConText"]);
                omodel.HManager = ClsPub.isStrNull(DsTemp.Tables[0].Rows[0]["HManager"]);
                omodel.HCusID = ClsPub.isLong(DsTemp.Tables[0].Rows[0]["HCusID"]);
                omodel.HLinkManID = ClsPub.isLong(DsTemp.Tables[0].Rows[0]["HLinkManID"]);
                omodel.HLinkType = ClsPub.isStrNull(DsTemp.Tables[0].Rows[0]["HLinkType"]);
                // HLinkTime passes through isDate and ToShortDateString, so any stored time of day
                // is dropped and the text follows the current culture's short date format.
                // HNextLinkDate below is handled the same way.
                omodel.HLinkTime = ClsPub.isDate(DsTemp.Tables[0].Rows[0]["HLinkTime"]).ToShortDateString();
                omodel.HSellStatus = ClsPub.isStrNull(DsTemp.Tables[0].Rows[0]["HSellStatus"]);
                omodel.HCusStatus = ClsPub.isStrNull(DsTemp.Tables[0].Rows[0]["HCusStatus"]);
                omodel.HNextLinkDate = ClsPub.isDate(DsTemp.Tables[0].Rows[0]["HNextLinkDate"]).ToShortDateString();
                omodel.HDescription = ClsPub.isStrNull(DsTemp.Tables[0].Rows[0]["HDescription"]);
                // These are the source keys that AddBill wrote; ModifyBill never changes them.
                omodel.HSourceInterID = ClsPub.isLong(DsTemp.Tables[0].Rows[0]["HSourceInterID"]);
                omodel.HSourceEntryID = ClsPub.isLong(DsTemp.Tables[0].Rows[0]["HSourceEntryID"]);
                // Audit columns use ToString().Trim(), so a database null becomes an empty string.
                omodel.HMaker = DsTemp.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = DsTemp.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = DsTemp.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = DsTemp.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HBackDate = DsTemp.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = DsTemp.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = DsTemp.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = DsTemp.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HCloseDate = DsTemp.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = DsTemp.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HDeleteDate = DsTemp.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = DsTemp.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception e)
            {
                sReturn = e.Message;
                throw e;
            }
        }
        /// <summary>
        /// 显示机会中的客户等信息
        /// </summary>
        /// <param name="lngBillKey"></param>
        /// <param name="sReturn"></param>
        /// <returns></returns>
        public DataSet ShowBillMainBySource(long lngBillKey, ref string sReturn)
        {
            try
            {
                DataSet DsTemp = new DataSet();
                // The query reads the view rather than the table. It matches on the key passed in,
                // which is a Crm_SellChanceBillMain key and not a contact-record key.
                DsTemp = oCn.RunProcReturn("Select * from h_v_Crm_SellChanceBillMain Where HInterID=" + lngBillKey, "h_v_Crm_SellChanceBillMain");
                // The null check covers RunProcReturn returning no DataSet, but Tables[0] is still
                // expected to exist.
                if (DsTemp == null || DsTemp.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return null;
                }
                sReturn = "显示单据成功！";
                return DsTemp;
            }
            catch (Exception e)
            {
                sReturn = e.Message;
                // The exception is not rethrown: its message goes to sReturn and null is returned,
                // the same result as a missing row. Callers can tell the two cases apart only by
                // the sReturn text.
                return null;
            }
        }

        #endregion
    }
}
