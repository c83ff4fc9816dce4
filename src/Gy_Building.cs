/*
 * Stores two tree-shaped basic-data tables, one per class, using the same insert, update and
 * duplicate-number lookup logic; the building class also stores HCollectID. Each method builds its
 * SQL text from the fields of the public oModel. A caller therefore fills oModel (and HOldNumber
 * before an edit) and then calls AddNew or ModifyByID. Writes run between BeginTran and Commit on
 * the private oCn, and any exception triggers RollBack before it is rethrown. After each write the
 * row named by oModel.HParentID has HEndflag set to 0, and HavParentCode writes the matched row's
 * ID back into oModel.HItemID.
 */
using System;
using System.Data;
using System.Windows.Forms;
using SQLHelper;
using Pub_Class;
using Pub_Control;

using DBUtility;
using Model;
namespace DAL
{
    /// <summary>
    /// 楼座设置
    /// </summary>
    public class ClsGy_Building_Ctl : ClsGy_Base_Ctl
    {
        /// <summary>
        /// Each instance has its own connection object, and every transaction that AddNew or
        /// ModifyByID opens is committed or rolled back on this same object.
        /// </summary>
        private ClsCN oCn = new ClsCN();
        public ClsGy_Building_Model oModel = new ClsGy_Building_Model();
        /// <summary>
        /// Holds the number the record had before editing; ModifyByID passes it to
        /// h_p_Gy_UpdateNumber, and nothing in this class assigns it.
        /// </summary>
        public string HOldNumber;
        public ClsGy_Building_Ctl()
        {
            // MvarItemKey is the table name that is concatenated into every statement below.
            MvarItemKey = "Gy_Building";
            MvarReportTitle = "楼号设置";
            oModel = new ClsGy_Building_Model();  
        }
        /// <summary>
        /// Doubles each apostrophe so a value stays inside its '...' SQL literal, e.g. O'Neil
        /// becomes O''Neil; a null passes through and concatenates as nothing between the quotes.
        /// </summary>
        private static string Quote(string sValue)
        {
            return sValue == null ? null : sValue.Replace("'", "''");
        }
        public override bool AddNew()
        {
            try
            {
                // The insert and the parent update share one transaction, so if the parent update
                // fails the new row is discarded too.
                oCn.BeginTran();
                // Booleans are written as 1 or 0 and numeric IDs go in unquoted; the new row's
                // HItemID is not read back here.
                oCn.RunProc(@"Insert into " + MvarItemKey + "  (HNumber,HName,HHelpCode," +
                    "HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark,HCollectID) " +
                    " Values('" + Quote(oModel.HNumber) + "','" + Quote(oModel.HName) + "','" + Quote(oModel.HHelpCode) + "','"+Quote(oModel.HShortNumber)+"'," + oModel.HParentID.ToString() + "," +
                    oModel.HLevel.ToString() + "," + Convert.ToString(oModel.HEndFlag ? 1 : 0) + ","+  Convert.ToString(oModel.HStopflag ? 1 : 0) + ",'" +
                    Quote(oModel.HRemark) + "',"+oModel.HCollectID.ToString()+")", ref ClsPub.sExeReturnInfo);

                // Clears HEndflag on the parent row so that a row with children is no longer
                // flagged as an end node; when no row has an HItemID equal to HParentID, nothing
                // changes.
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID, ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (System.Exception ex)
            {
                // Undoes every statement already run in this transaction before the exception
                // reaches the caller.
                oCn.RollBack();
                throw ex;
            }
        }
        public override bool ModifyByID(long sItemID)
        {
            try
            {
                oCn.BeginTran();
                // Overwrites every editable column of the row whose HItemID equals sItemID,
                // including HParentID, so moving a record under another parent happens here.
                oCn.RunProc("Update " + MvarItemKey + " set  HNumber='" + Quote(oModel.HNumber) + "',HName='" +
                           Quote(oModel.HName) + "',HShortNumber='"+Quote(oModel.HShortNumber)+"',HHelpCode='" + Quote(oModel.HHelpCode) +
                           "',HLevel=" + oModel.HLevel.ToString() + ",HParentID=" + oModel.HParentID.ToString() +
                           ",HEndflag=" + Convert.ToString(oModel.HEndFlag ? 1 : 0) +
                           ",HStopflag=" + Convert.ToString(oModel.HStopflag ? 1 : 0) +
                           ",HCollectID=" + oModel.HCollectID.ToString() +
                           ",HRemark= '" +
                           Quote(oModel.HRemark) + "' Where HItemID=" + sItemID, ref ClsPub.sExeReturnInfo);

                // Appends a dot to both the new and the old number before passing them with the
                // table name, e.g. HNumber 01.02 and HOldNumber 01.01 are sent as '01.02.' and
                // '01.01.'.
                oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + Quote(oModel.HNumber) + ".','" + Quote(HOldNumber) + ".'", ref ClsPub.sExeReturnInfo);
                // Marks the current parent as having children; the former parent's HEndflag is
                // left unchanged.
                oCn.RunProc("Update "+MvarItemKey+" set HEndflag=0 where HItemID="+oModel.HParentID, ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (System.Exception ex)
            {
                oCn.RollBack();
                throw ex;
            }
        }
        public override bool HavParentCode(string sCode, long sItemID)
        {
            try
            {
                // Looks for an active row (HStopflag=0) with the same number but a different ID
                // from sItemID, so a record being edited does not match its own number.
                DataSet DS = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + Quote(sCode) + "' and HItemID<>" + sItemID, MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (DS.Tables[0].Rows.Count == 0) return false;

                // On a match, oModel.HItemID is overwritten with the first matching row's ID, so
                // callers cannot rely on it still holding the record's own ID after this call.
                oModel.HItemID = Convert.ToInt64(DS.Tables[0].Rows[0]["HItemID"]);

                return true;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }
    }

    /// <summary>
    /// Uses the same logic as the building class against the Gy_SellType table, without the
    /// HCollectID column.
    /// </summary>
    public class ClsGy_SellType_Ctl : ClsGy_Base_Ctl
    {
        private ClsCN oCn = new ClsCN();
        public ClsGy_SellType_Model oModel = new ClsGy_SellType_Model();
        public string HOldNumber;
        public ClsGy_SellType_Ctl()
        {
            MvarItemKey = "Gy_SellType";
            MvarReportTitle = "营销类型设置";
            oModel = new ClsGy_SellType_Model();
        }
        private static string Quote(string sValue)
        {
            return sValue == null ? null : sValue.Replace("'", "''");
        }
        public override bool AddNew()
        {
            try
            {
                oCn.BeginTran();
                oCn.RunProc(@"Insert into " + MvarItemKey + "  (HNumber,HName,HHelpCode," +
                    "HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark) " +
                    " Values('" + Quote(oModel.HNumber) + "','" + Quote(oModel.HName) + "','" + Quote(oModel.HHelpCode) + "','"+Quote(oModel.HShortNumber)+"'," + oModel.HParentID.ToString() + "," +
                    oModel.HLevel.ToString() + "," + Convert.ToString(oModel.HEndFlag ? 1 : 0) + ","+  Convert.ToString(oModel.HStopflag ? 1 : 0) + ",'" +
                    Quote(oModel.HRemark) + "')", ref ClsPub.sExeReturnInfo);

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
                oCn.RunProc("Update " + MvarItemKey + " set  HNumber='" + Quote(oModel.HNumber) + "',HName='" +
                           Quote(oModel.HName) + "',HShortNumber='"+Quote(oModel.HShortNumber)+"',HHelpCode='" + Quote(oModel.HHelpCode) +
                           "',HLevel=" + oModel.HLevel.ToString() + ",HParentID=" + oModel.HParentID.ToString() +
                           ",HEndflag=" + Convert.ToString(oModel.HEndFlag ? 1 : 0) +
                           ",HStopflag=" + Convert.ToString(oModel.HStopflag ? 1 : 0) +
                           ",HRemark= '" +
                           Quote(oModel.HRemark) + "' Where HItemID=" + sItemID, ref ClsPub.sExeReturnInfo);

                oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + Quote(oModel.HNumber) + ".','" + Quote(HOldNumber) + ".'", ref ClsPub.sExeReturnInfo);
                oCn.RunProc("Update "+MvarItemKey+" set HEndflag=0 where HItemID="+oModel.HParentID, ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (System.Exception ex)
            {
                oCn.RollBack();
                throw ex;
            }
        }
        public override bool HavParentCode(string sCode, long sItemID)
        {
            try
            {
                // Runs the same duplicate-number check as the building class, and a match here
                // also replaces oModel.HItemID.
                DataSet DS = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + Quote(sCode) + "' and HItemID<>" + sItemID, MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (DS.Tables[0].Rows.Count == 0) return false;

                oModel.HItemID = Convert.ToInt64(DS.Tables[0].Rows[0]["HItemID"]);

                return true;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }
    }
}
