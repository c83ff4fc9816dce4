/*
 * Saves settlement-style records in table Gy_SettleStyle from the values in oModel. AddNew and
 * ModifyByID each run all their statements in one transaction on the shared oCn connection. Each
 * writes the record, then clears the end flag of the parent given by oModel.HParentID. On success
 * they commit; on any failure they roll back and rethrow. HavParentCode checks whether another
 * active record already uses a code. Callers fill oModel, and for ModifyByID also HOldNumber,
 * before calling.
 */
using System;
using System.Data;
using System.Data .SqlClient;
using Model;
using DBUtility;
using Pub_Class;
using SQLHelper;

namespace DAL
{
    #region 结算方式设置修改增加 CtlGy_SettleStyle
    /// <summary>
    /// 类    用：结算方式设置
    /// </summary>
    public class ClsGy_SettleStyle_Ctl : DBUtility.ClsGy_Base_Ctl
    {

        #region 构造函数
        /// <summary>
        /// 结算方式构造函数
        /// </summary>
        public ClsGy_SettleStyle_Ctl()
        {
            // The table name is concatenated into every statement below, so it must be the real
            // table name.
            MvarItemKey = "Gy_SettleStyle";     //结算方式表
            MvarReportTitle = "结算方式设置";

            oModel = new Model.ClsGy_SettleStyle_Model();    //结算方式实体
        }
        #endregion

        #region 属性
        /// <summary>
        /// Code the record had before editing; ModifyByID passes it to h_p_Gy_UpdateNumber, so it
        /// must be set before that call.
        /// </summary>
        public string HOldNumber;
        /// <summary>
        /// Holds every value that AddNew and ModifyByID write; HavParentCode also overwrites its
        /// HItemID.
        /// </summary>
        public Model.ClsGy_SettleStyle_Model oModel = new Model.ClsGy_SettleStyle_Model();
        #endregion

        #region 声明
        private ClsCN oCn = new ClsCN();
        #endregion

        /// <summary>
        /// Doubles each single quote so a value such as O'Neil becomes O''Neil and stays inside its
        /// quoted SQL literal; null is returned as null, which concatenates as an empty string and
        /// so is written as ''.
        /// </summary>
        private static string SqlText(string sValue)
        {
            return sValue == null ? null : sValue.Replace("'", "''");
        }

        #region AddNew(添加一个结算方式)
        public override bool AddNew()
        {
            try
            {
                oCn.BeginTran();
                // Booleans are written as the literals 1 or 0, while HParentID and HLevel go in
                // unquoted as numbers.
                oCn.RunProc(@"Insert into " + MvarItemKey + "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark)  Values('" + SqlText(oModel.HNumber) + "','" + SqlText(oModel .HName) + "','" +
                    SqlText(oModel .HHelpCode) + "','" + SqlText(oModel .HShortNumber) + "'," + oModel .HParentID + "," + oModel .HLevel + "," + Convert.ToString(oModel .HEndFlag == true ? 1 : 0) + "," + Convert.ToString(oModel .HStopflag == true ? 1 : 0) +
                    ",'" + SqlText(oModel .HRemark) +"')", ref Pub_Class.ClsPub.sExeReturnInfo);
                // The parent now has a child, so its end flag is cleared; adding under HParentID 5
                // sets HEndflag=0 on item 5, and if no row has that ID nothing changes.
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel .HParentID +
                    "", ref Pub_Class.ClsPub.sExeReturnInfo);
                oCn.Commit(); return true;
            }
            catch (Exception exp)
            {
                // A failure in either statement undoes both, and the exception then goes to the
                // caller.
                oCn.RollBack(); throw exp;
            }
        }

        #endregion

        #region ModifyByID(修改)
        public override bool ModifyByID(long sItemID)
        {
            try
            {
                oCn.BeginTran();
                // Overwrites every editable column of the row whose HItemID equals sItemID with
                // the values in oModel.
                oCn.RunProc(@"Update " + MvarItemKey + " set  HNumber='" + SqlText(oModel.HNumber) +
                    "',HName='" + SqlText(oModel.HName) + "',HShortNumber='" + SqlText(oModel.HShortNumber) + "',HHelpCode='" + SqlText(oModel.HHelpCode) + "',HLevel=" + oModel.HLevel + ",HParentID=" + oModel.HParentID +
                    ",HEndflag=" + Convert.ToString(oModel.HEndFlag == true ? 1 : 0) + ",HStopflag=" + Convert.ToString(oModel.HStopflag == true ? 1 : 0) + ",HRemark= '" + SqlText(oModel .HRemark) +
                   "' Where HItemID=" + sItemID + "", ref Pub_Class.ClsPub.sExeReturnInfo);

                // Passes the table name, the new code and HOldNumber, each with a dot appended;
                // new code 01 and old code 02 are sent as '01.' and '02.'.
                oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + SqlText(oModel.HNumber) + ".','" + SqlText(HOldNumber) + ".'", ref Pub_Class.ClsPub.sExeReturnInfo);

                // Clears the end flag of the parent now named in oModel, as AddNew does.
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel .HParentID +
                    "", ref Pub_Class.ClsPub.sExeReturnInfo);
                oCn.Commit();//提交事务
                return true;//s修改成功则返回true
            }
            catch (Exception exp)
            {
                oCn.RollBack(); throw exp;
            }
        }
        #endregion

        #region HavParentCode(判断结算方式代码是否存在)
        /// <summary>
        /// HavParentCode
        /// </summary>
        /// <param name="sCode">结算方式代码</param>
        /// <param name="sItemID">结算方式内码</param>
        /// <returns>布尔:代码是否已存在</returns>
        public override bool HavParentCode(string sCode, long sItemID)
        {
            try
            {
                DataSet Ds;
                // Only active rows (HStopflag=0) count, and excluding sItemID stops a record from
                // clashing with its own code; editing item 7 to code 01 while item 3 holds 01
                // returns true.
                Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + @" Where HStopflag=0 and HNumber='" + SqlText(sCode) +
                    "' and HItemID<>" + sItemID + "", MvarItemKey, ref Pub_Class.ClsPub.sExeReturnInfo);
                if (Ds.Tables[0].Rows.Count == 0) return false;//代码可用则返回FALSE;
                // Side effect: the ID of the first clashing row is left in oModel.HItemID, 3 in
                // the example above.
                oModel.HItemID = Convert.ToInt64(Ds.Tables[0].Rows[0]["HItemID"]);
                return true;
            }
            catch (Exception exp)
            {
                throw exp;
            }
        }//判断代码是否存在
        #endregion



    }
    #endregion
}
