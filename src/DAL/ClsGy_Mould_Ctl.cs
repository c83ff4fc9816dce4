/*
 * Saves mould records into the Gy_Mould table, building each SQL statement as text and passing
 * string values through SqlStr. A caller fills oModel, and HOldNumber when the number changes,
 * then calls AddNew or ModifyByID. Each of these runs its statements in one transaction on the
 * instance's own connection, commits on success, and rolls back and rethrows on any error.
 * HavParentCode looks for another active row with the same number and, when it finds one, writes
 * that row's ID into the shared oModel.
 */
using System;
using System.Data;
using Pub_Class;
using System.Xml.Serialization;
using Model;
using DBUtility;

namespace DAL
{
    /// <summary>
    /// 数据访问类:基础资料项目
    /// </summary>
    public class ClsGy_Mould_Ctl : ClsGy_Base_Ctl
    {
        /// <summary>
        /// Connection that owns the transactions opened by AddNew and ModifyByID; all of their
        /// statements go through it.
        /// </summary>
        private SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
        /// <summary>
        /// Previous number, passed with a trailing dot to h_p_Gy_UpdateNumber; the caller sets it
        /// before saving.
        /// </summary>
        public string HOldNumber;
        public Model.ClsGy_Mould_Model oModel;


		public ClsGy_Mould_Ctl()
		{
            // Table name that every statement in this class concatenates into its SQL.
            MvarItemKey = "Gy_Mould";
            MvarReportTitle = "模具设置";
            oModel = new ClsGy_Mould_Model();
            
		}

        private static string SqlStr(string sValue)
        {
            // Doubles each single quote, so it's becomes it''s inside a quoted SQL literal; null
            // becomes an empty string.
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        #region IClsGy_Base_Ctl
        /// <summary>
        /// 增加
        /// </summary>
        /// <returns></returns>
        public override bool AddNew()
        {
            try
            {
                oCn.BeginTran();
                // Calls DeleteByID for oModel.HItemID before the insert. The insert below leaves
                // HItemID out of its column list, so the new row does not take its ID from oModel.
                this.DeleteByID(this.oModel.HItemID);

                // Booleans are written as 1 or 0 and HProcID as a bare number; string fields go in
                // quoted.
                this.oCn.RunProc("Insert into " + MvarItemKey + "  (HNumber,HBarCode,HName,HHelpCode,HStopflag,HRemark,HPhaseFlag,HhgNumber,HProcID) "
                    + " Values('" + SqlStr(this.oModel.HNumber) + "','" + SqlStr(this.oModel.HBarCode) + "','" + SqlStr(this.oModel.HName) + "','" + SqlStr(this.oModel.HHelpCode)  + "',"
                    + Convert.ToString(this.oModel.HStopflag ? 1 : 0) + ",'" + SqlStr(this.oModel.HRemark) + "'," + Convert.ToString(this.oModel.HPhaseFlag ? 1 : 0)
                    + ",'" + SqlStr(this.oModel.HhgNumber) + "'," + this.oModel.HProcID.ToString() + ")", ref ClsPub.sExeReturnInfo);
                //修改代码前缀
                this.oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + SqlStr(oModel.HNumber) + ".','" + SqlStr(HOldNumber) + ".'", ref ClsPub.sExeReturnInfo);
                // Sets HEndflag to 0 on the row whose HItemID equals oModel.HParentID; if no row
                // has that ID, nothing changes.
                this.oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + this.oModel.HParentID, ref ClsPub.sExeReturnInfo);

                oCn.Commit();
                return true;
            }
            catch (Exception e)
            {
                this.oCn.RollBack();
                throw (e);
            }
        }

        /// <summary>
        /// 根据ID修改
        /// </summary>
        /// <param name="sItemID"></param>
        /// <returns></returns>
        public override bool ModifyByID(Int64 sItemID)
        {
            try
            {
                oCn.BeginTran();
                this.oCn.RunProc("Update " + MvarItemKey + " set  HNumber='" + SqlStr(this.oModel.HNumber) + "',HName='" + SqlStr(this.oModel.HName) + "',HHelpCode='"
                    + SqlStr(this.oModel.HHelpCode)  + "',HStopflag=" + Convert.ToString(this.oModel.HStopflag ? 1 : 0) + ",HhgNumber='"
                        + SqlStr(oModel.HhgNumber) + "',HPhaseFlag=" + Convert.ToString(this.oModel.HPhaseFlag ? 1 : 0) + ",HBarCode='" + SqlStr(oModel.HBarCode)
                        + "',HProcID=" + this.oModel.HProcID.ToString() + ",HRemark= '" + SqlStr(this.oModel.HRemark) + "' Where HItemID=" + sItemID, ref ClsPub.sExeReturnInfo);
                //修改代码前缀
                this.oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + SqlStr(oModel.HNumber) + ".','" + SqlStr(HOldNumber) + ".'", ref ClsPub.sExeReturnInfo);

                this.oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + this.oModel.HParentID, ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (Exception e)
            {
                this.oCn.RollBack();
                throw (e);
            }
        }
        #endregion
        /// <summary>
        /// 验证此代码是否是“item_"级别下代码
        /// </summary>
        /// <param name="sCode"></param>
        /// <returns></returns>
        public override bool HavParentCode(string sCode, Int64 sItemID)
        {
            try
            {
                // Matches only rows with HStopflag=0, the same number and a different HItemID, so
                // the record being edited never matches itself.
                DataSet rds = this.oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + SqlStr(sCode) + "' and HItemID<>" + sItemID, MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (rds.Tables[0].Rows.Count == 0) return false;
                // Overwrites oModel.HItemID with the first match's ID. AddNew later passes this
                // same field to DeleteByID, so the order of calls matters.
                oModel.HItemID = Convert.ToInt64(rds.Tables[0].Rows[0]["HItemID"]);
                return true;
            }
            catch (Exception e)
            {
                throw (e);
            }
        }
    }
}
