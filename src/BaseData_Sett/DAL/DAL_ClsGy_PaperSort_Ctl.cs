/*
 * Saves document-type records to the Gy_PaperSort table, building each SQL statement as text from
 * the public oModel fields and running it on the one oCn connection. AddNew and ModifyByID each
 * wrap their writes in a transaction, write the row, then set HEndflag to 0 on the row named by
 * HParentID, and roll back and rethrow when a step throws. ModifyByID also runs
 * h_p_Gy_UpdateNumber with the new and old numbers, so HOldNumber must hold the number from before
 * editing. HavParentCode reports whether another active row already has a given number.
 */
using System;
using System.Windows.Forms;

using Pub_Class;
using DBUtility;




namespace DAL
{
    public class ClsGy_PaperSort_Ctl : DBUtility.ClsGy_Base_Ctl
    {
        SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();  //数据库操作实例
        public Model.ClsGy_PaperSort_Model oModel = new Model.ClsGy_PaperSort_Model();   //数据模型对象


        /// <summary>
        /// Holds the pre-edit number; only ModifyByID reads it.
        /// </summary>
        public string HOldNumber;


        public ClsGy_PaperSort_Ctl()
        {
            this.MvarItemKey = "Gy_PaperSort";
            this.MvarReportTitle = "证件类别设置";


            oModel = new Model.ClsGy_PaperSort_Model();
        }

        /// <summary>
        /// Doubles each single quote for use inside a quoted SQL literal, e.g. A'B becomes A''B;
        /// null passes through, and null in the concatenation becomes an empty string.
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



                // Numeric fields are appended unquoted and the two booleans become 1 or 0.
                oCn.RunProc("Insert into " + MvarItemKey + "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark)  Values('" + SqlText(this.oModel.HNumber) + "','" + SqlText(this.oModel.HName) +
                "','" + SqlText(this.oModel.HHelpCode) + "','" + SqlText(this.oModel.HShortNumber) + "'," + this.oModel.HParentID.ToString() +
                "," + this.oModel.HLevel.ToString() + "," + Convert.ToString(this.oModel.HEndFlag ? 1 : 0) + "," + Convert.ToString((this.oModel.HStopflag) ? 1 : 0) + ",'" + SqlText(this.oModel.HRemark) + "')",ref ClsPub.sExeReturnInfo);
             


                // Marks the parent as no longer a leaf once it has this child; a HParentID with no
                // matching row changes nothing.
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + this.oModel.HParentID, ref ClsPub.sExeReturnInfo);

                
                oCn.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // Rollback comes before the rethrow so neither the insert nor the parent update
                // remains.
                oCn.RollBack();
                throw ex;
            }
        }

        public override bool ModifyByID(long sItemID)
        {
            try
            {
                oCn.BeginTran();


                
    // Rewrites all columns of the row whose HItemID is sItemID; oModel.HItemID is not used here.
    oCn.RunProc
    (
        "Update " + MvarItemKey + " set " + 
        " HNumber='" + SqlText(this.oModel.HNumber) + 
        "',HName='" + SqlText(this.oModel.HName) + 
        "',HShortNumber='" + SqlText(this.oModel.HShortNumber) + 
        "',HHelpCode='" + SqlText(this.oModel.HHelpCode) + 
        "',HLevel=" + this.oModel.HLevel.ToString() + 
        ",HParentID=" + this.oModel.HParentID.ToString() + 
        ",HEndflag=" + Convert.ToString(this.oModel.HEndFlag ? 1 : 0) +
        ",HStopflag=" + Convert.ToString((this.oModel.HStopflag) ? 1 : 0) +
        ",HRemark= '" + SqlText(this.oModel.HRemark) + 
        "' Where HItemID=" + sItemID, ref ClsPub.sExeReturnInfo
    );



                // New and old numbers each get a trailing period, e.g. 03 and 01 become '03.' and
                // '01.'.
                oCn.RunProc ( 
                    "exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + SqlText(this.oModel.HNumber) + ".','" + SqlText(this.HOldNumber) + ".'", ref ClsPub.sExeReturnInfo);
                    // Clears HEndflag on the current parent only; a former parent is not updated.
                    oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + this.oModel.HParentID, ref Pub_Class.ClsPub.sExeReturnInfo);
                oCn.Commit();

                return true;

            }
            catch (Exception ex)
            {
                oCn.RollBack();
                throw ex;
            }
        }

        public override bool HavParentCode(string sCode,long sItemID)
        {
            try
            {
                // Excludes the row sItemID and stopped rows from the match.
                System.Data.DataSet Ds = oCn.RunProcReturn
                    ("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + SqlText(sCode) + "' and HItemID<>"+ sItemID, MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (Ds.Tables[0].Rows.Count == 0) return false;
                // The found row's ID replaces oModel.HItemID as a side effect of a true result.
                oModel.HItemID = Convert.ToInt64(Ds.Tables[0].Rows[0]["HItemID"]);
                return true;

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
