/*
 * Writes rows of the Gy_Dweller table from the public oModel field: AddNew inserts a row,
 * ModifyByID overwrites one by HItemID, and HavParentCode looks for another active row with a
 * given code. Beyond the shared code, name, level, flag and remark columns, each record carries
 * personal details such as sex, ID card, phones, addresses and several dates. Every one of these
 * details is sent as quoted text through SqlText, dates included. Both writes run between
 * oCn.BeginTran and Commit, call RollBack and rethrow on any exception, and clear HEndflag on the
 * parent row named by oModel.HParentID.
 */
using System;
using System.Data;
using DBUtility;
using Pub_Class;

namespace DAL
{
    /// <summary>
    /// 居民设置类
    /// 代码规则:主营类，如学校对象，代码为“01”；对学校对象再细分，如大学、小学，相应编制代码为“0101”，“0102”
    /// 开发要求：代码编号、层次、末级标志、停用标志是系统参数控制的，不要出现在录入界面。
    /// </summary>
    public class ClsGy_Dweller_Ctl : ClsGy_Base_Ctl
    {
        private SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
        public Model.ClsGy_Dweller_Model oModel = new Model.ClsGy_Dweller_Model();
        /// <summary>
        /// Must hold the row's previous code before ModifyByID runs; a null value is concatenated
        /// as an empty string, so the procedure receives '.'.
        /// </summary>
        public string HOldNumber;
        public ClsGy_Dweller_Ctl()
        {
            this.MvarItemKey = "Gy_Dweller";
            this.MvarReportTitle = "居民设置";
            oModel = new Model.ClsGy_Dweller_Model();
        }

        private static string SqlText(string sValue)
        {
            // Doubles single quotes, e.g. a'b becomes a''b, so each value stays inside its quoted
            // literal.
            return sValue == null ? null : sValue.Replace("'", "''");
        }

