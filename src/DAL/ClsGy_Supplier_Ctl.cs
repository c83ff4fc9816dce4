/*
 * Saves supplier records in table Gy_Supplier from the values in oModel. AddNew and ModifyByID
 * each run in one transaction on the shared oCn connection. They write every supplier column and
 * then clear the end flag of the parent given by oModel.HParentID. They commit on success, or roll
 * back and rethrow. HavParentCode reports whether another active supplier already uses a code.
 * Callers fill oModel, and HOldNumber before ModifyByID.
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
   public class ClsGy_Supplier_Ctl : DBUtility.ClsGy_Base_Ctl 
    {
        public ClsGy_Supplier_Ctl()
        {
            // The table name is concatenated into every statement, so it must be the real table
            // name.
            MvarItemKey = "Gy_Supplier";     //供应商表
            MvarReportTitle = "供应商设置";

            oModel = new Model.ClsGy_Supplier_Model();    //供应商实体
        }

        /// <summary>
        /// Code before editing; ModifyByID sends it to h_p_Gy_UpdateNumber with a dot appended, so
        /// set it first.
        /// </summary>
        public string HOldNumber;
        /// <summary>
        /// Holds every value that AddNew and ModifyByID write; HavParentCode overwrites its
        /// HItemID.
        /// </summary>
        public Model.ClsGy_Supplier_Model oModel = new Model.ClsGy_Supplier_Model();

        private ClsCN oCn = new ClsCN();

        /// <summary>
        /// Doubles single quotes so a name such as O'Brien is sent as 'O''Brien'; null stays null
        /// and becomes an empty literal.
        /// </summary>
        private static string SqlText(string sValue)
        {
            return sValue == null ? null : sValue.Replace("'", "''");
        }

        public override bool AddNew()
        {
            try
            {
                oCn.BeginTran();
                // The column list and value list must stay in the same order: text fields are
                // quoted through SqlText, while HParentID, HLevel, HTaxRate, HCurID, HSSID and
                // HAreaID go in unquoted and the flags as 1 or 0.
                oCn.RunProc(@"Insert into " + MvarItemKey + "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark,HShortName,HAddress,HLinkMan,HLinkPhone,HMobilePhone,HFax,HPostalCode,HEmail,HBank,HBankAccount,HTaxNum,HTaxRate,HCountry,HCorMan,HEnglishName,HEnglishAddress,HCurID,HSSID,HAreaID)  Values('" + SqlText(oModel.HNumber) + "','" + SqlText(oModel .HName) + "','" +
                    SqlText(oModel .HHelpCode) + "','" + SqlText(oModel .HShortNumber) + "'," + oModel .HParentID + ", " + oModel .HLevel + "," + Convert.ToString(oModel.HEndFlag == true ? 1 : 0) + "," + Convert.ToString(oModel.HStopflag == true ? 1 : 0) + ",'" + SqlText(oModel.HRemark) +
                    "','" + SqlText(oModel.HShortName) + "','" + SqlText(oModel.HAddress) + "','" + SqlText(oModel.HLinkMan) + "','" + SqlText(oModel.HLinkPhone) + "','" + SqlText(oModel.HMobilePhone) + "','" + SqlText(oModel.HFax) + "','" + SqlText(oModel.HPostalCode) + "','" + SqlText(oModel.HEmail) + "','" + SqlText(oModel.HBank) + "','" + SqlText(oModel.HBankAccount) + "','" + SqlText(oModel.HTaxNum) + "'," + oModel.HTaxRate + ",'" + SqlText(oModel.HCountry) +
                    "','" + SqlText(oModel.HCorMan) + "','" + SqlText(oModel.HEnglishName) + "','" + SqlText(oModel.HEnglishAddress) + "'," + oModel.HCurID + "," + oModel.HSSID + "," + oModel.HAreaID + ")",
                    ref Pub_Class.ClsPub.sExeReturnInfo);
                // The parent now has a child, so its end flag is cleared; if no row has that ID
                // nothing changes.
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID + "", ref Pub_Class.ClsPub.sExeReturnInfo);
                oCn.Commit(); return true;
            }
            catch (Exception exp)
            {
                // A failure in either statement undoes both before the exception reaches the
                // caller.
                oCn.RollBack(); throw exp;
            }
        }

        public override bool ModifyByID(long sItemID)
        {
            try
            {
                oCn.BeginTran();
                // Overwrites every supplier column of the row with HItemID equal to sItemID, using
                // the same quoting rules as AddNew.
                oCn.RunProc(@"Update " + MvarItemKey + " set  HNumber='" + SqlText(oModel.HNumber) +
                    "',HName='" + SqlText(oModel.HName) + "',HShortNumber='" + SqlText(oModel.HShortNumber) + "',HParentID=" + oModel.HParentID + ",HLevel=" + oModel.HLevel +
    ",HEndflag=" + Convert.ToString(oModel.HEndFlag == true ? 1 : 0) + ",HStopflag=" + Convert.ToString(oModel.HStopflag == true ? 1 : 0) + ",HRemark= '" + SqlText(oModel .HRemark) +
                    "',HHelpCode='" + SqlText(oModel.HHelpCode) + "',HShortName='" + SqlText(oModel.HShortName) + "',HAddress='" + SqlText(oModel.HAddress) + "',HLinkMan='" + SqlText(oModel.HLinkMan) + "',HLinkPhone='" + SqlText(oModel.HLinkPhone) + "',HMobilePhone='" + SqlText(oModel.HMobilePhone) +
                    "',HFax='" + SqlText(oModel.HFax) + "',HPostalCode='" + SqlText(oModel.HPostalCode) + "',HEmail='" + SqlText(oModel.HEmail) + "',HBank='" + SqlText(oModel.HBank) + "',HBankAccount='" + SqlText(oModel.HBankAccount) + "',HTaxNum='" + SqlText(oModel.HTaxNum) + "',HTaxRate=" + oModel.HTaxRate + ",HCountry='" + SqlText(oModel.HCountry) +
                    "',HCorMan='" + SqlText(oModel.HCorMan) + "',HEnglishName='" + SqlText(oModel.HEnglishName) + "',HEnglishAddress='" + SqlText(oModel.HEnglishAddress) + "',HCurID=" + oModel.HCurID + ",HSSID=" + oModel.HSSID + ",HAreaID=" + oModel.HAreaID + "Where HItemID=" + sItemID + "", ref Pub_Class.ClsPub.sExeReturnInfo);
                // Sends the table name with the new code and HOldNumber, each followed by a dot;
                // new code 100 and old code 200 become '100.' and '200.'.
                oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + SqlText(oModel.HNumber) + ".','" + SqlText(HOldNumber) + ".'", ref Pub_Class.ClsPub.sExeReturnInfo);
                // Clears the end flag of the parent now named in oModel.
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID + "", ref Pub_Class.ClsPub.sExeReturnInfo);
                oCn.Commit();//提交事务
                return true;//s修改成功则返回true
            }
            catch (Exception exp)
            {
                oCn.RollBack(); throw exp;
            }
        }

        public override bool HavParentCode(string sCode, long sItemID)
        {
            try
            {
                DataSet Ds;
                // Counts only active suppliers, and excludes sItemID so a supplier never clashes
                // with its own code.
                Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + @" Where HStopflag=0 and HNumber='" + SqlText(sCode) +
                    "' and HItemID<>" + sItemID + "", MvarItemKey, ref Pub_Class.ClsPub.sExeReturnInfo);
                if (Ds.Tables[0].Rows.Count == 0) return false;//代码可用则返回FALSE;
                // Side effect: the first clashing supplier's ID is left in oModel.HItemID.
                oModel .HItemID = Convert.ToInt64(Ds.Tables[0].Rows[0]["HItemID"]);
                return true;
            }
            catch (Exception exp)
            {
                throw exp;
            }
        }//判断代码是否存在
    }
}
