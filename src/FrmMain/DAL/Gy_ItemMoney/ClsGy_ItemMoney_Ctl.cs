/*
 * Writes expense-item records in the Gy_ItemMoney table, which holds a parent-child hierarchy
 * through HParentID, HLevel and HEndFlag. Callers fill oModel (and HOldNumber before an edit),
 * then call AddNew or ModifyByID. Each of these runs several statements inside one transaction on
 * the shared ClsCN connection, so they commit or roll back together. HavParentCode is the
 * duplicate-code check to run before saving; it reports the clashing row's ID through
 * oModel.HItemID.
 */
using System;
using System.Data;
using Pub_Class;
using Model;
using DBUtility;
using SQLHelper;

namespace DAL
{
    /// <summary>
    /// 此类实现对明细表信息的增删改等持久性操作
    /// </summary>
    public class ClsGy_ItemMoney_Ctl : ClsGy_Base_Ctl
    {
        #region 变量定义

        private ClsCN oCn;
        /// <summary>
        /// Input for AddNew and ModifyByID: every column they write comes from this model, so it
        /// must be filled before either call.
        /// </summary>
        public ClsGy_ItemMoney_Model oModel;
        //保存旧的物料代码
        public string HOldNumber;
        #endregion

        #region 构造函数
        /// <summary>
        /// 构造函數
        /// </summary>
        public ClsGy_ItemMoney_Ctl()
		{
            MvarItemKey = "Gy_ItemMoney";
            MvarReportTitle="费用项目设置";
            oCn = new ClsCN();
            oModel = new ClsGy_ItemMoney_Model();
		}
        #endregion
        #region 属性
        #endregion

        #region 方法
        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string SqlStr(string sValue)
        {
            // Doubling quotes keeps a value such as it's inside its literal as it''s. A null
            // becomes an empty literal once concatenated.
            return sValue == null ? null : sValue.Replace("'", "''");
        }

        /// <summary>
        /// 新增、保存记录
        /// </summary>
        /// <returns></returns>
        public override bool AddNew()
        {
            try
            {
                // The insert and the parent update share this transaction, so a failure in either
                // leaves the table unchanged.
                oCn.BeginTran();

                //更新关系
                oCn.RunProc("Insert into " + MvarItemKey + "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark,HPrice,HRate) " +
                                 " Values('" + SqlStr(oModel.HNumber) + "','" + SqlStr(oModel.HName) + "','" + SqlStr(oModel.HHelpCode) + "','" + SqlStr(oModel.HShortNumber)  + "'," +
                                              oModel.HParentID  + "," + oModel.HLevel + "," + (Convert.ToString(oModel.HEndFlag ? 1 : 0) + "," + Convert.ToString(oModel.HStopflag ? 1 : 0)) +
                                              ",'" + SqlStr(oModel.HRemark) + "'," + oModel.HPrice + "," + oModel.HRate + ")", ref ClsPub.sExeReturnInfo);


                // Sets HEndflag=0 on the row named by HParentID after the new child is inserted.
                // For example, adding a child under item 5 updates the row with HItemID=5.
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID, ref ClsPub.sExeReturnInfo);

                oCn.Commit();
                return true;
            }
            catch (Exception ae)
            {
                oCn.RollBack();
                throw ae;
            }
        }

        /// <summary>
        /// 对表单进行修改
        /// </summary>
        /// <returns></returns>
        public override bool ModifyByID(Int64 sItemID)
        {
            try
            {
                oCn.BeginTran();

                // Overwrites every editable column of row sItemID. The row is chosen by the
                // parameter, not by oModel.HItemID, and booleans are written as 1 or 0.
                oCn.RunProc("Update " + MvarItemKey + " set  HNumber='" + SqlStr(oModel.HNumber) +
                           "',HName='" + SqlStr(oModel.HName) + "',HShortNumber='" + SqlStr(oModel.HShortNumber) +
                           "',HHelpCode='" + SqlStr(oModel.HHelpCode) + "',HLevel=" + oModel.HLevel.ToString() +
                           ",HParentID=" + oModel.HParentID.ToString() + ",HEndflag=" + Convert.ToString(oModel.HEndFlag ? 1 : 0) +
                           ",HStopflag=" + Convert.ToString(oModel.HStopflag ? 1 : 0) + ",HPrice=" + oModel.HPrice +
                           ",HRate=" + oModel.HRate + ",HRemark= '" + SqlStr(oModel.HRemark) + "'" +
                           " Where HItemID=" + sItemID, ref ClsPub.sExeReturnInfo);
                             
                // Passes the table key, the new code and HOldNumber to the stored procedure, with
                // a trailing dot appended to each code. If HOldNumber is null, the old-code
                // argument becomes just '.'.
                oCn.RunProc("exec h_p_Gy_UpdateNumber '" + this.MvarItemKey + "','" + SqlStr(this.oModel.HNumber) + ".','" + SqlStr(HOldNumber) + ".'", ref ClsPub.sExeReturnInfo);
                // Re-marks whatever parent the edited row now points to as HEndflag=0, inside the
                // same transaction as the update.
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID, ref ClsPub.sExeReturnInfo);

                oCn.Commit();
                return true;
            }
            catch (Exception ac)
            {
                oCn.RollBack();
                throw ac;
            }
        }

        /// <summary>
        /// 判断代码是否重复
        /// </summary>
        /// <param name="sCode"></param>
        /// <returns></returns>
        public override bool HavParentCode(String sCode, Int64 sItemID)
        {
            DataSet MyDs;
            try
            {
                // Counts only active rows (HStopflag=0) and excludes sItemID, so an edited item
                // can keep its own code.
                MyDs = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + SqlStr(sCode) + "' and HItemID<>" + sItemID, MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (MyDs.Tables[0].Rows.Count == 0) return false;
                // On a clash, oModel.HItemID is overwritten with the other row's ID. ModifyByID is
                // unaffected because it takes its ID as a parameter.
                oModel.HItemID = Convert.ToInt64(MyDs.Tables[0].Rows[0]["HItemID"]);
                return true;
            }
            catch (Exception eg)
            {
                throw eg;
            }
        }
       #endregion
        
    }
}
