/*
 * Maintains the company-scale tree in Gy_ComScope, where each row carries a parent ID, a level and
 * an end flag (HEndFlag). AddNew and ModifyByID write oModel inside a transaction and then set
 * HEndflag to 0 on the parent row. ModifyByID also passes the new and old numbers to a stored
 * procedure, so HOldNumber must be set first. HavParentCode looks up a row by number.
 */
using System;
using System.Data;

using DBUtility;
using SQLHelper;
using Model;
using Pub_Class;

namespace DAL
{
    //公司规模设置
    public class ClsGy_ComScope_Ctl : ClsGy_Base_Ctl
    {       
        private ClsCN oCn = new ClsCN();
        public ClsGy_ComScope_Model oModel = new ClsGy_ComScope_Model();
        /// <summary>
        /// Holds the number the row had before editing. ModifyByID sends it to h_p_Gy_UpdateNumber,
        /// so it must be assigned before that call; it starts empty.
        /// </summary>
        public string HOldNumber = "";
        public ClsGy_ComScope_Ctl()
        {
            MvarItemKey = "Gy_ComScope";
            MvarReportTitle = "公司规模设置";
            oModel = new Model.ClsGy_ComScope_Model();
        }       

        private static string SqlStr(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        public override bool AddNew()
        {
            try
            {
                oCn.BeginTran();
                oCn.RunProc("Insert into " + MvarItemKey + "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark)  Values('"
                + SqlStr(oModel.HNumber) + "','" + SqlStr(oModel.HName) + "','" + SqlStr(oModel.HHelpCode) + "','" + SqlStr(oModel.HShortNumber) + "'," + oModel.HParentID.ToString() + "," + oModel.HLevel.ToString() + "," + Convert.ToString((oModel.HEndFlag ? 1 : 0)) + "," + Convert.ToString((oModel.HStopflag ? 1 : 0)) + ",'" + SqlStr(oModel.HRemark) + "')", ref ClsPub.sExeReturnInfo);
                // Sets the parent's HEndflag to 0 after the child is inserted. When HParentID is
                // 0, this matches only a row whose HItemID is 0.
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID, ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (System.Exception ex)
            {
                oCn.RollBack();
                throw ex;
            }
        }
        public override bool ModifyByID(long sItemID)
        {
            try
            {
                oCn.BeginTran();
                oCn.RunProc("Update " + MvarItemKey + " set  HNumber='" + SqlStr(oModel.HNumber) + "',HName='" + SqlStr(oModel.HName) + "',HShortNumber='" + SqlStr(oModel.HShortNumber) + "',HHelpCode='" + SqlStr(oModel.HHelpCode) + "',HLevel=" + oModel.HLevel.ToString() + ",HParentID=" + oModel.HParentID.ToString() + ",HEndflag=" + Convert.ToString((oModel.HEndFlag ? 1 : 0)) + ",HStopflag=" + Convert.ToString((oModel.HStopflag ? 1 : 0)) + ",HRemark= '" + SqlStr(oModel.HRemark) + "' Where HItemID=" + sItemID, ref ClsPub.sExeReturnInfo);
                // Both numbers get a trailing dot, so changing 01 to 02 runs exec
                // h_p_Gy_UpdateNumber 'Gy_ComScope','02.','01.'.
                oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + SqlStr(oModel.HNumber) + ".','" + SqlStr(HOldNumber) + ".'", ref ClsPub.sExeReturnInfo);
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID, ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (System.Exception ex)
            {
                oCn.RollBack();
                throw ex;
            }
        }

        /// <summary>
        /// Finds an active row (HStopflag=0) whose number equals sCode, excluding sItemID itself.
        /// On a hit it writes that row's HItemID into oModel.HItemID, replacing the ID the model
        /// held, and returns true.
        /// </summary>
        public override bool HavParentCode(string sCode, long sItemID)
        {
            try
            {
                DataSet ds;
                ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + SqlStr(sCode) + "' and HItemID<>" + sItemID, MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (ds.Tables[0].Rows.Count == 0)
                {
                    return false;
                }
                else
                {
                    oModel.HItemID = Convert.ToInt64(ds.Tables[0].Rows[0]["HItemID"]);
                    return true;
                }
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }
    }
}
