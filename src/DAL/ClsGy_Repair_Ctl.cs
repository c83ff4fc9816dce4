/*
 * Saves rows of the Gy_Repair table from the fields of oModel, building each statement as an SQL
 * string with text values escaped by SqlText. AddNew inserts a row and ModifyByID rewrites one by
 * HItemID. Each runs in one transaction on oCn, rolls back and rethrows on failure, and finishes
 * by setting HEndflag to 0 on the row whose HItemID is oModel.HParentID. HavParentCode checks
 * whether another non-stopped row uses a given number.
 */
using System;
using System.Linq;
using System.Data;

namespace DAL
{
	/// <summary>
	/// 维修项目
	/// </summary>
	public class ClsGy_Repair_Ctl:DBUtility.ClsGy_Base_Ctl
	{
		public ClsGy_Repair_Ctl()
		{
			MvarItemKey = "Gy_Repair" ;
            MvarReportTitle = "维修项目设置";
			oModel=new Model.ClsGy_Repair_Model () ;
		}
		SQLHelper.ClsCN oCn=new SQLHelper.ClsCN ();
		public Model.ClsGy_Repair_Model oModel=new Model.ClsGy_Repair_Model ();
		/// <summary>
		/// Number before editing. It must be set before ModifyByID, which passes it to
		/// h_p_Gy_UpdateNumber.
		/// </summary>
		public string HOldNumber;

        /// <summary>
        /// Doubles single quotes so a'b becomes a''b inside the SQL literal. Null stays null.
        /// </summary>
        private static string SqlText(string s)
        {
            return s == null ? null : s.Replace("'", "''");
        }

		public override bool AddNew()
		{
			try
			{ 
				oCn.BeginTran ();
                // The flags are written as 1 or 0. ID and level values go in unquoted.
                oCn.RunProc("Insert into " + MvarItemKey + "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark)  Values('" + SqlText(oModel.HNumber) + "','" + SqlText(oModel.HName) + "','" + SqlText(oModel.HHelpCode) + "','" + SqlText(oModel.HShortNumber) + "'," + oModel.HParentID + "," + oModel.HLevel + "," + Convert.ToString ( oModel.HEndFlag ? 1 : 0 ) + "," + Convert.ToString ( oModel.HStopflag ? 1 : 0 ) + ",'" + SqlText(oModel.HRemark) + "')", ref Pub_Class.ClsPub.sExeReturnInfo);
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID, ref Pub_Class.ClsPub.sExeReturnInfo);
				oCn.Commit ();
				return true;
			}
			catch(System.Exception ex)
			{
				oCn.RollBack ();
				throw(ex);
			}
		}

		public override bool ModifyByID(long sItemID)
		{
			try
			{ 
				oCn.BeginTran ();
                oCn.RunProc("Update " + MvarItemKey + " set  HNumber='" + SqlText(oModel.HNumber) + "',HName='" + SqlText(oModel.HName) + "',HShortNumber='" + SqlText(oModel.HShortNumber) + "',HHelpCode='" + SqlText(oModel.HHelpCode) + "',HLevel=" + oModel.HLevel + ",HParentID=" + oModel.HParentID + ",HEndflag=" + Convert.ToString(oModel.HEndFlag ? 1 : 0) + ",HStopflag=" + Convert.ToString(oModel.HStopflag ? 1 : 0) + ",HRemark= '" + SqlText(oModel.HRemark) + "' Where HItemID=" + sItemID, ref Pub_Class.ClsPub.sExeReturnInfo);
                // Both numbers get a trailing dot, so new 01 and old 02 are passed as '01.' and
                // '02.'.
                oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + SqlText(oModel.HNumber) + ".','" + SqlText(HOldNumber) + ".'", ref Pub_Class.ClsPub.sExeReturnInfo);
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID, ref Pub_Class.ClsPub.sExeReturnInfo);
				oCn.Commit ();
				return true;
			}
			catch(System.Exception ex)
			{
				oCn.RollBack ();
				throw(ex);
			}
		}

		public override bool HavParentCode(string sCode, long sItemID)
		{
			try
			{
				// The HItemID<>sItemID filter keeps a row from matching itself. A hit stores the
				// first match's HItemID in oModel.
				DataSet oDs =oCn.RunProcReturn ("Select * from "+MvarItemKey+" Where HStopflag=0 and HNumber='"+SqlText(sCode)+"' and HItemID<>"+sItemID,MvarItemKey, ref Pub_Class.ClsPub.sExeReturnInfo );
				if (oDs.Tables[0].Rows.Count==0)
					return false;
				oModel.HItemID=Convert.ToInt64(oDs.Tables[0].Rows[0]["HItemID"]);
				return true;
			}
			catch (System.Exception ex)
			{
				throw(ex);
			}
		}
	}
}
