/*
 * Writes rows of the Gy_Room table. AddNew inserts oModel as a new row. ModifyByID overwrites the
 * row with a given ID from oModel and then calls h_p_Gy_UpdateNumber with the new and old numbers.
 * HavParentCode checks whether another active row already uses a number. Each write runs in one
 * oCn transaction together with setting HEndflag=0 on the row named by oModel.HParentID, and rolls
 * back and rethrows on any error. Callers fill oModel, and HOldNumber for edits, before calling.
 */
using System;
using System.Data;
using DBUtility;
using Pub_Class;
using SQLHelper;
using Model;

namespace DAL
{
    public class ClsGy_Room_Ctl : ClsGy_Base_Ctl
    {
        #region 声明变量
        SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
        public Model.ClsGy_Room_Model oModel = new Model.ClsGy_Room_Model();
        /// <summary>
        /// Number before the edit; ModifyByID passes it to the number procedure, and if it is left
        /// null the procedure receives '.'.
        /// </summary>
        public String HOldNumber = null;
        #endregion

        public ClsGy_Room_Ctl()
        {
            MvarItemKey = "Gy_Room";
            this.MvarReportTitle = "业户设置";
            oModel = new ClsGy_Room_Model();
        }

        /// <summary>
        /// Doubles single quotes for use inside a SQL literal, e.g. O'Neil becomes O''Neil; null
        /// stays null, which string concatenation writes as nothing, so the column gets ''.
        /// </summary>
        private static String SqlStr(String sValue)
        {
            return sValue == null ? null : sValue.Replace("'", "''");
        }

        #region 公开过程
        public override bool AddNew()
        {
            try
            {
                oCn.BeginTran();
                // Flags go in as 1 or 0 and dates through ToShortDateString, so the date text
                // follows the current culture's short date format.
                oCn.RunProc("Insert into " + MvarItemKey + "  " +
"(HNumber,HName,HHelpCode,HShortNumber,HParentID,HPublic,HBuildingID," +
"HMasterName,HMasterCard,HMasterBirthDay,HAge,HLinkPhone,HMobilePhone," +
"HEmail,HType,HContractYear,HContractBDate,HContractEDate,HPayType," +
"HLevel,HEndFlag,HStopflag,HRemark) " +
" Values('" + SqlStr(oModel.HNumber) + "','" + SqlStr(oModel.HName) + "','" + SqlStr(oModel.HHelpCode) + "',"+
"'" + SqlStr(oModel.HShortNumber) + "'," + oModel.HParentID.ToString() + "," +
"" + System.Convert.ToString(oModel.HPublic==true?1:0) + "," +
"" + oModel.HBuildingID.ToString() + ",'" + SqlStr(oModel.HMasterName) + "'," +
"'" + SqlStr(oModel.HMasterCard) + "','" + oModel.HMasterBirthDay.ToShortDateString() + "'," +
"" + oModel.HAge.ToString() + ",'" + SqlStr(oModel.HLinkPhone) + "'," +
"'" + SqlStr(oModel.HMobilePhone) + "','" + SqlStr(oModel.HEmail) + "'," +
"'" + SqlStr(oModel.HType) + "'," + oModel.HContractYear.ToString() + "," +
"'" + oModel.HContractBDate.ToShortDateString() + "'," +
"'" + oModel.HContractEDate.ToShortDateString() + "'," +
"'" + SqlStr(oModel.HPayType) + "'," +
"" + oModel.HLevel.ToString() + "," +
"" + System.Convert.ToString(oModel.HEndFlag == true ? 1 : 0) + "," +
"" + System.Convert.ToString(oModel.HStopflag == true ? 1 : 0) + "," +
"'" + SqlStr(oModel.HRemark) + "')", ref ClsPub.sExeReturnInfo);

                // Runs in the same transaction as the insert, so the new row and the parent's
                // HEndflag=0 are committed or undone together.
                oCn.RunProc("Update "+MvarItemKey+" set HEndflag=0 where HItemID="+oModel.HParentID+"", ref ClsPub.sExeReturnInfo);
                oCn.Commit();

                return true;
            }
            catch (System.Exception ex)
            {
                // Undoes every statement since BeginTran before rethrowing, so true is returned
                // only after Commit.
                oCn.RollBack();
                throw ex;
            }
        }


