/*
 * Inserts, updates and checks rows of the Gy_Factory table, whose name the constructor puts in
 * MvarItemKey. AddNew and ModifyByID read their values from oModel and run their statements in one
 * transaction on oCn. Each also sets HEndflag to 0 on the row whose HItemID equals
 * oModel.HParentID. ModifyByID also needs HOldNumber set beforehand, because it passes both the
 * old and the new code to h_p_Gy_UpdateNumber. HavParentCode writes the ID of any clashing row
 * back into oModel.HItemID.
 */
using System;
using System.Linq;
using Model;
using DBUtility;
using Pub_Class;
namespace DAL
{
   public  class ClsGy_Factory_Ctl : ClsGy_Base_Ctl
    {
        #region "类变量定义"
        /// <summary>
        /// Every statement in this class runs on this one connection, so the transaction begun in
        /// AddNew or ModifyByID covers all the statements that follow it until Commit or RollBack.
        /// </summary>
        private SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
        /// <summary>
        /// The constructor replaces this instance, so callers must fill oModel after construction;
        /// HavParentCode also writes HItemID into it.
        /// </summary>
        public ClsGy_Factory_Model oModel = new ClsGy_Factory_Model(); 
        #endregion 
        /// <summary>
        /// 构造函数
        /// </summary>
        public ClsGy_Factory_Ctl()
        {
            // MvarItemKey is used both as the table name in the SQL and as the first argument to
            // h_p_Gy_UpdateNumber.
            MvarItemKey = "Gy_Factory";
            MvarReportTitle = "车辆厂家设置";
            oModel = new ClsGy_Factory_Model();

        }
        #region "函数区"

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string SqlText(string sValue)
        {
            // Doubles each single quote so the value stays inside its quoted literal, e.g. ab'c
            // becomes ab''c; null stays null, and concatenation then adds nothing, giving ''.
            return sValue == null ? null : sValue.Replace("'", "''");
        }

        /// <summary>
        /// 新增车辆厂家
        /// </summary>
        /// <returns>返回true，表示成功 false，表示失败</returns>
        public override bool AddNew()
        {
            try
            {
                oCn.BeginTran();
                oCn.RunProc("Insert into " + MvarItemKey + "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark) " +
                    " Values('" + SqlText(this.oModel.HNumber) + "','" + SqlText(oModel.HName) + "','" + SqlText(oModel.HHelpCode) + "','" + SqlText(oModel.HShortNumber) + "'," + oModel.HParentID.ToString()
                    + "," + oModel.HLevel.ToString() + "," + Convert.ToString(oModel.HEndFlag ? 1 : 0) + "," + Convert.ToString(oModel.HStopflag ? 1 : 0) + ",'" + SqlText(oModel.HRemark) + "')", ref ClsPub.sExeReturnInfo);
                // The parent row is marked with HEndflag=0 once a child is inserted under it; if
                // no row has that HItemID, the update changes nothing.
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + this.oModel.HParentID, ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch(Exception err)
            {
                // The insert and the parent update are undone together and the error is rethrown,
                // so this method returns true or throws and never returns false.
                oCn.RollBack();
                throw(err);
            }
        }
        /// <summary>
        /// 修改车辆厂家
        /// </summary>
        /// <param name="sItemID">厂家ID</param>
        /// <returns>返回true，表示成功 false，表示失败</returns>
        public override bool ModifyByID(long sItemID)
        {
            try
            {
                oCn.BeginTran();
                oCn.RunProc("Update " + MvarItemKey + " set  HNumber='" + SqlText(oModel.HNumber) + "',HName='" + SqlText(oModel.HName) + "',HShortNumber='" + SqlText(oModel.HShortNumber)
                    + "',HHelpCode='" + SqlText(oModel.HHelpCode) + "',HLevel=" + oModel.HLevel + ",HParentID=" + oModel.HParentID + ",HEndflag=" + Convert.ToString(oModel.HEndFlag ? 1 : 0)
                    + ",HStopflag=" + Convert.ToString(oModel.HStopflag ? 1 : 0) + ",HRemark= '" + SqlText(this.oModel.HRemark) + "' Where HItemID=" + sItemID, ref ClsPub.sExeReturnInfo);
                // Both codes get a trailing dot, e.g. new 01 and old 02 are sent as '01.' and
                // '02.'; if HOldNumber is null the old code is sent as '.'.
                oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + SqlText(oModel.HNumber) + ".','" + SqlText(HOldNumber) + ".'", ref ClsPub.sExeReturnInfo);
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + this.oModel.HParentID, ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch(Exception err)
            {
                oCn.RollBack();
                throw(err);
            }

        }
        /// <summary>
        /// Must hold the record's code as it was before editing, and must be set before ModifyByID
        /// is called.
        /// </summary>
        public string HOldNumber; 
        /// <summary>
        /// 检查代码是否已被其他未停用记录使用
        /// </summary>
        /// <param name="sCode">代码</param>
        /// <param name="sItemID">当前记录ID</param>
        /// <returns>返回true，表示已存在 false，表示不存在</returns>
        public override bool HavParentCode(string  sCode, long sItemID)
        {
            
           System.Data.DataSet  oRecord; 
            try
            {
                // Stopped rows are ignored, and the row with sItemID is excluded so a record is
                // not found as its own duplicate; pass an ID that no row has when checking a new
                // record.
                oRecord = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + SqlText(sCode) + "' and HItemID<>" + sItemID, MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (oRecord.Tables[0].Rows.Count == 0)
                {
                    return false;
                }
                else
                {
                    // Only the first matching row's ID is kept in oModel.HItemID.
                    oModel.HItemID = Convert.ToInt64(oRecord.Tables[0].Rows[0]["HItemID"]);
                    return true;
                }
            }
            catch(Exception err)
            {
                throw(err);
            }
        }  
        #endregion


    }
  
}
