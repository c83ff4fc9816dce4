/*
 * Maintains service center records in Gy_SecCenter through oModel, including the HOfficeID column.
 * AddNew and ModifyByID run inside one transaction: they write the row, then set HEndflag=0 on the
 * row whose HItemID equals oModel.HParentID, and on failure they roll back and rethrow. ModifyByID
 * also calls h_p_Gy_UpdateNumber with the new number and HOldNumber, so HOldNumber must be set
 * before the call. HavParentCode finds a non-stopped row with a given number other than the
 * current item.
 */
namespace DAL
{
    using DBUtility;
    using Model;
    using Pub_Class;
    using SQLHelper;
    using System;
    using System.Data;

    public class ClsGy_SecCenter_Ctl : ClsGy_Base_Ctl
    {
        public string HOldNumber;
        private ClsCN oCn = new ClsCN();
        public ClsGy_SecCenter_Model oModel = new ClsGy_SecCenter_Model();

        public ClsGy_SecCenter_Ctl()
        {
            base.MvarItemKey = "Gy_SecCenter";
            base.MvarReportTitle = "服务中心设置";
            this.oModel = new ClsGy_SecCenter_Model();
        }

        /// <summary>
        /// Doubles single quotes so the value fits inside a quoted SQL literal. A null value comes
        /// back null and becomes an empty literal once concatenated.
        /// </summary>
        private static string SqlText(string value)
        {
            if (value == null)
            {
                return value;
            }
            return value.Replace("'", "''");
        }

        /// <summary>
        /// Inserts the model with the flags written as 1 or 0 and HOfficeID as a bare number. If
        /// HParentID matches no HItemID, the parent update changes no row.
        /// </summary>
        public override bool AddNew()
        {
            try
            {
                this.oCn.BeginTran();
                this.oCn.RunProc("Insert into " + base.MvarItemKey + 
                    "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark,HOfficeID)  Values('" +
                    SqlText(this.oModel.HNumber) +
                    "','" + SqlText(this.oModel.HName) + "','" +
                    SqlText(this.oModel.HHelpCode) + "','" +
                    SqlText(this.oModel.HShortNumber) + "'," +
                    this.oModel.HParentID.ToString() + "," +
                    this.oModel.HLevel.ToString() + "," +
                    (this.oModel.HEndFlag ? 1 : 0).ToString() + "," +
                    (this.oModel.HStopflag ? 1 : 0).ToString() + ",'" +
                    SqlText(this.oModel.HRemark) + "'," + this.oModel.HOfficeID.ToString() + ")", ref ClsPub.sExeReturnInfo);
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

        /// <summary>
        /// Returns true when a row other than sItemID has HNumber sCode and HStopflag=0. The
        /// match's HItemID is then written into oModel.HItemID, replacing whatever was there.
        /// </summary>
        public override bool HavParentCode(string sCode, long sItemID)
        {
            try
            {
                DataSet set = this.oCn.RunProcReturn("Select * from " + base.MvarItemKey + " Where HStopflag=0 and HNumber='" + 
                    SqlText(sCode) + "' and HItemID<>" + sItemID, base.MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (set.Tables[0].Rows.Count == 0)
                {
                    return false;
                }
                this.oModel.HItemID = Convert.ToInt64(set.Tables[0].Rows[0]["HItemID"]);
                return true;
            }
            catch (Exception exception)
            {
                throw exception;
            }
        }

        /// <summary>
        /// Updates all editable columns of row sItemID from oModel, including HParentID, before the
        /// number procedure and the parent update run.
        /// </summary>
        public override bool ModifyByID(long sItemID)
        {
            try
            {
                this.oCn.BeginTran();
                this.oCn.RunProc("Update " + base.MvarItemKey + " set  HNumber='" + SqlText(this.oModel.HNumber) + 
                    "',HName='" + SqlText(this.oModel.HName) + "',HShortNumber='" + SqlText(this.oModel.HShortNumber) +
                    "',HHelpCode='" + SqlText(this.oModel.HHelpCode) + "',HLevel=" + this.oModel.HLevel.ToString() + 
                    ",HParentID=" + this.oModel.HParentID.ToString() + 
                    ",HEndflag=" + (this.oModel.HEndFlag ? 1 : 0).ToString() + 
                    ",HStopflag=" + (this.oModel.HStopflag ? 1 : 0).ToString() +
                    ",HOfficeID=" + this.oModel.HOfficeID.ToString() + ",HRemark= '" +
                    SqlText(this.oModel.HRemark) + "' Where HItemID=" + sItemID, ref ClsPub.sExeReturnInfo);
                // Each number is sent with a dot appended: new 10.2 and old 10.3 become '10.2.'
                // and '10.3.'.
                this.oCn.RunProc("exec h_p_Gy_UpdateNumber '" + base.MvarItemKey + 
                    "','" + SqlText(this.oModel.HNumber) + ".','" + SqlText(this.HOldNumber) + ".'", ref ClsPub.sExeReturnInfo);
                this.oCn.RunProc("Update " + base.MvarItemKey + " set HEndflag=0 where HItemID=" + 
                    this.oModel.HParentID, ref ClsPub.sExeReturnInfo);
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
