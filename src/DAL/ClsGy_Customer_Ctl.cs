/*
 * Saves customer records in the Gy_Customer table and checks for number clashes, with the same
 * pattern as the other basic-data controls. A caller fills the public oModel, and sets HOldNumber
 * before an edit, then calls AddNew or ModifyByID. Each of those builds one long SQL statement
 * from the model's fields and runs it with its follow-up statements in a single transaction on
 * oCn. An exception rolls back the whole transaction and is thrown again. HavParentCode reads the
 * table and writes the id of a clashing row back into oModel.
 */
using System;
using SQLHelper;
using Model;
using DBUtility;
using System.Data;
using System.Windows.Forms;
using Pub_Class;

namespace DAL
{
    public class ClsGy_Customer_Ctl:ClsGy_Base_Ctl
    {
        /// <summary>
        /// A private connection per instance; every statement in a method joins the transaction
        /// begun on it.
        /// </summary>
        private SQLHelper.ClsCN oCn = new ClsCN();

        /// <summary>
        /// The record a write method saves; the constructor replaces it with a fresh empty model,
        /// and HavParentCode overwrites its HItemID.
        /// </summary>
        public ClsGy_Customer_Model oModel = new ClsGy_Customer_Model();
        /// <summary>
        /// The number before editing; ModifyByID needs it for the renumbering procedure, so set it
        /// before calling.
        /// </summary>
        public string  HOldNumber;
        public ClsGy_Customer_Ctl()
        {
            MvarItemKey = "Gy_Customer";
            MvarReportTitle = "客户设置";
            oModel = new ClsGy_Customer_Model();
        }

        /// <summary>
        /// Doubles single quotes so text stays inside its SQL literal, e.g. O'Neil becomes O''Neil;
        /// a null value ends up as '' once concatenated.
        /// </summary>
        private static string SqlText(string sValue)
        {
            return sValue == null ? null : sValue.Replace("'", "''");
        }

