/*
 * Writes and checks employee records in the Gy_Employee table over one ClsCN connection. Callers
 * fill oModel, and set HOldNumber before an edit, then call AddNew or ModifyByID. Each of these
 * builds its SQL by joining oModel's fields into text and runs it with follow-up statements inside
 * one transaction. On any failure the transaction is rolled back and the exception is rethrown.
 * HavParentCode looks for another active row with a given number and copies that row's HItemID
 * into oModel.
 */
using System;
using System.Data;
using SQLHelper;
using Pub_Class;
using DBUtility;
using Model;

namespace DAL
{
    #region 职员设置类
    /// <summary>
    /// Inherits from ClsGy_Base_Ctl. The constructor sets MvarItemKey, which names the table in the
    /// follow-up statements and in the lookup; the main insert and update name Gy_Employee
    /// directly.
    /// </summary>
    public class ClsGy_Employee_Ctl : ClsGy_Base_Ctl
    {
        /// <summary>
        /// Shared by every method. BeginTran, Commit and RollBack all act on this one object, so
        /// two saves on the same instance must not overlap.
        /// </summary>
        private ClsCN oCn = new ClsCN();
        /// <summary>
        /// Source of every value that AddNew and ModifyByID write, and target of the HItemID found
        /// by HavParentCode. The constructor replaces this initial instance with a new one.
        /// </summary>
        public ClsGy_Employee_Model oModel = new ClsGy_Employee_Model();                //初始化类
        /// <summary>
        /// Number the record had before editing. It must be set before ModifyByID, which passes it
        /// to h_p_Gy_UpdateNumber.
        /// </summary>
        public string HOldNumber;//原始编码

        public ClsGy_Employee_Ctl()
            : base()
        {
            // Used as the table name wherever statements are built from MvarItemKey. It matches
            // the table named directly in the insert and update.
            MvarItemKey = "Gy_Employee";
            MvarReportTitle = "职员设置";
            oModel = new ClsGy_Employee_Model();
        }

        /// <summary>
        /// Turns null into an empty string and doubles each single quote, so the value can sit
        /// inside a '...' literal. For example, O'Neil becomes O''Neil, and the SQL then reads
        /// 'O''Neil'.
        /// </summary>
        private static string SqlText(object sValue)
        {
            return sValue == null ? "" : sValue.ToString().Replace("'", "''");
        }

