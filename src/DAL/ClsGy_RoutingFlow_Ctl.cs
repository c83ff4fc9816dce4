/*
 * Saves records of the Gy_RoutingFlow table, which form a tree through HParentID, HLevel and
 * HEndFlag. AddNew and ModifyByID each open a transaction on the shared ClsCN wrapper. They write
 * the row from oModel, then set HEndflag=0 on the parent, and commit. On any exception they roll
 * back and rethrow. ModifyByID also calls h_p_Gy_UpdateNumber with the new and old codes, so
 * HOldNumber must hold the code from before the edit. HavParentCode checks whether another active
 * row already uses a code.
 */
using System;
using System.Data;
using System.Windows.Forms;
using SQLHelper;
using Model;
using Pub_Class;
using Pub_Control;
namespace DAL
{
    public class ClsGy_RoutingFlow_Ctl:DBUtility.ClsGy_Base_Ctl
    {
        private ClsCN oCn = new ClsCN();
        /// <summary>
        /// Code the record had before editing; ModifyByID passes it to the renumbering procedure,
        /// so it must be set before that call.
        /// </summary>
        public string HOldNumber;
        public Model.ClsGy_RoutingFlow_Model oModel = new Model.ClsGy_RoutingFlow_Model();
        public ClsGy_RoutingFlow_Ctl()
        {
            MvarItemKey = "Gy_RoutingFlow";
            MvarReportTitle = "工艺流设置";
            oModel = new Model.ClsGy_RoutingFlow_Model();
        }

        /// <summary>
        /// Takes an object, so a null value becomes an empty string; it then doubles single quotes
        /// so the text stays inside a literal, turning A'B into A''B.
        /// </summary>
        private static string SqlText(object sValue)
        {
            return Convert.ToString(sValue).Replace("'", "''");
        }

        public override bool AddNew()
        {
            try
            {
                oCn.BeginTran();
                // Text fields are quoted through SqlText, numeric IDs and levels are concatenated
                // bare, and the two booleans are written as 1 or 0.
                oCn.RunProc("Insert into " + MvarItemKey + "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark)" +
                    "  Values('" + SqlText(oModel.HNumber) + "','" + SqlText(oModel.HName) + "','" + SqlText(oModel.HHelpCode) + "','" + SqlText(oModel.HShortNumber) + "'," +
                    oModel.HParentID + "," + oModel.HLevel + "," + Convert.ToString(oModel.HEndFlag ? 1 : 0) + "," + Convert.ToString(oModel.HStopflag ? 1 : 0) + ",'" + SqlText(oModel.HRemark) + "')"
                    , ref ClsPub.sExeReturnInfo);
                // The parent now has a child, so it is marked as not being a leaf. For a root
                // record with HParentID 0, this update matches only a row whose HItemID is 0.
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID, ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (Exception ekk)
            {
                // Rolling back undoes both the insert and the parent update, so a failure never
                // leaves one without the other.
                oCn.RollBack();
                throw ekk;
            }
        }

        public override bool ModifyByID(long sItemID)
        {
            try
            {
                oCn.BeginTran();
                oCn.RunProc("Update " + MvarItemKey + " set  HNumber='" + SqlText(oModel.HNumber) + "',HName='" + SqlText(oModel.HName) + "',HShortNumber='" + SqlText(oModel.HShortNumber) + "',HHelpCode='" + SqlText(oModel.HHelpCode) + "'," +
                " HLevel=" + oModel.HLevel.ToString() + ",HParentID=" + oModel.HParentID.ToString() + "" +
                ",HEndflag=" + Convert.ToString(oModel.HEndFlag ? 1 : 0) + ",HStopflag=" + Convert.ToString(oModel.HStopflag ? 1 : 0) + ",HRemark= '" + SqlText(oModel.HRemark) + "' Where HItemID=" + sItemID, ref ClsPub.sExeReturnInfo);
                // Both codes get a trailing dot before being sent; for example, new 01 and old 02
                // are passed as '01.' and '02.'. The call is inside the transaction, so it rolls
                // back together with the row update.
                oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + SqlText(oModel.HNumber) + ".','" + SqlText(HOldNumber) + ".'", ref ClsPub.sExeReturnInfo);
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID, ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (Exception ekk)
            {
                oCn.RollBack();
                throw ekk;
            }
        }

        public override bool HavParentCode(string sCode, long sItemID)
        {
            try
            {
                // The record with sItemID is excluded, so an edited record does not match its own
                // code; stopped rows are ignored.
                DataSet oDs = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + SqlText(sCode) + "' and HItemID<>" + sItemID, MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (oDs.Tables[0].Rows.Count == 0) return false;
                // Side effect: when a match is found, oModel.HItemID is overwritten with the
                // matching row's ID.
                oModel.HItemID = Convert.ToInt64(oDs.Tables[0].Rows[0]["HItemID"]);
                return true;

            }
            catch (Exception ekk)
            {

                throw ekk;
            }
        }
    }
}
