/*
 * Writes dealer records into the Gy_Dealer table, whose rows form a tree through HParentID, and
 * checks dealer numbers for clashes. Callers fill oModel, and HOldNumber before an edit, then call
 * AddNew or ModifyByID. Each of these runs its statements in one transaction on the class's own
 * connection and marks the parent row as non-leaf after the write. HavParentCode looks for another
 * active record with a given number and stores the found ID in oModel.
 */
using System;
using Pub_Class;
using System.Data;
using System.Data.SqlClient;
using SQLHelper;
using DBUtility;
using Model;

namespace DAL
{
    /// <summary>
    /// 经销商设置
    /// </summary>
    public class ClsGy_Dealer_Ctl : ClsGy_Base_Ctl
    {
        private ClsCN oCn = new ClsCN();
        /// <summary>
        /// The number the record had before editing; ModifyByID passes it to the renumbering
        /// procedure, so it must be set before that call.
        /// </summary>
        public string HOldNumber;
        public ClsGy_Dealer_Model oModel = new ClsGy_Dealer_Model();

        public ClsGy_Dealer_Ctl()
        {
            MvarItemKey = "Gy_Dealer";
            MvarReportTitle = "经销商设置";
            oModel = new ClsGy_Dealer_Model();
        }

        /// <summary>
        /// Doubles single quotes so a value can sit inside a SQL string literal, and turns null
        /// into an empty string; for example O'Neil becomes O''Neil.
        /// </summary>
        private static string SqlStr(string sValue)
        {
            return (sValue == null ? "" : sValue).Replace("'", "''");
        }

        /// <summary>
        /// 新增
        /// </summary>
        public override bool AddNew()
        {
            try
            {
                // The insert and the parent update run inside this transaction, which is committed
                // only after both; if an exception is raised the catch block rolls it back. Flags
                // are written as 1 or 0.
                oCn.BeginTran();//开启事务机制

                //'写入关系数据库
                oCn.RunProc("Insert into " + MvarItemKey + "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark,HOfficeID)  Values('" +
                    SqlStr(oModel.HNumber) + "','" + SqlStr(oModel.HName) + "','" + SqlStr(oModel.HHelpCode) + "','" + SqlStr(oModel.HShortNumber) + "'," + oModel.HParentID.ToString() + "," +
                    oModel.HLevel.ToString() + "," + Convert.ToString(oModel.HEndFlag ? 1 : 0) + "," + Convert.ToString(oModel.HStopflag ? 1 : 0) + ",'" + SqlStr(oModel.HRemark) + "'," + oModel.HOfficeID.ToString() + ")", ref ClsPub.sExeReturnInfo);

                //**因为加入了子节点，所以修改本身为非末级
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
        /// 按ID修改
        /// </summary>
        public override bool ModifyByID(long sItemID)
        {
            try
            {
                // The row update, the renumbering procedure and the parent update share this
                // transaction. The procedure gets the table name plus the new and old numbers,
                // each with a period appended: new 01.02 and old 01.03 are sent as '01.02.' and
                // '01.03.'.
                oCn.BeginTran();//开启事务机制

                //写入关系数据库
                oCn.RunProc("Update " + MvarItemKey + " set  HNumber='" + SqlStr(oModel.HNumber) + "',HName='" + SqlStr(oModel.HName) + "',HShortNumber='" + SqlStr(oModel.HShortNumber) + "',HHelpCode='" + SqlStr(oModel.HHelpCode) + "',HLevel=" +
                     oModel.HLevel.ToString() + ",HParentID=" + oModel.HParentID.ToString() + ",HEndflag=" + Convert.ToString(oModel.HEndFlag ? 1 : 0) + ",HStopflag=" + Convert.ToString(oModel.HStopflag ? 1 : 0) + ",HOfficeID=" + oModel.HOfficeID.ToString() +
                     ",HRemark= '" + SqlStr(oModel.HRemark) + "' Where HItemID=" + sItemID, ref ClsPub.sExeReturnInfo);

                //'处理编码问题
                oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + SqlStr(oModel.HNumber) + ".','" + SqlStr(HOldNumber) + ".'", ref ClsPub.sExeReturnInfo);

                //* 因为可以在末级下增加，所以要修改父级别为非末级，新增时已经处理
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
        ///根据代码判断是否存在
        /// </summary>
        public override bool HavParentCode(string sCode,long sItemID)
        {
            try
            {
                // Only active rows (HStopflag=0) count, and the row with sItemID itself is
                // excluded, so an edited record does not clash with its own number.
                DataSet DS = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + SqlStr(sCode) + "' and HItemID<>" + sItemID, MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (DS.Tables[0].Rows.Count == 0) return false;
                // On a match the clashing row's ID overwrites oModel.HItemID, which callers must
                // keep in mind before saving oModel.
                oModel.HItemID = Convert.ToInt64(DS.Tables[0].Rows[0]["HItemID"]);
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
