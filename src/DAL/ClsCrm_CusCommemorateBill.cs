/*
 * Stores customer anniversary bills in Crm_CusCommemorateBillMain. The constructor sets the table
 * names, the report title and bill type 4003 for the base class. AddBill and ModifyBill build SQL
 * text from the shared omodel fields and run it inside a transaction on oCn. ShowBill reads one
 * row back into omodel. Callers fill omodel before AddBill or ModifyBill and read it after
 * ShowBill, so one instance carries the data both ways.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Model;
using Pub_Class;
using Pub_Control;

namespace DAL
{
    public class ClsCrm_CusCommemorateBill : DBUtility.ClsXt_BaseBill
    {
        public ClsCrm_CusCommemorateBillMain omodel = new ClsCrm_CusCommemorateBillMain();
        public List<ClsCrm_CusCommemorateBillSub> DetailColl = new List<ClsCrm_CusCommemorateBillSub>();
        public ClsCrm_CusCommemorateBill()
        {
            MvarItemKeySub = "Crm_CusCommemorateBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Crm_CusCommemorateBillMain";
            MvarItemKeySubForWeb = "";
            MvarItemKeyForWeb = "h_v_Crm_CusCommemorateBillMain";
            MvarReportTitle = "客户纪念日";
            // BillType is passed to CreateBillID in AddBill and also written into the HBillType
            // column of each new row.
            BillType = "4003";
        }
        ~ClsCrm_CusCommemorateBill()
        {
            // The finalizer only drops the reference to the detail list; it releases nothing on
            // oCn.
            DetailColl = null;
        }

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string SqlText(string sValue)
        {
            // Doubling each single quote keeps a value inside its quoted SQL literal; for example
            // it's becomes it''s. A null becomes an empty string, so null text fields are stored
            // as ''.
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
                // HCusID, HLinkManID, HYear and HPeriod are appended without quotes, and HDate is
                // written in the current culture's short date form. HBillNo, HExplanation and
                // HInnerBillNo are not in this statement, so they keep the values AddBill stored.
                oCn.RunProc("UpDate Crm_CusCommemorateBillMain set   HDate = '" + omodel.HDate.ToShortDateString() + "'"
                    + ",HContext = '" + SqlText(omodel.HContext) + "'"
                    + ",HManager ='" + SqlText(omodel.HManager) + "'"
                    + ",HCusID = " + omodel.HCusID
                    + ",HLinkManID = " + omodel.HLinkManID
                    + ",HCommemorateType ='" + SqlText(omodel.HCommemorateType) + "'"
                    + ",HDateType ='" + SqlText(omodel.HDateType) + "'"
                    + ",HCommemorateDate = '" + SqlText(omodel.HCommemorateDate) + "'"
                    + ",HYear=" + omodel.HYear
                    + ",HPeriod=" + omodel.HPeriod
                    + ",HRemark='" + SqlText(omodel.HRemark)
                    + "',HUpDater='" + SqlText(ClsPub.CurUserName)
                    + "',HUpDateDate=getdate() where HInterID=" + lngBillKey);
                // DeleteRelation runs after the update and before Commit. Any exception it throws
                // reaches the catch block, which rolls back the update as well.
                DeleteRelation(ref sReturn, lngBillKey);
                // Whatever DeleteRelation wrote into sReturn is replaced by the success message.
                sReturn = "修改单据成功！";
                oCn.Commit();
                return true;
            }
            catch (Exception e)
            {
                sReturn = e.Message;
                oCn.RollBack();
                // After rollback, sReturn holds the exception message and the exception is
                // rethrown, so callers get both.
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
                // The new key is assigned to omodel before BeginTran, so omodel.HInterID changes
                // even when the insert later fails.
                omodel.HInterID = ClsPub.CreateBillID(BillType, ref  ClsPub.sExeReturnInfo);
                oCn.BeginTran();
                // HMaker is always the current user in this insert, and HMakeDate comes from the
                // database clock through getdate().
                oCn.RunProc("Insert Into Crm_CusCommemorateBillMain   (HBillType,HInterID,HBillNo,HDate,HYear,HPeriod,HMaker,HMakeDate,HContext,HManager,HCusID,HLinkManID,HCommemorateType,HDateType,HCommemorateDate,HExplanation,HInnerBillNo,HRemark)  values('"
                    + BillType + "',"
                    + omodel.HInterID + ",'"
                    + SqlText(omodel.HBillNo) + "','"
                    + omodel.HDate.ToShortDateString() + "',"
                    + omodel.HYear + ","
                    + omodel.HPeriod + ",'"
                    + SqlText(ClsPub.CurUserName) + "',getdate(),'"
                    + SqlText(omodel.HContext) + "','"
                    + SqlText(omodel.HManager) + "',"
                    + omodel.HCusID + ","
                    + omodel.HLinkManID + ",'"
                    + SqlText(omodel.HCommemorateType) + "','"
                    + SqlText(omodel.HDateType) + "','"
                    + SqlText(omodel.HCommemorateDate) + "','"
                    + SqlText(omodel.HExplanation) + "','"
                    + SqlText(omodel.HInnerBillNo) + "','"
                    + SqlText(omodel.HRemark) + "') ");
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
                DsTemp = oCn.RunProcReturn("Select * from Crm_CusCommemorateBillMain Where HInterID=" + lngBillKey, "Crm_CusCommemorateBillMain");
                if (DsTemp.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                // Values are copied onto the existing omodel, not a new instance. Any field not
                // read here, such as HExplanation or HInnerBillNo, keeps whatever value it already
                // had.
                omodel.HInterID = ClsPub.isLong(DsTemp.Tables[0].Rows[0]["HInterID"]);
                omodel.HBillNo = ClsPub.isStrNull(DsTemp.Tables[0].Rows[0]["HBillNo"]);
                omodel.HDate = ClsPub.isDate(DsTemp.Tables[0].Rows[0]["HDate"]);
                omodel.HYear = ClsPub.isLong(DsTemp.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(DsTemp.Tables[0].Rows[0]["HPeriod"]);
                omodel.HRemark = ClsPub.isStrNull(DsTemp.Tables[0].Rows[0]["HRemark"]);
                omodel.HContext = ClsPub.isStrNull(DsTemp.Tables[0].Rows[0]["HContext"]);
                omodel.HManager = ClsPub.isStrNull(DsTemp.Tables[0].Rows[0]["HManager"]);
                omodel.HCusID = ClsPub.isLong(DsTemp.Tables[0].Rows[0]["HCusID"]);
                omodel.HLinkManID = ClsPub.isLong(DsTemp.Tables[0].Rows[0]["HLinkManID"]);
                omodel.HCommemorateType = ClsPub.isStrNull(DsTemp.Tables[0].Rows[0]["HCommemorateType"]);
                omodel.HDateType = ClsPub.isStrNull(DsTemp.Tables[0].Rows[0]["HDateType"]);
                omodel.HCommemorateDate = ClsPub.isStrNull(DsTemp.Tables[0].Rows[0]["HCommemorateDate"]);
                // Audit columns are read with ToString().Trim(). A database null therefore becomes
                // an empty string, and dates become text in the current culture's format.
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
                // There is no rollback here because ShowBill opens no transaction.
                throw e;
            }
        }
        #endregion
    }
}