        /// <summary>
        /// 根据主键修改数据
        /// </summary>
        /// <param name="sItemID">ID<param>
        public override bool ModifyByID(Int64 sItemID)
        {
            try
            {
                oCn.BeginTran();
                // The row is picked by sItemID, not by oModel.HItemID, so the two can differ
                // without error.
                oCn.RunProc(
                 "Update " + MvarItemKey + " set  HNumber='" + SqlStr(oModel.HNumber) + "'," +
                 "HName='" + SqlStr(oModel.HName) + "',HShortNumber='" + SqlStr(oModel.HShortNumber) + "'," +
                 "HHelpCode='" + SqlStr(oModel.HHelpCode) + "'," +
                 "HBuildingID=" + oModel.HBuildingID.ToString() + "," +
                 "HMasterName='" + SqlStr(oModel.HMasterName) + "'," +
                 "HMasterCard='" + SqlStr(oModel.HMasterCard) + "'," +
                 "HMasterBirthDay='" + oModel.HMasterBirthDay.ToShortDateString() + "'," +
                 "HAge=" + oModel.HAge.ToString() + "," +
                 "HLinkPhone='" + SqlStr(oModel.HLinkPhone) + "'," +
                 "HMobilePhone='" + SqlStr(oModel.HMobilePhone) + "'," +
                 "HEmail='" + SqlStr(oModel.HEmail) + "'," +
                 "HType='" + SqlStr(oModel.HType) + "'," +
                 "HContractYear=" + oModel.HContractYear.ToString() + "," +
                 "HContractBDate='" + oModel.HContractBDate.ToShortDateString() + "'," +
                 "HContractEDate='" + oModel.HContractEDate.ToShortDateString() + "'," +
                 "HPayType='" + SqlStr(oModel.HPayType) + "'," +
                 "HPublic=" + System.Convert.ToString(oModel.HPublic==true?1:0) + "," +
                 "HLevel=" + oModel.HLevel.ToString() + "," +
                 "HParentID=" + oModel.HParentID.ToString() + "," +
                 "HEndflag=" + System.Convert.ToString(oModel.HEndFlag == true ? 1 : 0) + "," +
                 "HStopflag=" + System.Convert.ToString(oModel.HStopflag == true ? 1 : 0) + "," +
                 "HRemark= '" + SqlStr(oModel.HRemark) + "' " +
                 "Where HItemID=" + sItemID + "", ref ClsPub.sExeReturnInfo);
                // Runs after the row update; both numbers get a trailing period, e.g. new 01.02
                // and old 01.03 are sent as '01.02.' and '01.03.'.
                oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + SqlStr(oModel.HNumber) + ".','" + SqlStr(HOldNumber) + ".'", ref ClsPub.sExeReturnInfo);
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID + "", ref ClsPub.sExeReturnInfo);
                oCn.Commit();

                return true;
            }
            catch (System.Exception ex)
            {
                oCn.RollBack();
                throw ex;
            }
        }

        /// <summary>
        /// 判断长代码代码是否存在
        /// </summary>
        /// <param name="sItemID">ID<param>
        public override bool HavParentCode(String sCode, Int64 sItemID)
        {
            try
            {
                System.Data.DataSet Ds = new System.Data.DataSet();
                // Counts only active rows with the same number and skips the row whose ID is
                // sItemID, so editing row 5 while keeping its own number 01 finds no clash.
                Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + SqlStr(sCode) + "' and HItemID<>" + sItemID + "", MvarItemKey, ref ClsPub.sExeReturnInfo);
                // On a clash, the found row's HItemID overwrites oModel.HItemID; no match leaves
                // oModel unchanged.
                if (Ds.Tables[0].Rows.Count == 0)
                {
                    return false;
                }
                else
                {
                    (this.oModel).HItemID = Convert.ToInt64(Ds.Tables[0].Rows[0]["HItemID"]);
                    return true;
                }
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }
        #endregion
    }
}
