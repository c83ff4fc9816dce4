/*
 * Writes stock place group records to Gy_StockPlaceGroup, which form a parent/child tree through
 * HParentID. AddNew inserts oModel as a new row, ModifyByID updates an existing row, and
 * HavParentCode looks for another non-stopped row with a given number. Callers fill oModel before
 * calling, and also HOldNumber before a modify. Both write methods run their statements in one
 * transaction on oCn, which also sets HEndflag=0 on the parent row; any failure rolls back every
 * statement and rethrows.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Data;
using Pub_Class ;
using SQLHelper ;
using Model;
using DBUtility;

namespace DAL
{
	/// <summary>
	/// 数据访问类:仓位组
	/// </summary>
	public class  ClsGy_StockPlaceGroup_Ctl:ClsGy_Base_Ctl
	{

        #region  BasicMethod
        SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
        public ClsGy_StockPlaceGroup_Model oModel = new ClsGy_StockPlaceGroup_Model();

        /// <summary>
        /// The number the record had before editing. ModifyByID passes it to h_p_Gy_UpdateNumber
        /// next to the new number, so it must be set before that call.
        /// </summary>
        public string HOldNumber;
        public ClsGy_StockPlaceGroup_Ctl()
		{
            MvarItemKey = "Gy_StockPlaceGroup";
            MvarReportTitle = "仓位组设置";
            oModel = new ClsGy_StockPlaceGroup_Model();
		}

        /// <summary>
        /// Escapes text for a quoted SQL literal by doubling single quotes, e.g. O'Neil becomes
        /// O''Neil; null becomes an empty string.
        /// </summary>
        private static string SqlText(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        public override bool AddNew()
        {
            try
            {
                oCn.BeginTran();
                // Booleans are written as 1 or 0, and the numeric fields go in unquoted through
                // ToString.
                oCn.RunProc("Insert into "+MvarItemKey+"  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HWHID,HRemark)  "
                    + " Values('" + SqlText(oModel.HNumber) + "','" + SqlText(oModel.HName) + "','" + SqlText(oModel.HHelpCode) + "','" + SqlText(oModel.HShortNumber) +"'," +
                    oModel.HParentID.ToString() + ","+ oModel.HLevel.ToString() + "," + Convert.ToString(oModel.HEndFlag? 1 : 0) +
                    "," +Convert.ToString(oModel.HStopflag? 1 : 0) + "," + oModel.HWHID.ToString() + ",'" + SqlText(oModel.HRemark) +  "')"
                    , ref ClsPub.sExeReturnInfo);

                 // Clears the end flag on the row whose HItemID equals the new record's HParentID;
                 // when no row has that ID, nothing is updated.
                 oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID, ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (Exception e)
            {
                // Undoes the insert and the parent update together, so a failed parent update
                // leaves no orphan insert.
                oCn.RollBack();
                throw e;
            }
        }
        public override bool ModifyByID(long sItemID)
        {
            try
            {
                oCn.BeginTran();
                oCn.RunProc("Update " + MvarItemKey + " set  " + "HNumber='" + SqlText(oModel.HNumber) + "',HName='" + SqlText(oModel.HName) +
                    "',HShortNumber='" + SqlText(oModel.HShortNumber) +
                    "',HHelpCode='" + SqlText(oModel.HHelpCode) + "',HLevel=" + oModel.HLevel.ToString() + ",HParentID=" + oModel.HParentID.ToString() +
                    ",HEndflag=" + Convert.ToString(oModel.HEndFlag ? 1 : 0) + ",HStopflag=" + Convert.ToString(oModel.HStopflag ? 1 : 0) +
                    ",HWHID=" + oModel.HWHID.ToString() + ",HRemark= '" + SqlText(oModel.HRemark) + "' Where HItemID=" + sItemID , ref ClsPub.sExeReturnInfo);
                // Both numbers are passed with a trailing dot appended, e.g. new number 01 and old
                // number 02 are sent as '01.' and '02.'.
                oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + SqlText(oModel.HNumber) + ".','" + SqlText(HOldNumber) + ".'", ref ClsPub.sExeReturnInfo);
                // Runs inside the same transaction as the row update, so a changed HParentID flags
                // the new parent in the same commit.
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID, ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (Exception e)
            {
                oCn.RollBack();
                throw e;
            }
        }
        /// <summary>
        /// Returns true when a non-stopped row other than sItemID already uses number sCode.
        /// </summary>
        public override bool HavParentCode(string sCode,long sItemID)
        {
            try
            {

                DataSet ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + SqlText(sCode) + "' and HItemID<>"+sItemID, MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (ds.Tables[0].Rows.Count == 0) return false;
                // Overwrites oModel.HItemID with the matching row's ID, so the model no longer
                // carries its own ID after a true result.
                oModel.HItemID = Convert.ToInt64(ds.Tables[0].Rows[0]["HItemID"]) ;

                return true;
            }
            catch (Exception e)
            {
                throw e;
            }
        }
        #endregion  BasicMethod
    }
}
