/*
 * Inserts and updates customer-type rows in Gy_CusType from the public oModel field. Each write
 * method opens a transaction on the instance's ClsCN object, runs its statements, and commits, or
 * rolls back and rethrows on any exception. After writing the row, both methods clear HEndflag on
 * the parent row named by oModel.HParentID. ModifyByID also passes the new number and the
 * caller-set HOldNumber to h_p_Gy_UpdateNumber. HavParentCode reports whether another non-stopped
 * row already uses a given number.
 */
using System;
using System.Data;
using System.Windows.Forms;
using DBUtility;
using Model;
using Pub_Class;
using SQLHelper;
using System.Data.SqlClient;


namespace DAL
{
    /// <summary>
    /// 客户类型基本操作类
    /// </summary>
    public class ClsGy_CusType_Ctl : ClsGy_Base_Ctl
    {

        /// <summary>
        /// 自定义操作构造函数
        /// </summary>
        public ClsGy_CusType_Ctl()
        {
            MvarItemKey = "Gy_CusType";
            MvarReportTitle = "客户分类设置";
            // The field initializer has already run, so this assignment replaces that model with
            // another empty one.
            oModel = new ClsGy_CusType_Model();
        }
        /// <summary>
        /// Transaction state lives in this object, so all calls between BeginTran and Commit or
        /// RollBack must go through it.
        /// </summary>
        ClsCN oCn = new ClsCN();
        public ClsGy_CusType_Model oModel = new ClsGy_CusType_Model();
        /// <summary>
        /// Must hold the number the record had before editing when ModifyByID is called; a null
        /// value is sent as just '.'.
        /// </summary>
        public string HOldNumber;

        /// <summary>
        /// SQL字符串转义
        /// </summary>
        private static string SafeSql(string sValue)
        {
            // Doubling quotes keeps text inside its literal, e.g. Li's becomes Li''s; null returns
            // null.
            return sValue == null ? null : sValue.Replace("'", "''");
        }

        /// <summary>
        ///  新增客户类别
        /// </summary>
        /// <returns></returns>
        public override bool AddNew()
        {
            try
            {
                oCn.BeginTran();
                // Bools become 1 or 0, HParentID and HLevel are written as numbers, and every text
                // column is escaped and quoted.
                oCn.RunProc("Insert into " + MvarItemKey + "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark) "
                                + " Values('" + SafeSql(oModel.HNumber) + "','" + SafeSql(oModel.HName) + "','" + SafeSql(oModel.HHelpCode) + "','" + SafeSql(oModel.HShortNumber) + "',"
                                + oModel.HParentID.ToString() + "," + oModel.HLevel.ToString() + "," + Convert.ToString(oModel.HEndFlag ? 1 : 0) + "," + Convert.ToString(oModel.HStopflag ? 1 : 0) + ",'" + SafeSql(oModel.HRemark) + "')"
                                +" "
                                , ref ClsPub.sExeReturnInfo);

                // Inside the same transaction, the parent becomes a non-end node; e.g. HParentID 3
                // sets HEndflag 0 on row 3.
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID, ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // Rolls back both statements so that no partial insert remains, then rethrows.
                oCn.RollBack();
                throw ex;
            }
        }

        /// <summary>
        ///  修改客户类别
        /// </summary>
        /// <returns></returns>
        public override bool ModifyByID(Int64 sItemID)
        {
            try
            {
                oCn.BeginTran();
                oCn.RunProc("Update " + MvarItemKey + " set "
                            + " HNumber='" + SafeSql(oModel.HNumber) + "',HName='" + SafeSql(oModel.HName) + "',HShortNumber='" + SafeSql(oModel.HShortNumber) + "',HHelpCode='" + SafeSql(oModel.HHelpCode) + "',HLevel=" + oModel.HLevel.ToString() + ",HParentID=" + oModel.HParentID.ToString()
                            + ",HEndflag=" + Convert.ToString(oModel.HEndFlag ? 1 : 0) + ",HStopflag=" + Convert.ToString(oModel.HStopflag ? 1 : 0) + ",HRemark= '" + SafeSql(oModel.HRemark) + "' Where HItemID=" + sItemID
                            + ""
                            , ref ClsPub.sExeReturnInfo);
                // A dot is appended to both numbers, e.g. '02.01.' and '02.07.', with MvarItemKey
                // passed as the table name.
                oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + SafeSql(oModel.HNumber) + ".','" + SafeSql(HOldNumber) + ".'"
                    , ref ClsPub.sExeReturnInfo);
                // Runs last so that a changed HParentID leaves the new parent marked as a non-end
                // node.
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID, ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (Exception ex)
            {
                oCn.RollBack();
                throw ex;
            }
        }

        /// <summary>
        /// 使用编码判断当前输入是否重复
        /// </summary>
        /// <param name="sCode"></param>
        /// <returns></returns>
        public override bool HavParentCode(string sCode, Int64 sItemID)
        {
            try
            {
                // Only rows with HStopflag 0 count, and the edited record is excluded by its own
                // HItemID.
                DataSet DS = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + SafeSql(sCode) + "' and HItemID<>" + sItemID + ""
                    , MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (DS.Tables[0].Rows.Count == 0) { return false; }
                // The matching row's id overwrites oModel.HItemID, so callers should not rely on
                // that field keeping its old value after a true return.
                oModel.HItemID = Convert.ToInt64(DS.Tables[0].Rows[0]["HItemID"]);
                return true;
            }
            catch (Exception ex)
            { throw ex; }
        }
    }
}
