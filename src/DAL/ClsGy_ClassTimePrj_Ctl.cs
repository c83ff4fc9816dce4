/*
 * Inserts, updates and looks up rows of the table named by MvarItemKey ("Gy_ClassTimePrj"), using
 * the fields of oModel. Callers fill oModel before AddNew or ModifyByID. HavParentCode writes the
 * matching HItemID back into oModel. Both writes run in a transaction on oCn; any exception rolls
 * it back and is rethrown. Text values go through SqlText before being placed inside quotes, while
 * numeric ids are placed in the SQL text unquoted.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Pub_Class;
using DBUtility;
using Model;

namespace DAL
{
    public class ClsGy_ClassTimePrj_Ctl : ClsGy_Base_Ctl
    {
        /// <summary>
        /// Shared by every method; each write begins and ends its own transaction on it.
        /// </summary>
        private SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
        public string HOldNumber;
        /// <summary>
        /// Holds the record that AddNew and ModifyByID write. HavParentCode also stores a found id
        /// here.
        /// </summary>
        public ClsGy_ClassTimePrj_Model oModel = new ClsGy_ClassTimePrj_Model();

        public ClsGy_ClassTimePrj_Ctl()
        {
            MvarItemKey = "Gy_ClassTimePrj";
            MvarReportTitle = "核算方式设置";
            oModel = new ClsGy_ClassTimePrj_Model();
        }

        /// <summary>
        /// Doubles each single quote, so O'Neil becomes O''Neil inside the quoted literal. Null
        /// comes back as null, and concatenating it adds nothing, so the column receives ''.
        /// </summary>
        private static string SqlText(string sValue)
        {
            return sValue == null ? null : sValue.Replace("'", "''");
        }

        /// <summary>
        /// HItemID is not in the column list. HStopflag is written as 1 or 0.
        /// </summary>
        public override bool AddNew()
        {
            try
            {
                oCn.BeginTran();
                oCn.RunProc("Insert into " + MvarItemKey + "  (HNumber,HName,HParentID,HStopflag,HRemark,HDeptID,HGroupID)  Values('" + SqlText(oModel.HNumber) + "','" + SqlText(oModel.HName) + "'," + oModel.HParentID.ToString() + "," + Convert.ToString(oModel.HStopflag == true ? 1 : 0) + ",'" + SqlText(oModel.HRemark) + "'," + oModel.HDeptID.ToString() + "," + oModel.HGroupID.ToString() + ")", ref ClsPub.sExeReturnInfo);

                oCn.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // Success returns true; failure is reported only by the rethrown exception, never
                // by a false result.
                oCn.RollBack();
                throw ex;
            }
        }

        /// <summary>
        /// Rewrites every column of the row whose HItemID equals sItemID, with HStopflag again
        /// stored as 1 or 0.
        /// </summary>
        public override bool ModifyByID(long sItemID)
        {
            try
            {
                oCn.BeginTran();
                oCn.RunProc("Update " + MvarItemKey + " set  HNumber='" + SqlText(oModel.HNumber) + "',HName='" + SqlText(oModel.HName) + "',HParentID=" + oModel.HParentID.ToString() + ",HStopflag=" + Convert.ToString(oModel.HStopflag == true ? 1 : 0) + ",HDeptID=" + oModel.HDeptID.ToString() + ",HGroupID=" + oModel.HGroupID.ToString() + ",HRemark= '" + SqlText(oModel.HRemark) + "' Where HItemID=" + sItemID, ref ClsPub.sExeReturnInfo);

                oCn.Commit();
                return true;
            }
            catch (Exception ex)
            {
                oCn.RollBack();
                throw ex;
            }
        }

        /// <summary>
        /// Returns true when another row with HStopflag=0 has the code sCode. The sItemID row is
        /// excluded: with sItemID = 5, row 5 carrying the same code is ignored but row 7 counts.
        /// Only the first match's HItemID is copied into oModel.
        /// </summary>
        public override bool HavParentCode(string sCode, long sItemID)
        {
            try
            {
                DataSet ds;
                ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + SqlText(sCode) + "' and HItemID<>" + sItemID, MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (ds.Tables[0].Rows.Count == 0)
                    return false;
                 oModel.HItemID = Convert.ToInt64(ds.Tables[0].Rows[0]["HItemID"]);
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }
    }
}
