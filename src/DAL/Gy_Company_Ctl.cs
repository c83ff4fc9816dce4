/*
 * Writes company settings (企业设置) rows in the Gy_Company table, which form a tree through
 * HParentID, HLevel and HEndFlag. AddNew and ModifyByID take their values from the public oModel
 * and run an INSERT or UPDATE on this class's private connection inside one transaction, then mark
 * the parent row as a non-leaf. Before ModifyByID is called, HOldNumber must hold the number as it
 * was before the edit, because it is passed with the new number to a stored procedure.
 * HavParentCode looks for another active row with a given number.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Pub_Class;
using Model;
using DBUtility;
namespace DAL
{
	public class ClsGy_Company_Ctl:ClsGy_Base_Ctl
	{
		/// <summary>
		/// This private connection carries the transaction for the writes and also runs the lookup
		/// in HavParentCode.
		/// </summary>
		private  SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
		public ClsGy_Company_Model oModel = new ClsGy_Company_Model();
		/// <summary>
		/// Set by the caller to the number before editing; ModifyByID passes it to
		/// h_p_Gy_UpdateNumber.
		/// </summary>
		public string HOldNumber;
		public ClsGy_Company_Ctl()
		{
			MvarItemKey="Gy_Company";
			MvarReportTitle="企业设置";
			oModel = new ClsGy_Company_Model();
		}


        /// <summary>
        /// Booleans are stored as 1 or 0, and HParentID and HLevel go in unquoted.
        /// </summary>
        public override bool AddNew()
        {
            try
            {
                oCn.BeginTran();

                oCn.RunProc("Insert into " + MvarItemKey + "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark,HMakeTime,HShortName,HAddress,HLinkMan,HLinkPhone,HMobilePhone,HFax,HPostalCode,HEmail,HBank,HBankAccount,HTaxNum,HBusinessLicence,HOrganizationCode,HSocialCreditCode)  Values('" +
                    EscapeQuote(oModel.HNumber) + "','" +
                    EscapeQuote(oModel.HName) + "','" +
                    EscapeQuote(oModel.HHelpCode) + "','" +
                    EscapeQuote(oModel.HShortNumber) + "'," +
                    oModel.HParentID.ToString() + "," +
                    oModel.HLevel.ToString() + "," +
                    Convert.ToString(oModel.HEndFlag==true?1:0)+","+
                    Convert.ToString(oModel.HStopflag==true?1:0)+",'"+
                     EscapeQuote(oModel.HRemark)+"','"+
                     EscapeQuote(oModel.HMakeTime)+"','"+
                     EscapeQuote(oModel.HShortName) + "','" +
                     EscapeQuote(oModel.HAddress) + "','" +
                     EscapeQuote(oModel.HLinkMan) + "','" +
                     EscapeQuote(oModel.HLinkPhone) + "','" +
                     EscapeQuote(oModel.HMobilePhone) + "','" +
                     EscapeQuote(oModel.HFax) + "','" +
                     EscapeQuote(oModel.HPostalCode) + "','" +
                     EscapeQuote(oModel.HEmail) + "','" +
                     EscapeQuote(oModel.HBank) + "','" +
                     EscapeQuote(oModel.HBankAccount) + "','" +
                     EscapeQuote(oModel.HTaxNum) + "','" +
                     EscapeQuote(oModel.HBusinessLicence) + "','" +
                     EscapeQuote(oModel.HOrganizationCode) + "','" +
                     EscapeQuote(oModel.HSocialCreditCode) + "')", ref Pub_Class.ClsPub.sExeReturnInfo);

                // In the same transaction, the parent row's HEndflag is cleared, so a node that
                // gains a child is no longer marked as an end node. For example, with HParentID 7,
                // the row whose HItemID is 7 gets HEndflag 0.
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID,ref Pub_Class.ClsPub.sExeReturnInfo);


                oCn.Commit();
                return true;
            }
            catch (Exception err)
            {
                oCn.RollBack();
                throw (err);
            }
        }


        /// <summary>
        /// Overwrites every editable column of the row whose HItemID is sItemID, then runs the
        /// number procedure and the parent flag update. All three statements commit or roll back
        /// together.
        /// </summary>
        public override bool ModifyByID(Int64 sItemID)
        {
            try
            {
                oCn.BeginTran();

                oCn.RunProc("Update " + MvarItemKey + " set " +
                    " HNumber='" + EscapeQuote(oModel.HNumber) + "',"+
                    "HName='" + EscapeQuote(oModel.HName) + "'," +
                    "HShortNumber='" + EscapeQuote(oModel.HShortNumber) + "'," +
                    "HHelpCode='" + EscapeQuote(oModel.HHelpCode) + "'," +
                    "HLevel=" + oModel.HLevel.ToString() + "," +
                    "HParentID=" + oModel.HParentID.ToString() + "," +
                    "HEndflag=" + Convert.ToString(oModel.HEndFlag == true ? 1 : 0) + "," +
                    "HStopflag=" + Convert.ToString(oModel.HStopflag==true ? 1 : 0) + "," +
                    "HMakeTime='" + EscapeQuote(oModel.HMakeTime) + "'," +
                    "HShortName='" + EscapeQuote(oModel.HShortName) + "'," +
                    "HAddress='" + EscapeQuote(oModel.HAddress) + "'," +
                    "HLinkMan='" + EscapeQuote(oModel.HLinkMan) + "'," +
                    "HLinkPhone='" + EscapeQuote(oModel.HLinkPhone) + "'," +
                    "HMobilePhone='" + EscapeQuote(oModel.HMobilePhone) + "'," +
                    "HFax='" + EscapeQuote(oModel.HFax) + "'," +
                    "HPostalCode='" + EscapeQuote(oModel.HPostalCode) + "'," +
                    "HEmail='" + EscapeQuote(oModel.HEmail) + "'," +
                    "HBank='" + EscapeQuote(oModel.HBank) + "'," +
                    "HBankAccount='" + EscapeQuote(oModel.HBankAccount) + "'," +
                    "HTaxNum='" + EscapeQuote(oModel.HTaxNum) + "'," +
                    "HBusinessLicence='" + EscapeQuote(oModel.HBusinessLicence) + "'," +
                    "HOrganizationCode='" + EscapeQuote(oModel.HOrganizationCode) + "'," +
                    "HSocialCreditCode='" + EscapeQuote(oModel.HSocialCreditCode) + "'," +
                    "HRemark= '" + EscapeQuote(oModel.HRemark) + "' Where HItemID=" + sItemID, ref Pub_Class.ClsPub.sExeReturnInfo);

                // Both numbers are sent with a trailing period appended. For example, a new number
                // 01 and an old number 02 are passed as '01.' and '02.', together with the table
                // name from MvarItemKey.
                oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + EscapeQuote(oModel.HNumber) + ".','" + EscapeQuote(HOldNumber) + ".'", ref Pub_Class.ClsPub.sExeReturnInfo);

                // Only the current parent, from oModel.HParentID, is marked as a non-leaf. A
                // parent that the row was moved away from is not updated here.
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID, ref Pub_Class.ClsPub.sExeReturnInfo);



                oCn.Commit();
                return true;
            }
            catch (Exception err)
            {
                oCn.RollBack();
                throw (err);
            }
        }

        /// <summary>
        /// Returns true when an active row (HStopflag=0) other than sItemID has HNumber equal to
        /// sCode, and stores that row's ID in oModel.HItemID, overwriting it. Passing the edited
        /// record's own ID keeps it from matching itself, and stopped rows never count.
        /// </summary>
        public override bool HavParentCode(string sCode, Int64 sItemID)
        {
            try
            {
                DataSet rsTmp = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + EscapeQuote(sCode) + "' and HItemID<>" + sItemID, MvarItemKey, ref Pub_Class.ClsPub.sExeReturnInfo);
                if (rsTmp.Tables[0].Rows.Count == 0) return false;
                oModel.HItemID = Convert.ToInt64(rsTmp.Tables[0].Rows[0]["HItemID"]);
                return true;
            }
            catch (Exception er)
            {
                throw (er);
            }
        }

        /// <summary>
        /// Doubles single quotes so each value stays inside its quoted SQL literal; a null value
        /// becomes an empty string.
        /// </summary>
        private static string EscapeQuote(object value)
        {
            return Convert.ToString(value).Replace("'", "''");
        }

	}
}
