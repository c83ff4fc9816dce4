/*
 * Writes Gy_WorkTool records from the public oModel field and keeps the parent's HEndflag in step
 * with its children. AddNew inserts one row from oModel and then sets HEndflag=0 on the row whose
 * HItemID equals oModel.HParentID, both in one transaction. ModifyByID updates the row for the
 * given ID, runs h_p_Gy_UpdateNumber with the new number and HOldNumber, and then clears the
 * parent's HEndflag in the same way. Callers must fill oModel before either write, and must also
 * set HOldNumber before ModifyByID. HavParentCode looks up an active row by number while excluding
 * a given ID, and on a match stores that row's HItemID in oModel.HItemID.
 */
using System;
using System.Data;
using System.Windows.Forms;
using DBUtility;
using Model;
using Pub_Class;

namespace DAL
{
    /// <summary>
    /// 数据操作
    /// </summary>
    public class ClsGy_WorkTool_Ctl : ClsGy_Base_Ctl
    {
        SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
        public Model.ClsGy_WorkTool_Model oModel = new Model.ClsGy_WorkTool_Model();
        public string HOldNumber;
        #region 构造函数
        public ClsGy_WorkTool_Ctl()
            : base()
        {
            MvarItemKey = "Gy_WorkTool";
            MvarReportTitle = "加工治夹具设置";
            oModel = new Model.ClsGy_WorkTool_Model();
        }
        #endregion
        /// <summary>
        /// SQL文本转义
        /// </summary>
        private static string SqlStr(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }
        public override bool AddNew()
        {
            try
            {
                oCn.BeginTran();
                //插入数据
                oCn.RunProc("Insert into " + MvarItemKey + "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark,HMakeTime)" +
                    "  Values('" + SqlStr(oModel.HNumber) + "','" + SqlStr(oModel.HName) + "','" + SqlStr(oModel.HHelpCode) + "','" +  SqlStr(oModel.HShortNumber) + "'," + oModel.HParentID.ToString() + "," +
                   oModel.HLevel.ToString() + "," +
                    Convert.ToString(oModel.HEndFlag ? 1 : 0) + "," +
                    Convert.ToString(oModel.HStopflag ? 1 : 0) + ",'" +
                    SqlStr(oModel.HRemark) + "','" + SqlStr(oModel.HMakeTime) + "')", ref ClsPub.sExeReturnInfo);
                // Once a child is added, the parent row is marked as no longer an end node. When
                // HParentID is 0, this update changes a row only if one has HItemID 0.
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID, ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (Exception E)
            {
                oCn.RollBack();
                throw E;
            }
        }
        /// <summary>
        /// 更新
        /// </summary>
        /// <param name="sItemID">ID</param>
        public override bool ModifyByID(long sItemID)
        {
            try
            {
                oCn.BeginTran();
                oCn.RunProc("Update " + MvarItemKey + " set  HNumber='" +
                  SqlStr(oModel.HNumber) + "',HName='" + SqlStr(oModel.HName) + "',HShortNumber='" + SqlStr(oModel.HShortNumber) + "',HHelpCode='" + SqlStr(oModel.HHelpCode) + "'" +
                  ",HLevel=" + oModel.HLevel.ToString() + ",HParentID=" + oModel.HParentID.ToString() + ",HEndflag=" + Convert.ToString(oModel.HEndFlag ? 1 : 0)+
                  ",HStopflag=" + Convert.ToString(oModel.HStopflag ? 1 : 0) +  ",HMakeTime='" + SqlStr(oModel.HMakeTime)  + "',HRemark= '" + SqlStr(oModel.HRemark) + "'" +
                  " Where HItemID=" + sItemID, ref ClsPub.sExeReturnInfo);
                // Both numbers get a trailing dot, so renaming 01 to 02 passes '02.' and '01.'.
                // The table name is passed as the first argument.
                oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + SqlStr(oModel.HNumber) + ".','" + SqlStr(HOldNumber) + ".'", ref ClsPub.sExeReturnInfo);
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID, ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (Exception E)
            {
                oCn.RollBack();
                throw E;
            }
        }
        /// <summary>
        /// 是否有上级代码编码
        /// </summary>
        /// <param name="sCode"></param>
        /// <returns></returns>
        public override bool  HavParentCode(string sCode, long sItemID)
        {
            try
            {
                // HStopflag=0 limits the match to active rows, and HItemID<>sItemID keeps a row
                // from matching itself while it is being edited.
                System.Data.DataSet Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + SqlStr(sCode) + "' and HItemID<>" + sItemID, MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (Ds.Tables[0].Rows.Count == 0)
                    return false;
                // On a match, the found row's ID overwrites oModel.HItemID, so any ID already held
                // there is lost.
                oModel.HItemID = Convert.ToInt64(Ds.Tables[0].Rows[0]["HItemID"]);
                return true;
            }
            catch (Exception E)
            {
                throw E;
            }
        }
    }
}
