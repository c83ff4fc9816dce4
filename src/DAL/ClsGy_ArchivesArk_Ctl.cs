/*
 * Stores archive cabinet records in the Gy_ArchivesArk table and looks up number clashes,
 * overriding the base control's AddNew, ModifyByID and HavParentCode. Callers fill the public
 * oModel first, and also HOldNumber before an edit. Each write method builds SQL text from those
 * fields and runs every statement in one transaction on the private oCn connection. If any
 * statement throws, the work is rolled back and the exception is thrown again. After a save,
 * HEndflag is cleared on the row that HParentID names.
 */
using System;
using DBUtility;
using Model;
using SQLHelper;
using System.Data;
using Pub_Class;


namespace DAL
{
    public class ClsGy_ArchivesArk_Ctl : ClsGy_Base_Ctl
    {
        /// <summary>
        /// Each instance owns its connection, so BeginTran, RunProc, Commit and RollBack inside one
        /// method all act on the same transaction.
        /// </summary>
        private SQLHelper.ClsCN oCn = new ClsCN();
        public Model.ClsGy_ArchivesArk_Model oModel = new Model.ClsGy_ArchivesArk_Model();
        /// <summary>
        /// The number the record had before the edit; ModifyByID sends it to the renumbering
        /// procedure.
        /// </summary>
        public string HOldNumber;

        public ClsGy_ArchivesArk_Ctl()
        {
            MvarItemKey = "Gy_ArchivesArk";
            MvarReportTitle = "档案柜设置";
            oModel = new Model.ClsGy_ArchivesArk_Model();
        }

        /// <summary>
        /// Doubles each single quote so the value stays inside its quoted SQL literal, e.g. A'1
        /// becomes A''1; null stays null and concatenates as an empty string.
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
                // Flags are written as 1 for true and 0 for false; HParentID and HLevel go in
                // unquoted as numbers.
                oCn.RunProc("Insert into " + this.MvarItemKey + "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark)  Values('" + SqlText(this.oModel.HNumber) + "','" + SqlText(this.oModel.HName) + "','" + SqlText(this.oModel.HHelpCode) + "','" + SqlText(this.oModel.HShortNumber) + "'," + this.oModel.HParentID.ToString() + "," + this.oModel.HLevel.ToString() + "," + Convert.ToString((this.oModel.HEndFlag == true ? 1 : 0)) + "," + Convert.ToString((this.oModel.HStopflag == true ? 1 : 0))  + ",'" + SqlText(this.oModel.HRemark) + "')", ref ClsPub.sExeReturnInfo);
                // Runs in the same transaction as the insert, so the parent is saved with HEndflag
                // 0; if no row has HParentID as its HItemID, nothing changes.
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

        public override bool ModifyByID(long sItemID)
        {
            try
            {
                oCn.BeginTran();
                oCn.RunProc("Update " + this.MvarItemKey + " set  HNumber='" + SqlText(this.oModel.HNumber) + "',HName='" + SqlText(this.oModel.HName) + "',HShortNumber='" + SqlText(this.oModel.HShortNumber) + "',HHelpCode='" + SqlText(this.oModel.HHelpCode) + "',HLevel=" + this.oModel.HLevel.ToString() + ",HParentID=" + this.oModel.HParentID.ToString() + ",HEndflag=" + Convert.ToString((this.oModel.HEndFlag == true ? 1 : 0)) + ",HStopflag=" + Convert.ToString((this.oModel.HStopflag == true ? 1 : 0))  + ",HRemark= '" + SqlText(this.oModel.HRemark) + "' Where HItemID=" + sItemID, ref ClsPub.sExeReturnInfo);
                // Passes the table name and the new and old numbers, each with a dot appended: new
                // 01.02 and old 01.05 become '01.02.' and '01.05.'.
                oCn.RunProc("exec h_p_Gy_UpdateNumber '" + this.MvarItemKey + "','" + SqlText(this.oModel.HNumber) + ".','" + SqlText(this.HOldNumber) + ".'", ref ClsPub.sExeReturnInfo);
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

         public override bool HavParentCode(string sCode, long sItemID)
        {
            try
            {
                // Looks only at rows that are not stopped, and excludes the row with sItemID so an
                // item does not clash with itself.
                DataSet DS = oCn.RunProcReturn("Select * from " + this.MvarItemKey + " Where HStopflag=0 and HNumber='" + SqlText(sCode) + "' and HItemID<>" + sItemID, this.MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (DS.Tables[0].Rows.Count == 0) return false;
                // Only the first match is read, and its id replaces oModel.HItemID in the shared
                // model.
                oModel.HItemID = Convert.ToInt64(DS.Tables[0].Rows[0]["HItemID"]);

                return true;
            }
            catch (Exception e)
            {
                throw e;
            }
        }
    }
}