        #region 增加
        public override bool AddNew()
        {
            try
            {
                // Opened first so that the insert and the parent update are committed together or
                // not at all.
                this.oCn.BeginTran();
                // The column list and the Values list are matched by position only. A new column
                // must be added at the same place in both lists. Text and date fields are quoted
                // and passed through SqlText, numbers are added unquoted, and most bool flags
                // become 1 or 0. Four flags go through ClsPub.BoolToString instead.
                this.oCn.RunProc("Insert into Gy_Employee (HNumber,HName,HShortNumber,HEmpRate,HExamRate,HLevel,HParentID,HEndflag,HHighestPay,HOverPayRate,HStopflag,HRemark,HHelpCode,HInsuranceSubsidy,HBirthday,HGradDate,HInsuranceDate,HContractBDate,HContractEDate,HJobCardEDate,HCheckCardEDate,HStayCardEDate,HHealthCardEDate,HAge,HSalaryLev,HContractYear,HInsuranceStatus,HSignStatus,HSex,HMarr,HBlighty,HNation,HBlightyType,HGovStatus,HBloodType,HStature,HAvoird,HKnowLev,HProTitleID,HGradSchool,HEngLev,HCompLev,HSpec,HEmail,HNowAdd,HHomeAdd,HIDCard,HLinkPhone,HMobilePhone,HFax,HOldCompany,HInsuranceNo,HJobCardNo,HArchivesNo,HWorkType,HDimissionReason,HDimissionDate,HInComDate,HSignDate,HRelDate,HPostID,HDormID,HDutyID,HLeftMoneyRate,HEmpType,HPayType,HOverType,HNoBrushFlag,HShiftFlag,HStopwagesFlag,HPostalCode,HBank,HBasePay,HExamLevPostMoney,HBSTDeptID,HOtherDeduct3,HInsurance,HMedicare,HDrydock,HBankAccount,HGroupID,HDeptID,HWorkTypeID,HCTPrjID,HAddress)  Values('" + SqlText(oModel.HNumber) + "','" + SqlText(oModel.HName) + "','" + SqlText(oModel.HShortNumber) + "'," + oModel.HEmpRate.ToString() + "," + oModel.HExamRate.ToString() + "," + oModel.HLevel + "," + oModel.HParentID + "," + Convert.ToString(oModel.HEndflag ? 1 : 0) + "," + oModel.HHighestPay.ToString() + "," + oModel.HOverPayRate.ToString() + "," + Convert.ToString(oModel.HStopflag ? 1 : 0) + ",'" + SqlText(oModel.HRemark) + "','" + SqlText(oModel.HHelpCode) + "'," + oModel.HInsuranceSubsidy.ToString() + ",'" + SqlText(oModel.HBirthDay) + "','" + SqlText(oModel.HGradDate) + "','" + SqlText(oModel.HInsuranceDate) + "','" + SqlText(oModel.HContractBDate) + "','" + SqlText(oModel.HContractEDate) + "','" + SqlText(oModel.HJobCardEDate) + "','" + SqlText(oModel.HCheckCardEDate) + "','" + SqlText(oModel.HStayCardEDate) + "','" + SqlText(oModel.HHealthCardEDate) + "'," + oModel.HAge.ToString() + ",'" + SqlText(oModel.HSalaryLev) + "'," + oModel.HContractYear.ToString() + "," + Convert.ToString(oModel.HInsuranceStatus ? 1 : 0) + "," + Convert.ToString(oModel.HSignStatus ? 1 : 0) + ",'" + SqlText(oModel.HSex) + "','" + SqlText(oModel.HMarr) + "','" + SqlText(oModel.HBlighty) + "','" + SqlText(oModel.HNation) + "','" + SqlText(oModel.HBlightyType) + "','" + SqlText(oModel.HGovStatus) + "','" + SqlText(oModel.HBloodType) + "','" + SqlText(oModel.HStature) + "','" + SqlText(oModel.HAvoird) + "','" + SqlText(oModel.HKnowLev) + "','" + SqlText(oModel.HProTitleID) + "','" + SqlText(oModel.HGradSchool) + "','" + SqlText(oModel.HEngLev) + "','" + SqlText(oModel.HCompLev) + "','" + SqlText(oModel.HSpec) + "','" + SqlText(oModel.HEmail) + "','" + SqlText(oModel.HNowAdd) + "','" + SqlText(oModel.HHomeAdd) + "','" + SqlText(oModel.HIDCard) + "','" + SqlText(oModel.HLinkPhone) + "','" + SqlText(oModel.HMobilePhone) + "','" + SqlText(oModel.HFax) + "','" + SqlText(oModel.HOldCompany) + "','" + SqlText(oModel.HInsuranceNo) + "','" + SqlText(oModel.HJobCardNo) + "','" + SqlText(oModel.HArchivesNo) + "','" + SqlText(oModel.HWorkType) + "','" + SqlText(oModel.HDimissionReason) + "','" + SqlText(oModel.HDimissionDate) + "','" + SqlText(oModel.HInComDate) + "','" + SqlText(oModel.HSignDate) + "','" + SqlText(oModel.HRelDate) + "'," + oModel.HPostID.ToString() + "," + oModel.HDormID.ToString() + "," + oModel.HDutyID.ToString() + "," + oModel.HLeftMoneyRate.ToString() + ",'" + SqlText(oModel.HEmpType) + "','" + SqlText(oModel.HPayType) + "'," + ClsPub.BoolToString(oModel.HOverType) + "," + ClsPub.BoolToString(oModel.HNoBrushFlag) + "," + ClsPub.BoolToString(oModel.HShiftFlag) + "," + ClsPub.BoolToString(oModel.HStopwagesFlag) + ",'" + SqlText(oModel.HPostalCode) + "','" + SqlText(oModel.HBank) + "'," + oModel.HBasePay.ToString() + "," + oModel.HExamLevPostMoney.ToString() + ",'" + SqlText(oModel.HBSTDeptID) + "'," + oModel.HOtherDeduct3.ToString() + "," + oModel.HInsurance.ToString() + "," + oModel.HMedicare.ToString() + "," + oModel.HDrydock.ToString() + ",'" + SqlText(oModel.HBankAccount) + "'," + oModel.HGroupID.ToString() + "," + oModel.HDeptID.ToString() + "," + oModel.HWorkTypeID.ToString() + "," + oModel.HCTPrjID.ToString() + ",'" + SqlText(oModel.HAddress) + "')");

                // Sets HEndflag to 0 on the row whose HItemID equals the new record's HParentID.
                // The result text from this call is written to the shared ClsPub.sExeReturnInfo.
                this.oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID, ref ClsPub.sExeReturnInfo);
                this.oCn.Commit();
                return true;
            }
            catch (Exception myEx)
            {
                // Undoes every statement already run in this transaction. The exception is then
                // rethrown, so the method either returns true or throws; it never returns false.
                this.oCn.RollBack();
                throw myEx;
            }
        }