        public override bool AddNew()
        {
            try
            {
                oCn.BeginTran();
                // The column list and the Values list must stay in the same order, 28 entries
                // each; adding a column means inserting both its name and its value at the
                // matching position. Date-like fields such as HBirthDay are inserted as quoted
                // text, so the database converts them.
                oCn.RunProc("Insert into " + this.MvarItemKey + "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark,HMakeTime,HSex,HIDCard,HBirthDay,HLinkPhone,HMobilePhone,HEmail,HBank,HBankAccount,HContactDate,HMarr,HHomeAdd,HNowAdd,HKnowLev,HBlightyType,HGovStatus,HNation,HBlighty,HMadeDate)" +
                    "  Values('" + SqlText(this.oModel.HNumber) + "','" + SqlText(this.oModel.HName) + "','" + SqlText(this.oModel.HHelpCode) + "','" + SqlText(this.oModel.HShortNumber) + "'," + this.oModel.HParentID.ToString() + "," + this.oModel.HLevel.ToString() + "," +
                    Convert.ToString(this.oModel.HEndFlag ? 1 : 0) + "," + Convert.ToString(this.oModel.HStopflag ? 1 : 0) + ",'" + SqlText(this.oModel.HRemark) + "','" + SqlText(oModel.HMakeTime) + "','" + SqlText(oModel.HSex) + "','" + SqlText(oModel.HIDCard) + "','" +
                    SqlText(oModel.HBirthDay) + "','" + SqlText(oModel.HLinkPhone) + "','" + SqlText(oModel.HMobilePhone) + "','" + SqlText(oModel.HEmail) + "','" + SqlText(oModel.HBank) + "','" + SqlText(oModel.HBankAccount) + "','" + SqlText(oModel.HContactDate) + "','" + SqlText(oModel.HMarr) + "','" + SqlText(oModel.HHomeAdd) + "','" +
                    SqlText(oModel.HNowAdd) + "','" + SqlText(oModel.HKnowLev) + "','" + SqlText(oModel.HBlightyType) + "','" + SqlText(oModel.HGovStatus) + "','" + SqlText(oModel.HNation) + "','" + SqlText(oModel.HBlighty) + "','" + SqlText(oModel.HMadeDate) + "')", ref ClsPub.sExeReturnInfo);

                // With HParentID 12 this runs Update Gy_Dweller set HEndflag=0 where HItemID=12,
                // clearing the parent's end flag after a child is inserted.
                oCn.RunProc("Update " + this.MvarItemKey + " set HEndflag=0 where HItemID=" + this.oModel.HParentID, ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (Exception ex)
            {
                oCn.RollBack();
                throw ex;
            }
        }

        public override bool ModifyByID(Int64 sItemID)
        {
            try
            {
                oCn.BeginTran();
                // Overwrites every listed column from oModel, so a field the caller did not fill
                // replaces the stored value with its default. The HEmail column name is split
                // across two string literals, so edit both pieces together.
                oCn.RunProc("Update " + this.MvarItemKey + " set " +
                    " HNumber='" + SqlText(this.oModel.HNumber) + "',HName='" + SqlText(this.oModel.HName) + "',HShortNumber='" + SqlText(this.oModel.HShortNumber) + "',HHelpCode='" + SqlText(this.oModel.HHelpCode) + "',HLevel=" + this.oModel.HLevel.ToString() + ",HParentID=" + this.oModel.HParentID.ToString() + ",HEndflag=" + Convert.ToString(this.oModel.HEndFlag ? 1 : 0) + ",HStopflag=" + Convert.ToString(this.oModel.HStopflag ? 1 : 0) +
                    ",HMakeTime='" + SqlText(oModel.HMakeTime) + "',HSex='" + SqlText(oModel.HSex) + "',HIDCard='" + SqlText(oModel.HIDCard) + "',HBirthDay='" + SqlText(oModel.HBirthDay) + "',HLinkPhone='" + SqlText(oModel.HLinkPhone) + "',HMobilePhone='" + SqlText(oModel.HMobilePhone) + "',HEmai" +
                    "l='" + SqlText(oModel.HEmail) + "',HBank='" + SqlText(oModel.HBank) + "',HBankAccount='" + SqlText(oModel.HBankAccount) + "',HContactDate='" + SqlText(oModel.HContactDate) + "',HMarr='" + SqlText(oModel.HMarr) + "',HHomeAdd='" + SqlText(oModel.HHomeAdd) + "',HNowAdd='" + SqlText(oModel.HNowAdd) +
                    "',HKnowLev='" + SqlText(oModel.HKnowLev) + "',HBlightyType='" + SqlText(oModel.HBlightyType) + "',HGovStatus='" + SqlText(oModel.HGovStatus) + "',HNation='" + SqlText(oModel.HNation) + "',HBlighty='" + SqlText(oModel.HBlighty) + "',HMadeDate='" + SqlText(oModel.HMadeDate) + "',HRemark= '" + SqlText(this.oModel.HRemark) + "'" +
                    " Where HItemID=" + sItemID, ref ClsPub.sExeReturnInfo);
                // Called after the row update with the table key and the new and old codes, each
                // given a trailing period: new 0203 and old 0201 become '0203.' and '0201.'.
                oCn.RunProc("exec h_p_Gy_UpdateNumber '" + this.MvarItemKey + "','" + SqlText(this.oModel.HNumber) + ".','" + SqlText(this.HOldNumber) + ".'", ref ClsPub.sExeReturnInfo);
                // Clears the end flag on the parent now named by oModel.HParentID, within the same
                // BeginTran and Commit span.
                oCn.RunProc("Update " + this.MvarItemKey + " set HEndflag=0 where HItemID=" + this.oModel.HParentID, ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (Exception ex)
            {
                oCn.RollBack();
                throw ex;
            }
        }

        public override bool HavParentCode(string sCode, Int64 sItemID)
        {
            try
            {
                // Matches only active rows (HStopflag=0) other than sItemID, so editing a row does
                // not find its own code; e.g. sCode 0101 with sItemID 9 looks for a different row
                // coded 0101.
                DataSet Ds = oCn.RunProcReturn("Select * from " + this.MvarItemKey + " Where HStopflag=0 and HNumber='" + SqlText(sCode) + "' and HItemID<>" + sItemID, this.MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (Ds.Tables[0].Rows.Count == 0) return false;
                // A match overwrites oModel.HItemID with the found row's id, replacing whatever id
                // the caller had placed there.
                this.oModel.HItemID = Convert.ToInt64(Ds.Tables[0].Rows[0]["HItemID"]);
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