        public override bool AddNew()
        {
            
            try
            {
                oCn.BeginTran();
                // The column list and the value list must stay in the same order, 41 entries each,
                // so a new column goes in at the same position in both. Text fields are escaped
                // and quoted. Ids, rates, credit figures and the date fields are appended unquoted
                // with ToString. The two flags become 1 or 0.
                oCn.RunProc("Insert into " + this.MvarItemKey + "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark,HShortName,HAddress,HLinkMan,HLinkPhone,HMobilePhone,HFax,HPostalCode,HEmail,HBank,HBankAccount,HTaxNum,HTaxRate,HCountry,HCorMan,HEnglishName,HEnglishAddress,HCurID,HSSID,HAreaID,HCusStatus,HEmpID,HCreditDate,HCreditRatingDate,HMaxCreditRatingDate,HMonthUseQty,HForecastCreditRating,HCreditLevelID,HCountAccrualRating,HSubsidyAccrualRating,HCreditRating,HMaxCreditRating,HCusTypeID)  Values('" + SqlText(this.oModel.HNumber) + "','" + SqlText(this.oModel.HName) + "','" + SqlText(this.oModel.HHelpCode) + "','" + SqlText(this.oModel.HShortNumber) + "'," + this.oModel.HParentID.ToString() + ", " + this.oModel.HLevel.ToString() + "," + Convert.ToString((this.oModel.HEndFlag == true ? 1 : 0)) + "," + Convert.ToString((this.oModel.HStopflag == true ? 1 : 0)) + ",'" + SqlText(this.oModel.HRemark) + "','" + SqlText(this.oModel.HShortName) + "','" + SqlText(this.oModel.HAddress) + "','" + SqlText(this.oModel.HLinkMan) + "','" + SqlText(this.oModel.HLinkPhone) + "','" + SqlText(this.oModel.HMobilePhone) + "','" + SqlText(this.oModel.HFax) + "','" + SqlText(this.oModel.HPostalCode) + "','" + SqlText(this.oModel.HEmail) + "','" + SqlText(this.oModel.HBank) + "','" + SqlText(this.oModel.HBankAccount) + "','" + SqlText(this.oModel.HTaxNum) + "'," + this.oModel.HTaxRate.ToString() + ",'" + SqlText(this.oModel.HCountry) + "','" + SqlText(this.oModel.HCorMan) + "','" + SqlText(this.oModel.HEnglishName) + "','" + SqlText(this.oModel.HEnglishAddress) + "'," + this.oModel.HCurID.ToString() + "," + this.oModel.HSSID.ToString() + "," + this.oModel.HAreaID.ToString() + ",'" + SqlText(this.oModel.HCusStatus) + "'," + this.oModel.HEmpID.ToString() + "," + this.oModel.HCreditDate.ToString() + "," + this.oModel.HCreditRatingDate.ToString() + "," + this.oModel.HMaxCreditRatingDate.ToString() + "," + this.oModel.HMonthUseQty.ToString() + "," + this.oModel.HForecastCreditRating.ToString() + "," + this.oModel.HCreditLevelID.ToString() + "," + this.oModel.HCountAccrualRating.ToString() + "," + this.oModel.HSubsidyAccrualRating.ToString() + "," + this.oModel.HCreditRating.ToString() + "," + this.oModel.HMaxCreditRating.ToString() +", "+ this.oModel.HCusTypeID.ToString() +")", ref ClsPub.sExeReturnInfo);
                // Inside the same transaction, marks the parent row as no longer an end node; a
                // HParentID that matches no row updates nothing.
                oCn.RunProc("Update " + this.MvarItemKey + " set HEndflag=0 where HItemID=" + this.oModel.HParentID, ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (Exception e)
            {
                // Undoes the insert and the parent flag together, so neither is kept on its own.
                oCn.RollBack();
                throw e;
            }
        }

        public override bool ModifyByID(long sItemID)
        {

            try
            {
                oCn.BeginTran();
                // Sets every editable column from oModel on the row with sItemID; oModel.HItemID
                // is not used here, so the id passed in decides which row changes.
                oCn.RunProc("Update " + this.MvarItemKey + " set  HNumber='" + SqlText(this.oModel.HNumber) + "',HName='" + SqlText(this.oModel.HName) + "',HShortNumber='" + SqlText(this.oModel.HShortNumber) + "',HParentID=" + this.oModel.HParentID.ToString() + ",HLevel=" + this.oModel.HLevel.ToString() +",HEndflag=" + Convert.ToString((this.oModel.HEndFlag == true ? 1 : 0)) + ",HStopflag=" + Convert.ToString((this.oModel.HStopflag == true ? 1 : 0)) + ",HRemark= '" + SqlText(this.oModel.HRemark) + "',HHelpCode='" + SqlText(this.oModel.HHelpCode) + "',HShortName='" + SqlText(this.oModel.HShortName) + "',HAddress='" + SqlText(this.oModel.HAddress) + "',HLinkMan='" + SqlText(this.oModel.HLinkMan) + "',HLinkPhone='" + SqlText(this.oModel.HLinkPhone) + "',HMobilePhone='" + SqlText(this.oModel.HMobilePhone) + "',HFax='" + SqlText(this.oModel.HFax) + "',HPostalCode='" + SqlText(this.oModel.HPostalCode) + "',HEmail='" + SqlText(this.oModel.HEmail) + "',HBank='" + SqlText(this.oModel.HBank) + "',HBankAccount='" + SqlText(this.oModel.HBankAccount) + "',HTaxNum='" + SqlText(this.oModel.HTaxNum) + "',HTaxRate=" + this.oModel.HTaxRate.ToString() + ",HCountry='" + SqlText(this.oModel.HCountry) + "',HCorMan='" + SqlText(this.oModel.HCorMan) + "',HEnglishName='" + SqlText(this.oModel.HEnglishName) + "',HEnglishAddress='" + SqlText(this.oModel.HEnglishAddress) + "',HCurID=" + this.oModel.HCurID.ToString() + ",HSSID=" + this.oModel.HSSID.ToString() + ",HAreaID=" + this.oModel.HAreaID.ToString() + ",HCusStatus='" + SqlText(this.oModel.HCusStatus) + "',HEmpID=" + this.oModel.HEmpID.ToString() + ",HCreditDate=" + this.oModel.HCreditDate.ToString() + ",HCreditRatingDate=" + this.oModel.HCreditRatingDate.ToString() + ",HMaxCreditRatingDate=" + this.oModel.HMaxCreditRatingDate.ToString() + ",HMonthUseQty=" + this.oModel.HMonthUseQty.ToString() + ",HForecastCreditRating=" + this.oModel.HForecastCreditRating.ToString() + ",HCreditLevelID=" + this.oModel.HCreditLevelID.ToString() + ",HCountAccrualRating=" + this.oModel.HCountAccrualRating.ToString() + ",HSubsidyAccrualRating=" + this.oModel.HSubsidyAccrualRating.ToString() + ",HCreditRating=" + this.oModel.HCreditRating.ToString() + ",HMaxCreditRating=" + this.oModel.HMaxCreditRating.ToString() + ",HCusTypeID=" + this.oModel.HCusTypeID.ToString() + "Where HItemID=" + sItemID, ref ClsPub.sExeReturnInfo);
                // Sends the table name with the new and old numbers, each with a dot appended: a
                // change from 02.01 to 02.04 passes '02.04.' and '02.01.'. If HOldNumber is null,
                // an empty string followed by the dot is sent.
                oCn.RunProc("exec h_p_Gy_UpdateNumber '" + this.MvarItemKey + "','" + SqlText(this.oModel.HNumber) +".','" + SqlText(this.HOldNumber) +".'", ref ClsPub.sExeReturnInfo);
                // Runs after the update, so a HParentID that was just changed gets HEndflag 0 in
                // the same transaction.
                oCn.RunProc("Update " + this.MvarItemKey + " set HEndflag=0 where HItemID=" + this.oModel.HParentID, ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (Exception e)
            {
                oCn.RollBack();
                throw e;
            }
        }

        public override bool HavParentCode(string sCode,long sItemID)
        {
            try
            {
                // Counts only rows that are not stopped and skips the row being edited, so keeping
                // the current number is not a clash.
                DataSet DS = oCn.RunProcReturn("Select * from " + this.MvarItemKey + " Where HStopflag=0 and HNumber='" + SqlText(sCode) + "' and HItemID<>"+sItemID, this.MvarItemKey, ref ClsPub.sExeReturnInfo);
                if(DS.Tables[0].Rows.Count==0) return false;
                // Takes the first matching row's id and stores it in oModel.HItemID for the
                // caller.
                oModel.HItemID=Convert.ToInt64(DS.Tables[0].Rows[0]["HItemID"]);

                return true;
            }
            catch (Exception e)
            {
                throw e;
            }
        }
    }
}
