/*
 * Maintains rows of the Gy_AddressCard table, which link to a parent row through HParentID and
 * carry a level and an end flag. The caller fills the public oModel, and HOldNumber before a
 * change, then calls AddNew or ModifyByID. Each writes the row and sets HEndflag to 0 on the
 * parent row, in one transaction on this class's own oCn, rolling back and rethrowing on error.
 * ModifyByID also passes the new and old numbers to the h_p_Gy_UpdateNumber procedure.
 * HavParentCode looks up an active row by number and leaves its id in oModel.HItemID.
 */
using System;
using System.Data;
using Pub_Class;
using DBUtility;
using SQLHelper;
using Model;

namespace DAL
{
    public class ClsGy_AddressCard_Ctl : ClsGy_Base_Ctl
    {
        ClsCN oCn = new ClsCN();
        public ClsGy_AddressCard_Model oModel = new ClsGy_AddressCard_Model();
        /// <summary>
        /// The number the row had before editing; ModifyByID sends it to h_p_Gy_UpdateNumber next
        /// to the new number, and a null value is sent as a lone period.
        /// </summary>
        public string HOldNumber;
        public ClsGy_AddressCard_Ctl()
        {
            MvarItemKey = "Gy_AddressCard";
            MvarReportTitle = "地址卡设置";
            oModel = new ClsGy_AddressCard_Model();
        }
        private static string SqlText(object value)
        {
            return value == null ? "" : value.ToString().Replace("'", "''");
        }
        #region 新增数据
        public override Boolean AddNew()
        {
            try
            {

                oCn.BeginTran();
                string sSql1;
                // HEndFlag and HStopflag are written as 1 or 0; HParentID, HMaterID, HAreaID and
                // HLevel go in unquoted, and HMakeDate is quoted text taken from the model, not
                // the server clock.
                sSql1 = "Insert into " + MvarItemKey +
                   @"  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HMaterID,HMaterNumber,HMaterDesc,HCardNo,HDescription,HMaker,HMakeDate,HVersionNum,HAreaID,HLevel,HEndFlag,HStopflag,HRemark,HUseFlag) " +
                   " Values('" + SqlText(oModel.HNumber) + "','" + SqlText(oModel.HName) + "','" + SqlText(oModel.HHelpCode) + "','" + SqlText(oModel.HShortNumber) + "'," + oModel.HParentID.ToString()
                   + "," + oModel.HMaterID.ToString() + ",'" + SqlText(oModel.HMaterNumber) + "','" + SqlText(oModel.HMaterDesc) + "','" + SqlText(oModel.HCardNo) + "','" + SqlText(oModel.HDescription) + "','" + SqlText(oModel.HMaker) + "','" + SqlText(oModel.HMakeDate) + "','" + SqlText(oModel.HVersionNum) + "'," + oModel.HAreaID.ToString()
                   + "," + oModel.HLevel.ToString() + "," + Convert.ToString(oModel.HEndFlag ? 1 : 0) + "," + Convert.ToString(oModel.HStopflag ? 1 : 0) + ",'" + SqlText(oModel.HRemark) + "','" + SqlText(oModel.HUseFlag) + "')";
                oCn.RunProc(sSql1, ref ClsPub.sExeReturnInfo);
                // Once a child exists, the parent's HEndflag is set to 0 so it is no longer marked
                // as an end node; both statements share the transaction, so a failure here also
                // undoes the insert.
                sSql1 = "Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID;

                oCn.RunProc(sSql1, ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (Exception ex)
            {
                oCn.RollBack();
                throw ex;
            }
        }
        #endregion
        #region 修改数据
        public override Boolean ModifyByID(long sItemID)
        {
            try
            {

                oCn.BeginTran();
                string sSql1;
                // Every editable column is rewritten from oModel, HMaker and HMakeDate included,
                // so the model must hold the stored values for any field the user did not change.
                sSql1 = "Update " + MvarItemKey + " set  HNumber='" + SqlText(oModel.HNumber) +
                           "',HName='" + SqlText(oModel.HName) +
                           "',HShortNumber='" + SqlText(oModel.HShortNumber) +
                           "',HHelpCode='" + SqlText(oModel.HHelpCode) +
                           "',HLevel=" + oModel.HLevel +
                           ",HParentID=" + oModel.HParentID +
                     ",HAreaID=" + oModel.HAreaID +
                     ",HCardNo='" + SqlText(oModel.HCardNo) +
                     "',HDescription='" + SqlText(oModel.HDescription) +
"',HMaterID=" + oModel.HMaterID +
                     ",HMaterNumber='" + SqlText(oModel.HMaterNumber) +
                     "',HMaterDesc='" + SqlText(oModel.HMaterDesc) +
                     "',HMaker='" + SqlText(oModel.HMaker) +
                     "',HMakeDate='" + SqlText(oModel.HMakeDate) +
                     "',HVersionNum='" + SqlText(oModel.HVersionNum) +
                           "',HEndflag=" + Convert.ToString(oModel.HEndFlag ? 1 : 0) +
                           ",HStopflag=" + Convert.ToString(oModel.HStopflag ? 1 : 0) +
                     ",HUseFlag='" + SqlText(oModel.HUseFlag) +
                           "',HRemark= '" + SqlText(oModel.HRemark) +
                           "' Where HItemID=" + sItemID;
                oCn.RunProc(sSql1, ref ClsPub.sExeReturnInfo);
                // Both numbers get a trailing period before being sent, so a new 01.02 and an old
                // 01.01 are passed as '01.02.' and '01.01.'.
                oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + SqlText(oModel.HNumber) + ".','" + SqlText(HOldNumber) + ".'", ref ClsPub.sExeReturnInfo);
                // This targets the current parent, so moving a row under another parent marks that
                // parent as not an end node; the former parent's flag is not touched here.
                sSql1 = "Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID;
                oCn.RunProc(sSql1, ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;

            }
            catch (Exception ex)
            {
                oCn.RollBack();
                throw ex;
            }
        }
        #endregion
        #region 检查父节点编码
        public override Boolean HavParentCode(string sCode, long sItemID)
        {
            try
            {
                DataSet rDataSets;
                // Matches only rows with HStopflag 0 and skips sItemID itself, so a row never
                // finds its own number; pass the edited row's id when checking a change.
                rDataSets = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + SqlText(sCode) + "' and HItemID<>" + sItemID, MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (rDataSets.Tables[0].Rows.Count == 0)
                {
                    return false;
                }
                else
                {
                    // The found row's id overwrites oModel.HItemID, and only the first row is used
                    // if the number occurs more than once.
                    oModel.HItemID = Convert.ToInt64(rDataSets.Tables[0].Rows[0]["HItemID"]);
                    return true;
                }

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
        #endregion
    }
}
