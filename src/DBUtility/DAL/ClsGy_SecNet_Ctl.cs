/*
 * Writes service-outlet records of a code tree into Gy_SecNet from the public oModel. AddNew
 * inserts oModel and ModifyByID updates the row for a given ID; both then mark the parent row as
 * non-leaf. All steps of a call run in one transaction on oCn, which is rolled back with the error
 * rethrown on failure. ModifyByID also needs HOldNumber set to the record's previous code
 * beforehand, and HavParentCode checks whether another active record already uses a code.
 */
using System;
using System.Data;
using Model;
using DBUtility;
using SQLHelper;
using Pub_Class;

//服务网点设置
namespace DAL
{
    public class ClsGy_SecNet_Ctl : ClsGy_Base_Ctl
    {
        SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
        /// <summary>
        /// Replaced in the constructor and filled by callers before AddNew or ModifyByID;
        /// HavParentCode also writes into its HItemID.
        /// </summary>
        public ClsGy_SecNet_Model oModel = new ClsGy_SecNet_Model(); //模型用于参考

        public ClsGy_SecNet_Ctl()
        {
            MvarItemKey = "Gy_SecNet";
            MvarReportTitle = "服务网点设置";
            //参考模型实例化
            oModel = new ClsGy_SecNet_Model();
        }
        public string HOldNumber;

        //转义单引号
        private static string SqlStr(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        public override bool AddNew()
        {
            try
            {

                // The insert and the parent update commit together, so a new row is never kept
                // without its parent's HEndflag also having been set to 0.
                oCn.BeginTran();
                //添加
                oCn.RunProc("Insert into " + MvarItemKey + "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark,HOfficeID)" +
                   " Values('" + SqlStr(oModel.HNumber) + "','" + SqlStr(oModel.HName) + "','" + SqlStr(oModel.HHelpCode) + "','" + SqlStr(oModel.HShortNumber) + "'," +
                   oModel.HParentID.ToString() + "," + oModel.HLevel.ToString() + "," + Convert.ToString(oModel.HEndFlag == true ? 1 : 0) +
                   "," + Convert.ToString(oModel.HStopflag == true ? 1 : 0) + ",'" + SqlStr(oModel.HRemark) + "'," + oModel.HOfficeID.ToString() + ")", ref ClsPub.sExeReturnInfo);

                //更改上级为非末级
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
        public override bool ModifyByID(long sItemID)
        {
            try
            {
                oCn.BeginTran();

                // Overwrites every editable column of row sItemID with oModel's values, with text
                // escaped by SqlStr and booleans written as 1 or 0.
                oCn.RunProc("Update " + MvarItemKey + " set  HNumber='" + SqlStr(oModel.HNumber) + "',HName='" + SqlStr(oModel.HName) + "',HShortNumber='" +
                    SqlStr(oModel.HShortNumber) + "',HHelpCode='" + SqlStr(oModel.HHelpCode) + "',HLevel=" + oModel.HLevel.ToString() + ",HParentID=" + oModel.HParentID.ToString()
                    + ",HEndflag=" + Convert.ToString(oModel.HEndFlag == true ? 1 : 0) + ",HStopflag=" + Convert.ToString(oModel.HStopflag == true ? 1 : 0) +
                    ",HOfficeID=" + oModel.HOfficeID.ToString() + ",HRemark= '" + SqlStr(oModel.HRemark) + "' Where HItemID=" + sItemID, ref ClsPub.sExeReturnInfo);

                // Passes the table name, the new code and the old code to h_p_Gy_UpdateNumber,
                // each code with a trailing dot; for example, new 0102 and old 0101 are sent as
                // '0102.' and '0101.', and a null HOldNumber is sent as '.'.
                oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + SqlStr(oModel.HNumber) + ".','" + SqlStr(HOldNumber) + ".'", ref ClsPub.sExeReturnInfo);
                //更改上级为非末级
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
                // Searches active rows only and excludes the record sItemID itself, so editing a
                // record does not match its own code.
                DataSet DS = oCn.RunProcReturn("Select * from " + (MvarItemKey) + " Where HStopflag=0 and HNumber='" + SqlStr(sCode) + "' and HItemID<>" + (sItemID), MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (DS.Tables[0].Rows.Count == 0) return false;
                // On a match, oModel.HItemID is overwritten with the found row's ID, so oModel no
                // longer holds the ID of the record being edited.
                oModel.HItemID = Convert.ToInt64(DS.Tables[0].Rows[0]["HItemID"]);

                return true;
            }
            catch (Exception Err)
            {
                throw Err;
            }
        }
    }
}
