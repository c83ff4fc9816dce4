/*
 * Saves Gy_Safety rows held in the public oModel and keeps parent rows' HEndflag at 0. Each write
 * method opens a transaction on oCn, runs its statements in order, and commits; any exception
 * rolls everything back and is rethrown. Text fields pass through SqlText, and flags become 1 or 0
 * in the SQL. HavParentCode reports whether an active row other than a given ID already uses a
 * code, and stores that row's ID in oModel.
 */
using System;
using System.Data;
using Model;
using SQLHelper;
using Pub_Class;
using DBUtility;

namespace DAL
{
    public class ClsGy_Safety_Ctl : ClsGy_Base_Ctl 
    {
 
	    //OldNumber
	    public String HOldNumber;
	   private ClsCN oCn=new ClsCN();
        public Model.ClsGy_Safety_Model oModel =new Model.ClsGy_Safety_Model();

        public ClsGy_Safety_Ctl()
        {
            MvarItemKey = "Gy_Safety";
            MvarReportTitle = "安全项目设置";
            oModel = new Model.ClsGy_Safety_Model();
        }

        private static string SqlText(string sValue)
        {
            // For example, a'b becomes a''b; a null value stays null and is written into the SQL
            // as an empty string.
            return sValue == null ? sValue : sValue.Replace("'", "''");
        }

        public override bool AddNew()
        {
            try
            {
                oCn.BeginTran();     
                oCn.RunProc("Insert into " +  MvarItemKey + "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark) " +  " Values('" + SqlText(oModel.HNumber) + "','" + SqlText(oModel.HName) + "','" + SqlText(oModel.HHelpCode) + "','" + SqlText(oModel.HShortNumber) + "'," +  oModel.HParentID.ToString() + "," + oModel.HLevel.ToString() + "," + Convert.ToString(oModel.HEndFlag==true?1:0) + "," + Convert.ToString(oModel.HStopflag==true?1:0) + ",'" + SqlText(oModel.HRemark) + "')",ref ClsPub.sExeReturnInfo);
                // Clearing the parent's HEndflag after the insert means a parent with children
                // ends up with HEndflag=0. If the update fails, the insert is rolled back as well.
                oCn.RunProc("Update " +  MvarItemKey + " set HEndflag=0 where HItemID="+ oModel.HParentID,  ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (Exception err)
            {
                oCn.RollBack();
                throw err;
            }

        }
        public override bool ModifyByID(long sItemID)
        {
            try
            {
                oCn.BeginTran();
                string sSql="Update " + MvarItemKey + " set  HNumber='" + SqlText(oModel.HNumber) + "',HName='" + SqlText(oModel.HName) +"',HShortNumber='" + SqlText(oModel.HShortNumber) +"',HHelpCode='" + SqlText(oModel.HHelpCode) +"'," + "HLevel=" +  oModel.HLevel.ToString() + ",HParentID=" + oModel.HParentID.ToString() + ",HEndflag=" + Convert.ToString(oModel.HEndFlag==true?1:0) + ",HStopflag=" + Convert.ToString(oModel.HStopflag==true?1:0) + ",HRemark= '" + SqlText(oModel.HRemark) +  "' Where HItemID=" + sItemID;
                oCn.RunProc(sSql,ref ClsPub.sExeReturnInfo);

                // Both codes get a trailing '.', e.g. new 0102 and old 0101 become '0102.' and
                // '0101.'. HOldNumber has to be assigned before this call.
                oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + SqlText(oModel.HNumber) + ".','" + SqlText(HOldNumber) + ".'", ref ClsPub.sExeReturnInfo);
            
                // Uses the HParentID just saved, so a row moved under a new parent sets HEndflag=0
                // on that new parent.
                oCn.RunProc("Update " +  MvarItemKey + " set HEndflag=0 where HItemID="+ oModel.HParentID,  ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (Exception err)
            {
                oCn.RollBack();
                throw err;
            }


        }
        public override bool HavParentCode(string sCode,long sItemID)
        {
            try
            {
                // Only rows with HStopflag=0 count, and the row being edited is excluded by its
                // ID.
                DataSet Ds = oCn.RunProcReturn("Select * from " +  MvarItemKey + " Where HStopflag=0 and HNumber='" + SqlText(sCode) + "' and HItemID<>" + sItemID, MvarItemKey,ref ClsPub.sExeReturnInfo);
                if (Ds.Tables[0].Rows.Count == 0)
                    return false;
                else
                {
                    // This overwrites the model's own HItemID with the ID of the matching row.
                    oModel.HItemID = Convert.ToInt64(Ds.Tables[0].Rows[0]["HItemID"]);
                    return true;
                }
            }
            catch (Exception err)
            {
                throw err;
            }


        }
    }
}
