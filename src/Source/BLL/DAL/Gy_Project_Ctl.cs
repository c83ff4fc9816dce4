/*
 * Writes project records from the shared oModel into the Gy_Project table, and looks up records by
 * number. AddNew and ModifyByID each run their statements inside one transaction on oCn. They
 * commit on success, or roll back and rethrow on any exception. Both also clear the end flag on
 * the row named by HParentID. ModifyByID depends on the caller setting HOldNumber before the call.
 */
using System;
using System.Data;
using Model;
using DBUtility;//Please add references
namespace DAL
{
	/// <summary>
	/// 项目工程设置
	/// </summary>
	public class ClsGy_Project_Ctl:ClsGy_Base_Ctl
	{
        private SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
        /// <summary>
        /// Previous number of the record being edited; read only by ModifyByID when it runs the
        /// renumbering procedure.
        /// </summary>
        public string HOldNumber = null;
        public ClsGy_Project_Model oModel = new ClsGy_Project_Model();

        public ClsGy_Project_Ctl()
        {
            MvarItemKey = "Gy_Project";
            MvarReportTitle = "项目工程设置";
            oModel = new ClsGy_Project_Model();
        }

        private static string SqlStr(string sValue)
        {
            // Doubles each single quote so text stays inside its quoted literal, for example
            // O'Neil becomes O''Neil; null passes through and concatenates as empty.
            return sValue == null ? null : sValue.Replace("'", "''");
        }
        
// <summary> 
// 新 增

		/// </summary>
		public override bool AddNew()
		{
            try
            {
                oCn.BeginTran();
                oCn.RunProc("Insert into "+ MvarItemKey+"  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HCusID,HDeptID,HEmpID,HLevel,HEndFlag,HStopflag,HRemark)  Values('"+SqlStr(oModel.HNumber)+"','"+SqlStr(oModel.HName)+"','"+SqlStr(oModel.HHelpCode)+"','"+SqlStr(oModel.HShortNumber)+"',"+oModel.HParentID.ToString()+","+oModel.HCusID.ToString()+","+oModel.HDeptID.ToString()+","+oModel.HEmpID.ToString()+","+oModel.HLevel.ToString()+","+Convert.ToString(oModel.HEndFlag?1:0)+","+Convert.ToString(oModel.HStopflag?1:0)+",'"+SqlStr(oModel.HRemark)+"')", ref Pub_Class.ClsPub.sExeReturnInfo);
                // Marks the parent as no longer an end node once it has a child; with HParentID 0
                // it matches only a row whose HItemID is 0.
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID, ref Pub_Class.ClsPub.sExeReturnInfo);

                oCn.Commit();
                return true;
            }
            catch (Exception ex)
            {
                oCn.RollBack();
                throw ex;
            }
			
		}
// <summary> 
// 修 改

		/// </summary>
		public override bool ModifyByID( Int64 sItemID)
		{
            try
            {
                oCn.BeginTran();
                oCn.RunProc("Update " + MvarItemKey + " set  HNumber='" + SqlStr(oModel.HNumber) + "',HName='" + SqlStr(oModel.HName) + "',HShortNumber='" + SqlStr(oModel.HShortNumber) + "',HHelpCode='" + SqlStr(oModel.HHelpCode) + "',HLevel=" + oModel.HLevel.ToString() + ",HParentID=" + oModel.HParentID.ToString() + ",HEndflag=" + Convert.ToString(oModel.HEndFlag ? 1 : 0) + ",HStopflag=" + Convert.ToString(oModel.HStopflag ? 1 : 0) + ",HCusID=" + oModel.HCusID.ToString() + ",HDeptID=" + oModel.HDeptID.ToString() + ",HEmpID=" + oModel.HEmpID.ToString() + ",HRemark= '" + SqlStr(oModel.HRemark) + "' Where HItemID=" + sItemID, ref Pub_Class.ClsPub.sExeReturnInfo);
                // Each number is passed with a trailing period, for example 01.02 and 01.01 become
                // '01.02.' and '01.01.'; a null HOldNumber yields just '.'.
                oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + SqlStr(oModel.HNumber) + ".','"+ SqlStr(HOldNumber)+ ".'", ref Pub_Class.ClsPub.sExeReturnInfo);
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID, ref Pub_Class.ClsPub.sExeReturnInfo);
               


                oCn.Commit();
                return true;
            }
            catch (Exception ex)
            {
                oCn.RollBack();
                throw ex;
            }
		}
// <summary> 
// 读取指定的方法

		/// </summary>
		public override bool HavParentCode(string sCode, Int64 sItemID)
		{
            try
            {
                // Looks for another non-stopped row with the same number, excluding sItemID
                // itself, so an edited record does not match its own number.
                DataSet MyData = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + SqlStr(sCode) + "' and HItemID<>" + sItemID, MvarItemKey, ref Pub_Class.ClsPub.sExeReturnInfo);
                if (MyData.Tables[0].Rows.Count == 0)
                {
                    return false;
                }
                // On a match, the found row's ID overwrites oModel.HItemID.
                oModel.HItemID = Convert.ToInt64(MyData.Tables[0].Rows[0]["HItemID"]);
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
		}
	}
}
