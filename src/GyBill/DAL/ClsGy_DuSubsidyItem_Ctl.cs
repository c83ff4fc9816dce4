/*
 * Stores deduction and subsidy item records in Gy_DuSubsidyItem. Each record also describes a data
 * column: its SQL column name, data type, length, caption and lookup settings. AddNew inserts the
 * row, clears the parent's end flag and then adds the described field through
 * DBUtility.Xt_BaseBillFun, all before one Commit on oCn. ModifyByID rewrites the editable columns
 * and passes the number change to h_p_Gy_UpdateNumber, and HavParentCode looks for an active row
 * with the same number.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Pub_Class;
using SQLHelper;

namespace DAL
{
    public class ClsGy_DuSubsidyItem_Ctl : DBUtility.ClsGy_Base_Ctl
    {
        #region private param
        ClsCN oCn = new ClsCN();
        #endregion
        #region public param
        public Model.ClsGy_DuSubsidyItem_Model oModel = new Model.ClsGy_DuSubsidyItem_Model();

        public string HOldNumber;
        #endregion

        public ClsGy_DuSubsidyItem_Ctl()
        {
            MvarItemKey = "Gy_DuSubsidyItem";
            MvarReportTitle = "扣补资料设置";

            oModel = new Model.ClsGy_DuSubsidyItem_Model();
        }

        private static string SqlText(string sValue)
        {
            // Escapes single quotes by doubling them, so a caption such as Worker's pay is sent as
            // Worker''s pay inside the quoted literal. A null value becomes an empty literal when
            // concatenated.
            return sValue == null ? null : sValue.Replace("'", "''");
        }

        public override bool AddNew()
        {
            try
            {
                oCn.BeginTran();

                // HSys and HMustSave go through ClsPub.BoolToString and are written without
                // quotes, while HType, HSearch and the other text settings are quoted and escaped.
                oCn.RunProc("Insert into " + MvarItemKey + "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark,HSno,HType,HCaption,HSQLColumnName,HDataType,HDefaultValue,HLength,HSys,HSearch,HMustSave,HSearchTable,HTable)" +
                         "  Values('" + SqlText(oModel.HNumber) + "','" + SqlText(oModel.HName) + "','" + SqlText(oModel.HHelpCode) + "','" + SqlText(oModel.HShortNumber) + "'," + oModel.HParentID.ToString() +
                         "," + oModel.HLevel.ToString() + "," + Convert.ToString(oModel.HEndFlag == true ? 1 : 0) + "," + Convert.ToString(oModel.HStopflag == true ? 1 : 0) +
                         ",'" + SqlText(oModel.HRemark) + "'," + oModel.HSno.ToString() + ",'" + SqlText(oModel.HType) + "','" + SqlText(oModel.HCaption) + "','" + SqlText(oModel.HSQLColumnName) + "','" + SqlText(oModel.HDataType) +
                         "','" + SqlText(oModel.HDefaultValue) + "'," + oModel.HLength.ToString() + "," + ClsPub.BoolToString(oModel.HSys) + ",'" + SqlText(oModel.HSearch) + "'," + ClsPub.BoolToString(oModel.HMustSave)
                         + ",'" + SqlText(oModel.HSearchTable) + "','" + SqlText(oModel.HTable) + "')", ref ClsPub.sExeReturnInfo);

                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID, ref ClsPub.sExeReturnInfo);
                // Runs after the insert and parent update but before Commit. It is handed the same
                // oCn, and any exception it throws reaches the catch, which rolls back the new
                // row.
                DBUtility.Xt_BaseBillFun.Fun_AddField(oModel.HSQLColumnName, oModel.HDataType, oModel.HLength.ToString(), oCn);
                oCn.Commit();

                return true;
            }
            catch (Exception Err)
            {
                // Rollback precedes the rethrow, so none of the statements in this transaction are
                // committed.
                oCn.RollBack();

                throw Err;
            }
        }

        public override bool ModifyByID(long sItemID)
        {
            try
            {
                oCn.BeginTran();

                // HSQLColumnName, HDataType, HLength, HSys and HMustSave are not in this SET list,
                // so an edit leaves them as they were stored at insert time.
                oCn.RunProc("Update " + MvarItemKey + " set  HNumber='" + SqlText(oModel.HNumber)
                    + "',HName='" + SqlText(oModel.HName) + "',HShortNumber='" + SqlText(oModel.HShortNumber) + "',HHelpCode='" + SqlText(oModel.HHelpCode) + "',HLevel=" + oModel.HLevel.ToString()
                    + ",HParentID=" + oModel.HParentID.ToString() + ",HEndflag=" + Convert.ToString(oModel.HEndFlag == true ? 1 : 0) + ",HStopflag=" + Convert.ToString(oModel.HStopflag == true ? 1 : 0)
                    + ",HSno=" + oModel.HSno.ToString()
                    + ",HType='" + SqlText(oModel.HType) 
                    + "',HCaption='" + SqlText(oModel.HCaption) + "',HDefaultValue='" + SqlText(oModel.HDefaultValue) + "',HSearch='" + SqlText(oModel.HSearch)
                    + "',HSearchTable='" + SqlText(oModel.HSearchTable) + "',HTable='" + SqlText(oModel.HTable)
                    + "',HRemark= '" + SqlText(oModel.HRemark)
                    + "' Where HItemID=" + sItemID, ref ClsPub.sExeReturnInfo);

                // Number values get a trailing dot, so HNumber 03 with HOldNumber 02 is sent as
                // '03.' and '02.'. HOldNumber must be assigned before this call.
                oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + SqlText(oModel.HNumber) + ".','" + SqlText(HOldNumber) + ".'", ref ClsPub.sExeReturnInfo);


                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID, ref ClsPub.sExeReturnInfo);



                oCn.Commit();

                return true;
            }
            catch (Exception Err)
            {
                oCn.RollBack();

                throw Err;
            }
        }

        public override bool HavParentCode(string sCode, long sItemID)
        {
            try
            {
                DataSet Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + SqlText(sCode) + "' and HItemID<>" + sItemID, MvarItemKey, ref ClsPub.sExeReturnInfo);


                if (Ds.Tables[0].Rows.Count == 0)
                {
                    return false;
                }

                // A match writes the other row's id into oModel.HItemID, replacing what the caller
                // had loaded.
                oModel.HItemID = System.Convert.ToInt64(Ds.Tables[0].Rows[0]["HItemID"]);

                return true;
            }
            catch (Exception Err)
            {


                throw Err;
            }
        }
    }
}
