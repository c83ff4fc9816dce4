/*
 * Keeps a tree of customer-source entries in the table named by MvarItemKey, writing oModel's
 * fields through the oCn connection. AddNew and ModifyByID each run their statements inside one
 * transaction. Each also clears the end flag on the parent row, so that parent stops being a leaf
 * once a child points at it. ModifyByID needs HOldNumber set before the call, because it passes
 * both the old and the new code to a stored procedure. HavParentCode finds an active entry by code
 * and leaves its ID in oModel.
 */
using System;
using System.Data;
using Pub_Class;
using Pub_Control;

namespace DAL
{
    /// <summary>
    /// 客户来源 
    /// </summary>
    public class ClsGy_CusFrom_Ctl : DBUtility.ClsGy_Base_Ctl
    {
        private SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
        // 定义一个 Model 的实例对象
        public Model.ClsGy_CusFrom_Model oModel = new Model.ClsGy_CusFrom_Model();

        // 老代码
        public string HOldNumber;

        public ClsGy_CusFrom_Ctl()
        {
            MvarItemKey = "Gy_CusFrom";
            MvarReportTitle = "客户来源";

            oModel = new Model.ClsGy_CusFrom_Model();
        }

        /// <summary>
        /// Doubles each single quote so the value stays inside one quoted SQL literal, e.g. a'b
        /// becomes a''b; null stays null and, once concatenated, gives an empty literal ''.
        /// </summary>
        private static string SqlStr(string sValue)
        {
            return sValue == null ? null : sValue.Replace("'", "''");
        }

        /// <summary>
        ///增加一条记录
        /// </summary>
        /// <returns></returns>
        public override bool AddNew()
        {
            try
            {
                oCn.BeginTran();
                // Boolean flags are written as 1 or 0, while HParentID and HLevel go in unquoted
                // as numbers.
                oCn.RunProc("Insert into " + MvarItemKey + "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark)  Values('" + SqlStr(oModel.HNumber) + "','" + SqlStr(oModel.HName) + "','" + SqlStr(oModel.HHelpCode) + "','" + SqlStr(oModel.HShortNumber) + "'," + oModel.HParentID + "," + oModel.HLevel + "," + (Convert.ToString(this.oModel.HEndFlag == true ? 1 : 0)) + "," + (Convert.ToString(this.oModel.HStopflag == true ? 1 : 0)) + ",'" + SqlStr(oModel.HRemark) + "')", ref ClsPub.sExeReturnInfo);
                // Runs after the insert in the same transaction, so a failure in either statement
                // rolls both back.
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + this.oModel.HParentID, ref ClsPub.sExeReturnInfo);
                oCn.Commit();

                return true;
            }
            catch (Exception err)
            {
                
                // Undoes every statement since BeginTran, then rethrows so the caller still sees
                // the failure.
                oCn.RollBack();
                throw err;
            }
        }



        public override bool ModifyByID(long sItemID)
        {
            try
            {
                oCn.BeginTran();
                oCn.RunProc("Update " + MvarItemKey + " set  HNumber='" + SqlStr(oModel.HNumber) + "',HName='" + SqlStr(oModel.HName) + "',HShortNumber='" + SqlStr(oModel.HShortNumber) + "',HHelpCode='" + SqlStr(oModel.HHelpCode) + "',HLevel=" + this.oModel.HLevel + ",HParentID=" + this.oModel.HParentID + ",HEndflag=" + (Convert.ToString(this.oModel.HEndFlag == true ? 1 : 0)) + ",HStopflag=" + (Convert.ToString(this.oModel.HStopflag == true ? 1 : 0)) + ",HRemark= '" + SqlStr(oModel.HRemark) + "' Where HItemID=" + sItemID, ref  ClsPub.sExeReturnInfo);
                // A dot is appended to both the new and the old code before they are sent, e.g.
                // new 01.02 and old 01.01 are passed as '01.02.' and '01.01.'.
                oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + SqlStr(oModel.HNumber) + ".','" + SqlStr(HOldNumber) + ".'", ref ClsPub.sExeReturnInfo);
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + this.oModel.HParentID, ref ClsPub.sExeReturnInfo);
                oCn.Commit();

                return true;
            }
            catch (Exception err)
            {
               
                oCn.RollBack();
                throw err;
            }
        }

        public override bool HavParentCode(string sCode, long sItemID)
        {
            try
            {
                DataSet DS = new DataSet();
                // Excluding sItemID stops the entry being edited from matching its own code, and
                // stopped entries are never counted.
                DS = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + SqlStr(sCode) + "' and HItemID<>" + sItemID + "", MvarItemKey, ref  ClsPub.sExeReturnInfo);
                if (DS.Tables[0].Rows.Count == 0)
                    return false;
                // Only the first match's ID is kept, in oModel.HItemID.
                oModel.HItemID =Convert.ToInt64(DS.Tables[0].Rows[0]["HItemID"]);
                return true;
            }
            catch (Exception e)
            {

                throw e;
            }
        }
    }
}
