/*
 * Maintains Gy_AreaUser records for the area settings screen, linked into a tree by HParentID,
 * HLevel and HEndFlag. AddNew and ModifyByID write oModel, and in the same transaction each clears
 * HEndflag on the parent row. HavParentCode looks for another active record with a given number.
 * Errors roll back and are rethrown. Before ModifyByID is called, HOldNumber must hold the number
 * the record had before the edit.
 */
using System;
using System.Linq;
using SQLHelper;
using Model;
using DBUtility;
using System.Data;
using System.Windows.Forms;
using Pub_Class;
using Pub_Control;
using System.Data.Sql;

namespace DAL
{
    public class ClsGy_AreaUser_Ctl : ClsGy_Base_Ctl
    {
        /// <summary>
        /// Private connection object; every query and transaction here goes through it, cast to
        /// ClsSqlHelper.
        /// </summary>
        private ClsCN oCn = new ClsCN();
        public string HOldNumber;
        public ClsGy_AreaUser_Model oModel = new ClsGy_AreaUser_Model();
        public ClsGy_AreaUser_Ctl()
        {
            
            MvarItemKey = "Gy_AreaUser";
            MvarReportTitle = "小区设置";

            oModel = new ClsGy_AreaUser_Model();
            
        }
        private static string SafeSql(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }
        public override bool AddNew()
        {
            // Boolean flags are written as 1 or 0. The parent update runs after the insert and
            // changes no rows when HParentID matches no HItemID.
            try
            {
                ((ClsSqlHelper)oCn).BeginTran();
                ((ClsSqlHelper)oCn).RunProc("Insert into " + MvarItemKey + "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark,HAddress) " +
                      " Values('" + SafeSql(oModel.HNumber) + "','" + SafeSql(oModel.HName) + "','" + SafeSql(oModel.HHelpCode) + "','" + SafeSql(oModel.HShortNumber) + "'," + oModel.HParentID + "," + oModel.HLevel + "," +
                         Convert.ToString(oModel.HEndFlag ? 1 : 0) + "," + Convert.ToString(oModel.HStopflag ? 1 : 0) + ",'"
                         + SafeSql(oModel.HRemark) + "','" + SafeSql(oModel.HAddress) + "')", ref ClsPub.sExeReturnInfo);
                ((ClsSqlHelper)oCn).RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID, ref ClsPub.sExeReturnInfo);
                ((ClsSqlHelper)oCn).Commit();
                return true;
            }
            catch (Exception err)
            {
                ((ClsSqlHelper)oCn).RollBack();
                throw err;
            }
        }
        public override bool ModifyByID(long sItemID)
        {
            // After the row update, the number change is passed to h_p_Gy_UpdateNumber with a dot
            // appended to both values. For example, new 02 and old 01 are sent as '02.' and '01.'.
            // If HOldNumber is null, SafeSql turns it into "", so the old value sent is just '.'.
            try
            {
                ((ClsSqlHelper)oCn).BeginTran();
                ((ClsSqlHelper)oCn).RunProc("Update " + MvarItemKey + " set  HNumber='" + SafeSql(oModel.HNumber)
                    + "',HName='" + SafeSql(oModel.HName) + "',HShortNumber='" + SafeSql(oModel.HShortNumber) + "',HHelpCode='" + SafeSql(oModel.HHelpCode)
                    + "',HLevel=" + oModel.HLevel  + ",HParentID=" + oModel.HParentID 
                    + ",HEndflag=" + Convert.ToString(oModel.HEndFlag ? 1 : 0) + ",HStopflag=" + Convert.ToString(oModel.HStopflag ? 1 : 0) 
                    + ",HAddress='" + SafeSql(oModel.HAddress) + "',HRemark= '" + SafeSql(oModel.HRemark)
                    + "' Where HItemID=" + sItemID, ref ClsPub.sExeReturnInfo);

                ((ClsSqlHelper)oCn).RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + SafeSql(oModel.HNumber) + ".','" + SafeSql(HOldNumber) + ".'", ref ClsPub.sExeReturnInfo);
                ((ClsSqlHelper)oCn).RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID, ref ClsPub.sExeReturnInfo);
                ((ClsSqlHelper)oCn).Commit();
                return true;
            }
            catch (Exception err)
            {
                ((ClsSqlHelper)oCn).RollBack();
                throw err;
            }
        }
        public override bool HavParentCode(string sCode, long sItemID)
        {
            // Ignores stopped records and the record with sItemID itself. On a match the found
            // HItemID overwrites oModel.HItemID, which matters if oModel is about to be saved.
            try
            {
                DataSet Ds = ((ClsSqlHelper)oCn).RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + SafeSql(sCode) + "' and HItemID<>" + sItemID + "", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (Ds.Tables[0].Rows.Count == 0)
                    return false;
                oModel.HItemID = Convert.ToInt64(((DataSet)Ds).Tables[0].Rows[0]["HItemID"]);

                return true;

            }
            catch (Exception er)
            {
                throw er;
            }
        }
    }
}