        #endregion

        #region 修改
        /// <summary>
        /// Overwrites every listed column of the row whose HItemID is sItemID with oModel's values.
        /// It then renumbers through the procedure and clears the parent's HEndflag, all in one
        /// transaction.
        /// </summary>
        public override bool ModifyByID(long sItemID)
        {
            try
            {
                this.oCn.BeginTran();
                // Only the row matching sItemID changes; if no row matches, nothing is updated at
                // this step. HGroupID, HWorkTypeID, HCTPrjID and HDeptID are put inside quotes
                // here, while the insert adds them unquoted.
                this.oCn.RunProc("Update Gy_Employee set  HNumber='" + SqlText(this.oModel.HNumber) + "',HName='" + SqlText(this.oModel.HName) + "',HShortNumber='" + SqlText(this.oModel.HShortNumber) + "',HLevel=" + this.oModel.HLevel + ",HEmpRate=" + this.oModel.HEmpRate + ",HExamRate=" + this.oModel.HExamRate + ",HBasePay=" + this.oModel.HBasePay + ",HParentID=" + this.oModel.HParentID + ",HEndflag=" + Convert.ToString(oModel.HEndflag ? 1 : 0) + ",HStopflag=" + Convert.ToString(this.oModel.HStopflag ? 1 : 0) + ",HNoBrushFlag=" + Convert.ToString(oModel.HNoBrushFlag ? 1 : 0) + ",HOverType=" + Convert.ToString(oModel.HOverType ? 1 : 0) + ",HShiftFlag=" + Convert.ToString(oModel.HShiftFlag ? 1 : 0) + ",HStopwagesFlag=" + Convert.ToString(oModel.HStopwagesFlag ? 1 : 0) + ",HRemark='" + SqlText(this.oModel.HRemark) + "',HEmpType='" + SqlText(this.oModel.HEmpType) + "',HPayType='" + SqlText(this.oModel.HPayType) + "',HHelpCode='" + SqlText(this.oModel.HHelpCode) + "',HAge=" + oModel.HAge.ToString() + ",HSalaryLev='" + SqlText(oModel.HSalaryLev) + "',HContractYear=" + oModel.HContractYear.ToString() + ",HInsuranceStatus=" + Convert.ToString(oModel.HInsuranceStatus ? 1 : 0) + ",HSignStatus=" + Convert.ToString(oModel.HSignStatus ? 1 : 0) + ",HBirthday='" + SqlText(oModel.HBirthDay) + "',HGradDate='" + SqlText(oModel.HGradDate) + "',HInsuranceDate='" + SqlText(oModel.HInsuranceDate) + "',HContractBDate='" + SqlText(oModel.HContractBDate) + "',HContractEDate='" + SqlText(oModel.HContractEDate) + "',HJobCardEDate='" + SqlText(oModel.HJobCardEDate) + "',HCheckCardEDate='" + SqlText(oModel.HCheckCardEDate) + "',HStayCardEDate='" + SqlText(oModel.HStayCardEDate) + "',HHealthCardEDate='" + SqlText(oModel.HHealthCardEDate) + "',HSex='" + SqlText(oModel.HSex) + "',HMarr='" + SqlText(oModel.HMarr) + "',HBlighty='" + SqlText(oModel.HBlighty) + "',HNation='" + SqlText(oModel.HNation) + "',HBlightyType='" + SqlText(oModel.HBlightyType) + "',HGovStatus='" + SqlText(oModel.HGovStatus) + "',HBloodType='" + SqlText(oModel.HBloodType) + "',HStature='" + SqlText(oModel.HStature) + "',HAvoird='" + SqlText(oModel.HAvoird) + "',HKnowLev='" + SqlText(oModel.HKnowLev) + "',HProTitleID='" + SqlText(oModel.HProTitleID) + "',HGradSchool='" + SqlText(oModel.HGradSchool) + "',HEngLev='" + SqlText(oModel.HEngLev) + "',HCompLev='" + SqlText(oModel.HCompLev) + "',HSpec='" + SqlText(oModel.HSpec) + "',HEmail='" + SqlText(oModel.HEmail) + "',HNowAdd='" + SqlText(oModel.HNowAdd) + "',HHomeAdd='" + SqlText(oModel.HHomeAdd) + "',HIDCard='" + SqlText(oModel.HIDCard) + "',HPostalCode='" + SqlText(oModel.HPostalCode) + "',HLinkPhone='" + SqlText(oModel.HLinkPhone) + "',HMobilePhone='" + SqlText(oModel.HMobilePhone) + "',HFax='" + SqlText(oModel.HFax) + "',HOldCompany='" + SqlText(oModel.HOldCompany) + "',HInsuranceNo='" + SqlText(oModel.HInsuranceNo) + "',HJobCardNo='" + SqlText(oModel.HJobCardNo) + "',HArchivesNo='" + SqlText(oModel.HArchivesNo) + "',HDimissionReason='" + SqlText(oModel.HDimissionReason) + "',HDimissionDate='" + SqlText(oModel.HDimissionDate) + "',HRelDate='" + SqlText(oModel.HRelDate) + "',HInComDate='" + SqlText(oModel.HInComDate) + "',HSignDate='" + SqlText(oModel.HSignDate) + "',HPostID =" + oModel.HPostID.ToString() + ",HDutyID =" + oModel.HDutyID.ToString() + ",HDormID =" + oModel.HDormID.ToString() + ",HBank='" + SqlText(oModel.HBank) + "',HBankAccount='" + SqlText(oModel.HBankAccount) + "',HGroupID='" + oModel.HGroupID + "',HInsurance=" + oModel.HInsurance.ToString() + ",HInsuranceSubsidy=" + oModel.HInsuranceSubsidy.ToString() + ",HOtherDeduct3=" + oModel.HOtherDeduct3.ToString() + ",HMedicare=" + oModel.HMedicare.ToString() + ",HDrydock=" + oModel.HDrydock.ToString() + ",HWorkType='" + SqlText(oModel.HWorkType) + "',HWorkTypeID='" + oModel.HWorkTypeID.ToString() + "',HHighestPay=" + oModel.HHighestPay.ToString() + ",HOverPayRate=" + oModel.HOverPayRate.ToString() + ",HLeftMoneyRate=" + oModel.HLeftMoneyRate.ToString() + ",HCTPrjID='" + oModel.HCTPrjID.ToString() + "',HExamLevPostMoney=" + oModel.HExamLevPostMoney + ",HBSTDeptID='" + SqlText(oModel.HBSTDeptID.ToString()) + "',HAddress='" + SqlText(oModel.HAddress) + "',HDeptID= '" + oModel.HDeptID + "' Where HItemID=" + sItemID);
                // Runs after the row update. It passes the table name and the new and old numbers,
                // each with a trailing dot. For example, HNumber "0102" and HOldNumber "0101" are
                // sent as '0102.' and '0101.'. If HOldNumber is null, SqlText sends just '.'.
                this.oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + SqlText(this.oModel.HNumber) + ".','" + SqlText(HOldNumber) + ".'", ref ClsPub.sExeReturnInfo);
                // Same parent update as in AddNew. HParentID may have changed in this edit, so the
                // new parent's row is the one updated.
                this.oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID, ref ClsPub.sExeReturnInfo);
                // Committing here makes the row update, the renumbering and the parent flag change
                // permanent together.
                this.oCn.Commit();
                return true;
            }
            catch (Exception myEx)
            {
                // Discards the update, the renumbering and the parent change together before the
                // exception is passed on.
                this.oCn.RollBack();
                throw myEx;
            }
        }
        #endregion

        #region 判断编号是否存在
        /// <summary>
        /// Returns true when some other row has number sCode and HStopflag=0. The row with sItemID
        /// is excluded, so a record does not match its own number when edited. Rows with a nonzero
        /// HStopflag are ignored. For example, editing row 5 to "01" while active row 7 has "01"
        /// returns true.
        /// </summary>
        public override bool HavParentCode(string sCode, long sItemID)
        {
            try
            {
                // No transaction is opened here; this is a plain read on the shared connection.
                DataSet sDataSet = this.oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + SqlText(sCode) + "' and HItemID<>" + sItemID, MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (sDataSet.Tables[0].Rows.Count == 0) return false;
                // Only the first match is read, and its ID overwrites oModel.HItemID. In the
                // example above, oModel.HItemID becomes 7, so a caller that keeps the edited
                // record's ID in oModel must save it first.
                this.oModel.HItemID = Convert.ToInt64(sDataSet.Tables[0].Rows[0]["HItemID"]);
                return true;
            }
            catch (Exception myEx)
            {
                // Errors go straight to the caller; nothing needs undoing because only a select
                // was run.
                throw myEx;
            }
        }
        #endregion
    }
    #endregion
}
