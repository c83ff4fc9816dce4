/*
 * Maintains a tree of Gy_Appeal items (number, name, parent, level, end and stop flags) by
 * building SQL text and running it through oCn. AddNew and ModifyByID write the row held in oModel
 * and then set HEndflag to 0 on the parent row, so a node that gains a child stops being marked as
 * an end node. Each group of statements runs between BeginTran and Commit, and RollBack is called
 * on any exception before it is rethrown. HavParentCode checks whether another active row already
 * uses a number.
 */
using DBUtility;
using Model;
using Pub_Class;
using SQLHelper;
using System;
using System.Data;

namespace DAL
{
    public class ClsGy_Appeal_Ctl : ClsGy_Base_Ctl
    {
        /// <summary>
        /// Old number that ModifyByID passes to h_p_Gy_UpdateNumber. The caller must set it before
        /// calling ModifyByID; a null value is sent as an empty string followed by a period.
        /// </summary>
        public string HOldNumber;
        private ClsCN oCn = new ClsCN();
        public ClsGy_Appeal_Model oModel = new ClsGy_Appeal_Model();

        public ClsGy_Appeal_Ctl()
        {
            this.MvarItemKey = "Gy_Appeal";
            this.MvarReportTitle = "投诉项目设置";
            this.oModel = new ClsGy_Appeal_Model();
        }

        public override bool AddNew()
        {
            try
            {
                this.oCn.BeginTran();
                // Each text value is null-coalesced and has every single quote doubled so it stays
                // inside its SQL literal, e.g. O'Brien becomes O''Brien. The two flags are written
                // as 1 or 0.
                this.oCn.RunProc(string.Concat(new object[] { "Insert into ", base.MvarItemKey, "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark)  Values('", (this.oModel.HNumber ?? "").Replace("'", "''"), "','", (this.oModel.HName ?? "").Replace("'", "''"), "','", (this.oModel.HHelpCode ?? "").Replace("'", "''"), "','", (this.oModel.HShortNumber ?? "").Replace("'", "''"), "',", this.oModel.HParentID.ToString(), ",", this.oModel.HLevel.ToString(), ",", Convert.ToString((int) (this.oModel.HEndFlag ? 1 : 0)), ",", Convert.ToString((int) (this.oModel.HStopflag ? 1 : 0)), ",'", (this.oModel.HRemark ?? "").Replace("'", "''"), "')" }), ref ClsPub.sExeReturnInfo);
                // If no row has an HItemID equal to HParentID, this update changes nothing and the
                // insert is still committed.
                this.oCn.RunProc("Update " + base.MvarItemKey + " set HEndflag=0 where HItemID=" + this.oModel.HParentID, ref ClsPub.sExeReturnInfo);
                this.oCn.Commit();
                return true;
            }
            catch (Exception exception)
            {
                this.oCn.RollBack();
                throw exception;
            }
        }

        public override bool HavParentCode(string sCode, long sItemID)
        {
            try
            {
                // Leaving out sItemID keeps an edited row from matching its own number. Rows with
                // HStopflag other than 0 are ignored.
                DataSet set = this.oCn.RunProcReturn("Select * from " + base.MvarItemKey + " Where HStopflag=0 and HNumber='" + (sCode ?? "").Replace("'", "''") + "' and HItemID<>" + sItemID, base.MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (set.Tables[0].Rows.Count == 0)
                {
                    return false;
                }
                // Side effect: on a match, oModel.HItemID is overwritten with the ID of the first
                // matching row.
                this.oModel.HItemID = Convert.ToInt64(set.Tables[0].Rows[0]["HItemID"]);
                return true;
            }
            catch (Exception exception)
            {
                throw exception;
            }
        }

        public override bool ModifyByID(long sItemID)
        {
            try
            {
                this.oCn.BeginTran();
                this.oCn.RunProc(string.Concat(new object[] { "Update ", base.MvarItemKey, " set  HNumber='", (this.oModel.HNumber ?? "").Replace("'", "''"), "',HName='", (this.oModel.HName ?? "").Replace("'", "''"), "',HShortNumber='", (this.oModel.HShortNumber ?? "").Replace("'", "''"), "',HHelpCode='", (this.oModel.HHelpCode ?? "").Replace("'", "''"), "',HLevel=", this.oModel.HLevel.ToString(), ",HParentID=", this.oModel.HParentID.ToString(), ",HEndflag=", Convert.ToString((int) (this.oModel.HEndFlag ? 1 : 0)), ",HStopflag=", Convert.ToString((int) (this.oModel.HStopflag ? 1 : 0)), ",HRemark= '", (this.oModel.HRemark ?? "").Replace("'", "''"), "' Where HItemID=", sItemID }), ref ClsPub.sExeReturnInfo);
                // Both numbers get a trailing period, e.g. new 01 and old 02 are passed as '01.'
                // and '02.'. This runs after the row update and before Commit.
                this.oCn.RunProc("exec h_p_Gy_UpdateNumber '" + base.MvarItemKey + "','" + (this.oModel.HNumber ?? "").Replace("'", "''") + ".','" + (this.HOldNumber ?? "").Replace("'", "''") + ".'", ref ClsPub.sExeReturnInfo);
                this.oCn.RunProc("Update " + base.MvarItemKey + " set HEndflag=0 where HItemID=" + this.oModel.HParentID, ref ClsPub.sExeReturnInfo);
                this.oCn.Commit();
                return true;
            }
            catch (Exception exception)
            {
                this.oCn.RollBack();
                throw exception;
            }
        }
    }
}
