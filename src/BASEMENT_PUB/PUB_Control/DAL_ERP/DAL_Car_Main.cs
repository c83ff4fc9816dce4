/*
 * Saves and checks records of the Gy_Car item table. AddNew and ModifyByID each run inside one
 * transaction on a private connection and roll back before rethrowing if any statement fails.
 * After saving a record, both methods set the parent row's HEndflag to 0. Text values pass through
 * SqlText, which doubles single quotes before they are placed in the SQL. ModifyByID also relies
 * on HOldNumber being set beforehand, and HavParentCode writes the HItemID it finds into oModel.
 */
using System;
using DBUtility;
using Model;
using Pub_Class;


namespace DAL
{
    public class ClsGy_Car_Ctl : ClsGy_Base_Ctl
    {
        /// <summary>
        /// Each instance opens its own connection object, which is cast to ClsSqlHelper for each
        /// call.
        /// </summary>
        private SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
        public Model.ClsGy_Car_Model oModel = new Model.ClsGy_Car_Model();
        /// <summary>
        /// Must hold the record's previous number before ModifyByID runs. If it is null, SqlText
        /// turns it into "", so the procedure receives just ".".
        /// </summary>
        public string HOldNumber;
        #region 构造函数
        public ClsGy_Car_Ctl()
        {
            MvarItemKey = "Gy_Car";
            MvarReportTitle = "车辆厂家设置";
            oModel = new ClsGy_Car_Model();
        }
        #endregion

        /// <summary>
        /// Null becomes "" and each ' becomes ''. For example, O'Hara becomes O''Hara.
        /// </summary>
        private static string SqlText(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        #region "修改方法"
        /// <summary>
        /// Inserts oModel as a new row, then sets HEndflag to 0 on the row whose HItemID equals
        /// HParentID. Both statements commit together or roll back together. Booleans are written
        /// as 1 or 0, and numbers are written unquoted.
        /// </summary>
        public override bool AddNew()
        {
            try
            {
                ((ClsSqlHelper)oCn).BeginTran();
                ((ClsSqlHelper)oCn).RunProc("Insert into " + MvarItemKey +
                                            "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark,HFactoryID)  " +
                                            "Values('" + SqlText(oModel.HNumber) + "','" + SqlText(oModel.HName) + "','" + SqlText(oModel.HHelpCode) + "','" + SqlText(oModel.HShortNumber) + "'," +
                                            oModel.HParentID.ToString() + "," + oModel.HLevel.ToString() + "," + System.Convert.ToString(oModel.HEndFlag == true ? 1 : 0) +
                                            "," + System.Convert.ToString(oModel.HStopflag == true ? 1 : 0) + ",'" + SqlText(oModel.HRemark) + "'," + oModel.HFactoryID + ")", ref ClsPub.sExeReturnInfo);
                ((ClsSqlHelper)oCn).RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID, ref ClsPub.sExeReturnInfo);
                ((ClsSqlHelper)oCn).Commit();
                return true;
            }
            catch (Exception ex)
            {
                ((ClsSqlHelper)oCn).RollBack();
                throw ex;
            }
        }

        /// <summary>
        /// 根据内码修改记录
        /// </summary>
        /// <param name="sItemID">内码</param>
        /// <returns>修改成功返回TRUE</returns>
        public override bool ModifyByID(Int64 sItemID)
        {

            // Updates the row with id sItemID from oModel. It then calls h_p_Gy_UpdateNumber with
            // the table name and the new and old numbers, each followed by a dot (new "01.02" and
            // old "01.03" are passed as '01.02.' and '01.03.'), and finally sets HEndflag to 0 on
            // the parent. All three steps share one transaction.
            try
            {
                ((ClsSqlHelper)oCn).BeginTran();
                ((ClsSqlHelper)oCn).RunProc("Update " + MvarItemKey + " set  HNumber='" + SqlText(oModel.HNumber) + "',HName='" + SqlText(oModel.HName) + "'," +
                                            "HShortNumber='" + SqlText(oModel.HShortNumber) + "',HHelpCode='" + SqlText(oModel.HHelpCode) + "',HLevel=" + oModel.HLevel + "," +
                                            "HParentID=" + oModel.HParentID + ",HFactoryID=" +oModel.HFactoryID +",HEndflag=" + System.Convert.ToString(oModel.HEndFlag == true ? 1 : 0) +
                                            ",HStopflag=" + System.Convert.ToString(oModel.HStopflag == true ? 1 : 0) + ",HRemark= '" + SqlText(oModel.HRemark) +
                                            "' Where HItemID=" + sItemID, ref ClsPub.sExeReturnInfo);
                ((ClsSqlHelper)oCn).RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + SqlText(oModel.HNumber) + ".','" + SqlText(HOldNumber) + ".'", ref ClsPub.sExeReturnInfo);
                ((ClsSqlHelper)oCn).RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID, ref ClsPub.sExeReturnInfo);
                ((ClsSqlHelper)oCn).Commit();
                return true;
            }
            catch (Exception ex)
            {
                ((ClsSqlHelper)oCn).RollBack();
                throw ex;
            }
        }
        #endregion

    
        /// <summary>
        /// Returns true if a row that is not stopped already has number sCode and an id other than
        /// sItemID. In that case the first match's HItemID is copied into oModel.HItemID, which
        /// overwrites the value oModel held before.
        /// </summary>
        public override bool HavParentCode(string sCode, Int64 sItemID)
        {
            try
            {
                System.Data.DataSet DSTemp;
                // The condition HItemID<>sItemID keeps the record being edited from matching
                // itself.
                DSTemp = ((ClsSqlHelper)oCn).RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + SqlText(sCode) + "' and HItemID<>" + sItemID, MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (DSTemp.Tables[0].Rows.Count == 0) return false;
                oModel.HItemID = System.Convert.ToInt64(DSTemp.Tables[0].Rows[0]["HItemID"]);
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }

        }


    }
}
