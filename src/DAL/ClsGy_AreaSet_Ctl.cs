/*
 * Writes area records to the Gy_AreaSet table, which holds a tree through HParentID, HLevel and
 * HEndFlag. Callers fill oModel, and for edits also HOldNumber, then call AddNew or ModifyByID.
 * Each of these runs its statements in one transaction on oCn, and rolls back before rethrowing if
 * any statement fails. HavParentCode checks whether another active area already uses a code.
 */
using System;
using System.Windows.Forms;
using System.Data;
using Pub_Class;
using SQLHelper;
using DBUtility;
using Model;

namespace DAL
{
    public class ClsGy_AreaSet_Ctl : ClsGy_Base_Ctl
    {
        private ClsCN oCn = new ClsCN();
        /// <summary>
        /// 定义地区模型对象
        /// </summary>
        public ClsGy_AreaSet_Model oModel = new ClsGy_AreaSet_Model();


        //原有代码
        public string HOldNumber;

        /// <summary>
        /// 地区设置构造函数
        /// </summary>
        public ClsGy_AreaSet_Ctl()
        {
            MvarItemKey = "Gy_AreaSet";
            MvarReportTitle = "地区设置";
            oModel = new ClsGy_AreaSet_Model();

        }

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string SqlText(string sValue)
        {
            return sValue == null ? null : sValue.Replace("'", "''");
        }

        /// <summary>
        /// 增加方法
        /// </summary>
        public override bool AddNew()
        {
            try
            {
                oCn.BeginTran();
                // Booleans are written as 1 or 0, and every text value, including HEnglishName,
                // goes through SqlText before it is placed in quotes.
                oCn.RunProc("Insert into " + MvarItemKey + "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark,HEnglishName)  Values('" + SqlText(oModel.HNumber) + "','" + SqlText(oModel.HName) + "','" + SqlText(oModel.HHelpCode) + "','" + SqlText(oModel.HShortNumber) + "'," +
                    oModel.HParentID.ToString() + "," + oModel.HLevel.ToString() + "," + Convert.ToString(oModel.HEndFlag == true ? 1 : 0) + "," + Convert.ToString(oModel.HStopflag == true ? 1 : 0) + ",'" + SqlText(oModel.HRemark) + "','"+SqlText(oModel.HEnglishName)+"')", ref ClsPub.sExeReturnInfo);
                // Marks the parent as no longer a leaf: adding an area under item 12 sets item
                // 12's HEndflag to 0 inside the same transaction as the insert.
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID, ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (Exception e)
            {
                oCn.RollBack();
                throw e;
            }
        }

        /// <summary>
        /// 按内部标识修改
        /// </summary>
        /// <param name="sItemID">内码</param>
        public override bool ModifyByID(long sItemID)
        {
            try
            {
                oCn.BeginTran();

                // Overwrites every editable column of row sItemID from oModel, including HParentID
                // and HLevel. The procedure call that follows receives the table name and the new
                // and old codes, each with a dot appended. For example, new code 0102 and old code
                // 0101 are sent as '0102.' and '0101.'.
                oCn.RunProc("Update " + MvarItemKey + " set  HNumber='" + SqlText(oModel.HNumber) + "',HName='" + SqlText(oModel.HName) + "',HShortNumber='" + SqlText(oModel.HShortNumber) + "',HHelpCode='" + SqlText(oModel.HHelpCode) + "',HLevel=" + oModel.HLevel.ToString() + ",HParentID=" + oModel.HParentID.ToString() +
                    ",HEndflag=" + Convert.ToString(oModel.HEndFlag == true ? 1 : 0) + ",HStopflag=" + Convert.ToString(oModel.HStopflag == true ? 1 : 0) + ",HEnglishName='"+SqlText(oModel.HEnglishName)+"',HRemark= '" + SqlText(oModel.HRemark) + "' Where HItemID=" + sItemID, ref ClsPub.sExeReturnInfo);

                //修改原有单据的代码
                oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + SqlText(oModel.HNumber) + ".','" + SqlText(HOldNumber) + ".'", ref ClsPub.sExeReturnInfo);

                // Only the parent now named in oModel is cleared of its leaf flag; a former parent
                // keeps whatever flag it had.
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID, ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (Exception e)
            {
                oCn.RollBack();
                throw e;
            }
        }

        /// <summary>
        /// 按针对父结构的名称代码判断代码是否存在
        /// </summary>
        /// <param name="sCode">代码</param>
        /// <param name="sItemID">内码</param>
        /// <returns>返回是否处理正确</returns>
        public override bool HavParentCode(string sCode, long sItemID)
        {
            try
            {
                // Looks for an active row with the same code, other than sItemID itself. For code
                // 01 and sItemID 7, a row 3 holding 01 gives true and sets oModel.HItemID to 3,
                // replacing whatever ID the model held.
                DataSet odataset = this.oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + SqlText(sCode) + "' and HItemID<>" + sItemID
                     , MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (odataset.Tables[0].Rows.Count == 0) return false;
                this.oModel.HItemID = Convert.ToInt64(odataset.Tables[0].Rows[0]["HItemID"]);
                return true;
            }
            catch (Exception err)
            {
                throw (err);
            }
        }

    }
}
