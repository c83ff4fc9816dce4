/*
 * Maintains the hierarchical Gy_SupStatus table through its own ClsCN connection. Rows are linked
 * by HParentID and carry HNumber, HLevel, HEndFlag and HStopflag. AddNew and ModifyByID write the
 * fields from oModel inside a transaction, then set HEndflag to 0 on the parent row. ModifyByID
 * also runs h_p_Gy_UpdateNumber with the new and old numbers, so HOldNumber must be set before it
 * is called. HavParentCode finds an active row with a given number.
 */
using System;
using System.Linq;
using SQLHelper;
using System.Data;
using Model;
using DBUtility;
using Pub_Class;

namespace DAL
{
    public class ClsGy_SupStatus_Ctl : ClsGy_Base_Ctl
    {
        /// <summary>
        /// Holds the number before an edit. ModifyByID passes it to h_p_Gy_UpdateNumber.
        /// </summary>
        public string HOldNumber;
        /// <summary>
        /// All transactions in this class begin, commit and roll back on this instance.
        /// </summary>
        private ClsCN oCn = new ClsCN();
        public Model.ClsGy_SupStatus_Model oModel = new Model.ClsGy_SupStatus_Model();
        public ClsGy_SupStatus_Ctl()
            : base()
        {
            MvarItemKey = "Gy_SupStatus";
            MvarReportTitle = "供应商等级设置";
            oModel = new Model.ClsGy_SupStatus_Model();
        }

        private static string EscapeSqlText(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        public override bool AddNew()
        {
            try
            {
                this.oCn.BeginTran();

                this.oCn.RunProc("Insert into " + this.MvarItemKey 
                    + "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark)  Values('" 
                    + EscapeSqlText(this.oModel.HNumber) + "','" + EscapeSqlText(this.oModel.HName) + "','" + EscapeSqlText(this.oModel.HHelpCode) + "','" 
                    + EscapeSqlText(this.oModel.HShortNumber) + "'," + this.oModel.HParentID.ToString() + "," 
                    + this.oModel.HLevel.ToString() + "," + Convert.ToString(this.oModel.HEndFlag ? 1 : 0) 
                    + "," + Convert.ToString(this.oModel.HStopflag ? 1 : 0) + ",'" 
                    + EscapeSqlText(this.oModel.HRemark) + "')", ref ClsPub.sExeReturnInfo);

                // Marks the parent as no longer an end node. When no HItemID matches, for example
                // when HParentID is 0 for a top-level row, no row changes.
                this.oCn.RunProc("Update " + this.MvarItemKey + " set HEndflag=0 where HItemID=" 
                    + this.oModel.HParentID, ref ClsPub.sExeReturnInfo);                

                this.oCn.Commit();
                return true;
            }
            catch (Exception ex)
            {
                this.oCn.RollBack();                
                throw ex;
            }

        }

        public override bool ModifyByID(Int64 sItemID)
        {
            try
            {
                this.oCn.BeginTran();

                this.oCn.RunProc("Update " + this.MvarItemKey + " set  HNumber='" 
                    + EscapeSqlText(this.oModel.HNumber) + "',HName='" + EscapeSqlText(this.oModel.HName) + "',HShortNumber='" 
                    + EscapeSqlText(this.oModel.HShortNumber) + "',HHelpCode='" + EscapeSqlText(this.oModel.HHelpCode) + "',HLevel=" 
                    + this.oModel.HLevel.ToString() + ",HParentID=" + this.oModel.HParentID.ToString() 
                    + ",HEndflag=" + Convert.ToString(this.oModel.HEndFlag ? 1 : 0) + ",HStopflag=" 
                    + Convert.ToString(this.oModel.HStopflag ? 1 : 0) + ",HRemark= '" 
                    + EscapeSqlText(this.oModel.HRemark) + "' Where HItemID=" + sItemID, ref ClsPub.sExeReturnInfo);

                // Both numbers are passed with a trailing dot, so a new number 01 and an old
                // number 00 are sent as "01." and "00.".
                this.oCn.RunProc("exec h_p_Gy_UpdateNumber '" + this.MvarItemKey + "','" 
                    + EscapeSqlText(this.oModel.HNumber) + ".','" + EscapeSqlText(this.HOldNumber) + ".'", ref ClsPub.sExeReturnInfo);

                this.oCn.RunProc("Update " + this.MvarItemKey + " set HEndflag=0 where HItemID=" 
                    + this.oModel.HParentID, ref ClsPub.sExeReturnInfo);
                
                this.oCn.Commit();
                return true;
            }
            catch (Exception ex)
            {
                this.oCn.RollBack();                
                throw ex;
            }
        }

         /// <summary>
         /// Looks for a row with HStopflag 0 and number sCode, other than sItemID. On a match it
         /// stores that row's HItemID in oModel.HItemID and returns true. Exceptions are rethrown.
         /// </summary>
         public override bool HavParentCode(string sCode, Int64 sItemID)
        {
            try
            {
                DataSet oDs = this.oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + EscapeSqlText(sCode) + "' and HItemID<>" + sItemID, MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (oDs.Tables[0].Rows.Count == 0) return false ;
                    
                this.oModel.HItemID  = Convert.ToInt64( oDs.Tables[0].Rows[0]["HItemID"]);
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
