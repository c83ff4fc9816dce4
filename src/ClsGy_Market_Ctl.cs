/*
 * Inserts and updates rows of the Gy_Market table from the values held in oModel, which also
 * carries an HOfficeID column. A lookup by number finds another active row that already uses a
 * given HNumber. Each write is wrapped in BeginTran and Commit on oCn, and any exception triggers
 * RollBack before it is rethrown. After inserting or editing a row, the row named by HParentID is
 * marked with HEndflag 0.
 */
using System;
using System.Data;
using Pub_Class;
using Model;
using DBUtility;

namespace DAL
{
	public class ClsGy_Market_Ctl : ClsGy_Base_Ctl
	{
		private  SQLHelper.ClsCN oCn=new SQLHelper.ClsCN();
		public ClsGy_Market_Model oModel=new ClsGy_Market_Model();
		/// <summary>
		/// Previous number of the row being edited; it must be assigned before ModifyByID, which
		/// passes it with a trailing dot to h_p_Gy_UpdateNumber.
		/// </summary>
		public string HOldNumber;
		public ClsGy_Market_Ctl()
		{
			MvarItemKey="Gy_Market";
			MvarReportTitle="商城专柜设置";
			oModel=new Model.ClsGy_Market_Model();
		}
        /// <summary>
        /// Escapes text for a quoted SQL literal by doubling single quotes; a null input returns
        /// null.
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

                // HOfficeID is the last value and is written unquoted, so it must be numeric;
                // HEndFlag and HStopflag become 1 or 0.
                oCn.RunProc("Insert into " + MvarItemKey + "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark,HOfficeID)  Values('" +
                    SqlText(oModel.HNumber) + "','" + SqlText(oModel.HName) + "','" + SqlText(oModel.HHelpCode) + "','" + SqlText(oModel.HShortNumber) + "'," + oModel.HParentID.ToString() + "," + oModel.HLevel.ToString() + "," + Convert.ToString(oModel.HEndFlag ? 1 : 0) + "," + Convert.ToString(oModel.HStopflag ? 1 : 0) + ",'" + SqlText(oModel.HRemark) + "'," + oModel.HOfficeID.ToString() + ")", ref ClsPub.sExeReturnInfo);

                // Clears the parent's end flag, because the parent now has at least one child row.
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID, ref ClsPub.sExeReturnInfo);

				oCn.Commit(); 
				return true;
			}
			catch(Exception Err)
			{
				oCn.RollBack();
				throw Err;
			} 
		}
        public override bool ModifyByID(Int64 sItemID)
		{
			try
            {
                oCn.BeginTran();
                // Every editable column, including HOfficeID, is overwritten from oModel, so
                // fields the caller left unset are written as their current model values.
                oCn.RunProc("Update " + MvarItemKey + " set "
                    + " HNumber='" + SqlText(oModel.HNumber) + "',HName='" + SqlText(oModel.HName) + "',HShortNumber='" + SqlText(oModel.HShortNumber) + "',HHelpCode='" + SqlText(oModel.HHelpCode) + "',HLevel=" + oModel.HLevel.ToString() + ",HParentID=" + oModel.HParentID.ToString() + ",HEndflag=" + Convert.ToString(oModel.HEndFlag ? 1 : 0) + ",HStopflag=" + Convert.ToString(oModel.HStopflag ? 1 : 0) + ",HOfficeID=" + oModel.HOfficeID.ToString() + ",HRemark= '" + SqlText(oModel.HRemark) + "' Where HItemID=" + sItemID, ref ClsPub.sExeReturnInfo);

                // Runs inside the same transaction, so a failure here also rolls back the update
                // above; e.g. numbers A1 and A0 are sent as 'A1.' and 'A0.'.
                oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + SqlText(oModel.HNumber) + ".','" + SqlText(HOldNumber) + ".'", ref ClsPub.sExeReturnInfo);

                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID, ref ClsPub.sExeReturnInfo);
				
				oCn.Commit(); 
				return true;
			}
			catch(Exception Err)
			{
				oCn.RollBack();
				throw Err;
			}
		}
        /// <summary>
        /// Searches rows with HStopflag 0 whose HNumber equals sCode, leaving out row sItemID. It
        /// returns false when none match; otherwise it stores the first match's HItemID in
        /// oModel.HItemID and returns true.
        /// </summary>
        public override bool HavParentCode(String sCode, long sItemID)
        {
            try
            {
                DataSet OneDataSet = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + 
                    SqlText(sCode) + "' and HItemID<>" + sItemID, MvarItemKey,ref ClsPub.sExeReturnInfo);

                if (OneDataSet.Tables[0].Rows.Count == 0) return false;
                oModel.HItemID = System.Convert.ToInt64(OneDataSet.Tables[0].Rows[0]["HItemID"]);
                return true;
            }
            catch (Exception Err)
            {
                throw Err;
            }
        }
	}
}
