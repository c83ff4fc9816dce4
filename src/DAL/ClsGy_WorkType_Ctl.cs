/*
 * Writes records of the Gy_WorkType table from the public oModel field, which the caller fills
 * first; each row names a parent row through HParentID. AddNew inserts a row and ModifyByID
 * rewrites one by ID. Both run their statements between oCn.BeginTran and Commit, call RollBack on
 * any exception and rethrow it. Each write then sets HEndflag=0 on the row named by HParentID.
 * ModifyByID also passes HOldNumber, which the caller sets first, to a numbering procedure.
 * HavParentCode searches for another row with HStopflag=0 and a given number, copying its ID into
 * oModel.HItemID.
 */
using System;
using SQLHelper;
using Pub_Class;
namespace DAL
{
    public class ClsGy_WorkType_Ctl : DBUtility.ClsGy_Base_Ctl
    {
        private ClsCN oCn = new ClsCN();
        public Model.ClsGy_WorkType_Model oModel = new Model.ClsGy_WorkType_Model();
        /// <summary>
        /// Previous HNumber of the record being edited; only ModifyByID reads it, so it must be set
        /// before that call.
        /// </summary>
        public string HOldNumber;
         public ClsGy_WorkType_Ctl()
        {
            MvarItemKey = "Gy_WorkType";
            MvarReportTitle = "工种设置";
            oModel = new Model.ClsGy_WorkType_Model();
        }
        /// <summary>
        /// º新增记录
        /// </summary>
        /// <returns>布尔值</returns>
        public override bool AddNew()
        {
            try
            {
                oCn.BeginTran();
                // Value order must follow the column list. HForEmp is quoted text placed between
                // HParentID and HLevel, and HPayMoney and HDayMoney go in unquoted through
                // ToString.
                oCn.RunProc("Insert into " + MvarItemKey
                + "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HForEmp,HLevel,HEndFlag,HStopflag,HRemark,HPayMoney,HDayMoney) "
                + "  Values('"
                + SqlStr(oModel.HNumber) + "','"
                + SqlStr(oModel.HName) + "','"
                + SqlStr(oModel.HHelpCode) + "','"
                + SqlStr(oModel.HShortNumber) + "',"
                + oModel.HParentID.ToString ()  +",'"
                + SqlStr(oModel.HForEmp) + "',"
                +  oModel.HLevel.ToString() + ","
                + Convert.ToString(oModel.HEndFlag ? 1 : 0) + ","
                + Convert.ToString(oModel.HStopflag ? 1 : 0) + ",'"
                + SqlStr(oModel.HRemark) + "',"  
                + oModel.HPayMoney.ToString() + ","
                + oModel.HDayMoney.ToString() + ")", ref ClsPub.sExeReturnInfo);
                // Runs after the insert, inside the same BeginTran/Commit pair. With HParentID 4
                // it clears HEndflag on row 4; an ID matching no row changes nothing.
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID , ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (System.Exception er)
            {
                oCn.RollBack();
                throw er;
            }
        }
        /// <summary>
        /// º修改记录
        /// </summary>
        public override bool ModifyByID(long sItemID)
        {
            try
            {
                oCn.BeginTran();
                oCn.RunProc("Update " + MvarItemKey + " set " +
                " HNumber='" + SqlStr(oModel.HNumber) + "'" +
                 ",HName='" + SqlStr(oModel.HName) + "'" +
                 ",HShortNumber='" + SqlStr(oModel.HShortNumber) + "'" +
                 ",HForEmp='" + SqlStr(oModel.HForEmp) + "'" +
                 ",HHelpCode='" + SqlStr(oModel.HHelpCode) + "'" +
                 ",HLevel=" + oModel.HLevel.ToString() +
                 ",HParentID=" + oModel.HParentID.ToString () +
                 ",HEndflag=" +Convert.ToString (oModel.HEndFlag ? 1 : 0) + 
                 ",HStopflag=" + Convert.ToString(oModel.HStopflag ? 1 : 0) + 
                 ",HPayMoney=" + oModel.HPayMoney.ToString() + 
                 ",HDayMoney=" + oModel.HDayMoney.ToString() + 
                 ",HRemark= '" + SqlStr(oModel.HRemark) + "'" +
                " Where HItemID=" + sItemID, ref ClsPub.sExeReturnInfo);
                // A dot is appended to both numbers, so new '0203' and old '0201' are sent as
                // '0203.' and '0201.'. A null HOldNumber is sent as '.'.
                oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + SqlStr(oModel.HNumber) + ".','" + SqlStr(HOldNumber) + ".'", ref ClsPub.sExeReturnInfo);
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID, ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (System.Exception er)
            {
                oCn.RollBack();
                throw er;
            }
        }
        /// <summary>
        /// º查询是否有该父类代码
        /// </summary>
        public override bool HavParentCode(string sCode, long sItemID)
        {
            try
            {
                // HItemID<>sItemID leaves out the record being checked, so row 6 keeping its own
                // number is not a match. Rows whose HStopflag is not 0 are ignored.
                System.Data.DataSet Ds = oCn.RunProcReturn("Select * from " + MvarItemKey
                                + " Where HStopflag=0 and HNumber='" + SqlStr(sCode) + "' and HItemID<>" + sItemID, MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (Ds.Tables[0].Rows.Count == 0) return false;
                // Side effect: oModel.HItemID is overwritten with the matching row's ID.
                oModel.HItemID = System.Convert.ToInt64 (Ds.Tables[0].Rows[0]["HItemID"]);
                return true;
            }
            catch (System.Exception er)
            {
                throw er;
            }
        }
        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string SqlStr(string s)
        {
            // Doubles single quotes so a'b is sent as 'a''b'. Null passes through unchanged and
            // concatenates as an empty string.
            return s == null ? null : s.Replace("'", "''");
        }
    }
}
