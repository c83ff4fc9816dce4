/*
 * Saves rows of Gy_MainMaterial, a table that has only the shared code, name, parent and level
 * columns. The caller sets oModel, and HOldNumber ahead of an edit, then calls AddNew or
 * ModifyByID. All statements of one call share a transaction on oCn, which commits at the end or
 * rolls back and rethrows when any statement throws. Both saves then set HEndflag=0 on the parent
 * row. HavParentCode reports whether another active row already uses a number.
 */
using System;
namespace DAL
{
    public class ClsGy_MainMaterial_Ctl : DBUtility.ClsGy_Base_Ctl
    {
        private SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
        public string HOldNumber;
        public Model.ClsGy_MainMaterial_Model oModel = new Model.ClsGy_MainMaterial_Model();
        public ClsGy_MainMaterial_Ctl()
            : base()
        {
            MvarItemKey = "Gy_MainMaterial";
            MvarReportTitle = "材质";
            oModel = new Model.ClsGy_MainMaterial_Model();
        }
        private static string SqlText(string sValue)
        {
            return sValue == null ? null : sValue.Replace("'", "''");
        }
        public override bool AddNew()
        {
            try
            {
                oCn.BeginTran();
                // Booleans are written as 1 or 0. HParentID and HLevel go in unquoted, as numbers.
                oCn.RunProc("Insert into " + MvarItemKey + "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark)  Values('" + SqlText(oModel.HNumber) + "','" +
                 SqlText(oModel.HName) + "','" + SqlText(oModel.HHelpCode) + "','" + SqlText(oModel.HShortNumber) + "'," + oModel.HParentID.ToString() + "," + oModel.HLevel.ToString() + "," + Convert.ToString(oModel.HEndFlag ? 1 :
           0) + "," + Convert.ToString(oModel.HStopflag ? 1 : 0) + ",'" + SqlText(oModel.HRemark) + "')",
                 ref Pub_Class.ClsPub.sExeReturnInfo);
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID, ref Pub_Class.ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (Exception ee)
            {
                oCn.RollBack();
                throw ee;
            }
        }
        public override bool ModifyByID(long sItemID)
        {
            try
            {
                oCn.BeginTran();
                oCn.RunProc("Update " + MvarItemKey + " set  HNumber='" + SqlText(oModel.HNumber) + "',HName='" + SqlText(oModel.HName) + "',HShortNumber='" + SqlText(oModel.HShortNumber) + "',HHelpCode='" + SqlText(oModel.HHelpCode) + "',HLevel=" + oModel.HLevel.ToString() + ",HParentID=" + oModel.HParentID.ToString() + ",HEndflag=" + Convert.ToString(oModel.HEndFlag ? 1 : 0) + ",HStopflag=" + Convert.ToString(oModel.HStopflag ? 1 : 0) + ",HRemark= '" + SqlText(oModel.HRemark) + "' Where HItemID=" + sItemID, ref Pub_Class.ClsPub.sExeReturnInfo);
                // Runs after the row update and passes the table name, the new number and the old
                // number, each with a '.' appended. For example, new 0102 and old 0101 are sent as
                // '0102.' and '0101.'.
                oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + SqlText(oModel.HNumber) + ".','" + SqlText(HOldNumber) + ".'", ref Pub_Class.ClsPub.sExeReturnInfo);
                // This update is repeated on edit because HParentID may now name a different
                // parent.
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID, ref Pub_Class.ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (Exception ee)
            {
                oCn.RollBack();
                throw ee;
            }
        }
        /// <summary>
        /// Looks for an active row (HStopflag=0) with code sCode whose id is not sItemID. For
        /// example, with sCode 01 and sItemID 5, if row 3 holds 01 the method returns true and
        /// oModel.HItemID becomes 3, overwriting the id that was there.
        /// </summary>
        public override bool HavParentCode(string sCode, long sItemID)
        {
            //'通过代码得到数据 
            try
            {
                System.Data.DataSet Ds;
                Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + SqlText(sCode) + "' and HItemID<>" + sItemID, MvarItemKey, ref Pub_Class.ClsPub.sExeReturnInfo);
                if (Ds.Tables[0].Rows.Count == 0) return false;
                oModel.HItemID = Convert.ToInt64(Ds.Tables[0].Rows[0]["HItemID"]);
                return true;
            }
            catch (Exception ee)
            {
                throw ee;
            }
        }
    }
}
