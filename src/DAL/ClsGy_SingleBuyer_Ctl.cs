/*
 * Saves buyer records of the Gy_SingleBuyer table. These records carry the tree columns
 * (HParentID, HLevel, HEndFlag) plus personal and contact fields such as sex, birthday, phone,
 * email, ID card and address. AddNew and ModifyByID wrap their statements in one transaction on
 * the shared ClsCN wrapper: write the row from oModel, mark the parent as a non-leaf, and commit.
 * On an exception they roll back and rethrow. ModifyByID also runs h_p_Gy_UpdateNumber with the
 * new code and HOldNumber, which the caller must fill beforehand. HavParentCode tells whether
 * another active record already holds a given code.
 */
using System;
using System.Linq;
using Pub_Control;
using DBUtility;
using Model;
using SQLHelper;
using System.Data;
using Pub_Class;

namespace DAL
{
    public class ClsGy_SingleBuyer_Ctl:DBUtility.ClsGy_Base_Ctl
    {
        private ClsCN oCn = new ClsCN();
        public Model.ClsGy_SingleBuyer_Model oModel = new Model.ClsGy_SingleBuyer_Model();
        /// <summary>
        /// Previous code of the record being edited; it is read only by ModifyByID when it calls
        /// the renumbering procedure.
        /// </summary>
        public string  HOldNumber ;
        public ClsGy_SingleBuyer_Ctl()
        {
            MvarItemKey = "Gy_SingleBuyer";
            MvarReportTitle = "个人买家设置";
            oModel = new Model.ClsGy_SingleBuyer_Model();
        }

        /// <summary>
        /// Because the parameter is an object, a null model field becomes an empty string before
        /// quotes are doubled. For example, a name of O'Neil is written as O''Neil.
        /// </summary>
        private static string SqlText(object sValue)
        {
            return Convert.ToString(sValue).Replace("'", "''");
        }

        public override bool AddNew()
        {
             try
            {
                 oCn.BeginTran();
                 // The values follow the column list position by position, so adding a column
                 // means inserting its value at the same place. HEmpID is numeric and unquoted,
                 // while HBirthDay and HAge are sent as quoted text.
                 oCn.RunProc("Insert into " + MvarItemKey + "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark,HEmpID,HSex,HBirthDay,HAge,HLinkPhone,HEmail,HQQ,HIDCard,HAreaUserID,HBuildingNo,HRoomNo,HAddress)" +
                     "  Values('" + SqlText(oModel.HNumber) + "','" + SqlText(oModel.HName) + "','" + SqlText(oModel.HHelpCode) + "','" + SqlText(oModel.HShortNumber) + "'," +
                     oModel.HParentID + "," + oModel.HLevel + "," + Convert.ToString(oModel.HEndFlag ? 1:0) + "," + Convert.ToString(oModel.HStopflag ?1:0 )+ ",'" + SqlText(oModel.HRemark) + "',"  +
                     oModel.HEmpID + ",'" + SqlText(oModel.HSex) + "','" + SqlText(oModel.HBirthDay) + "','" + SqlText(oModel.HAge) + "','" + SqlText(oModel.HLinkPhone) + "','" + SqlText(oModel.HEmail) + "','" + SqlText(oModel.HQQ) +
                     "','" + SqlText(oModel.HIDCard) + "','" + SqlText(oModel.HAreaUserID) + "','" + SqlText(oModel.HBuildingNo) + "','" + SqlText(oModel.HRoomNo) + "','" + SqlText(oModel.HAddress)  + "')"
                     , ref ClsPub.sExeReturnInfo);
                 // Clears the parent's end flag, because it now has at least one child; this runs
                 // in the same transaction as the insert.
                 oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID, ref ClsPub.sExeReturnInfo);
                 oCn.Commit();
                return true;
            }
             catch (Exception ekk)
             {
                 // Undoes the insert and the parent update together before the exception is
                 // rethrown.
                 oCn.RollBack();
                 throw ekk;
             }
        }

        public override bool ModifyByID(long sItemID)
        {
            try
            {
                oCn.BeginTran();
                // Rewrites every column of the row with sItemID from oModel, including the contact
                // fields. Blank model strings overwrite existing values with empty strings.
                oCn.RunProc("Update " + MvarItemKey + " set  HNumber='" + SqlText(oModel.HNumber) + "',HName='" + SqlText(oModel.HName) + "',HShortNumber='" + SqlText(oModel.HShortNumber) + "',HHelpCode='" + SqlText(oModel.HHelpCode) + "'," +
                " HLevel=" + oModel.HLevel + ",HParentID=" + oModel.HParentID + ",HEmpID=" + oModel.HEmpID +",HSex='"+SqlText(oModel.HSex) +"',HBirthDay='"+SqlText(oModel.HBirthDay) +"',HAge='"+SqlText(oModel.HAge) +"',HLinkPhone='"+SqlText(oModel.HLinkPhone) +"',HEmail='"+SqlText(oModel.HEmail) +
                "',HQQ='"+SqlText(oModel.HQQ) +"',HIDCard='"+SqlText(oModel.HIDCard) +"',HAreaUserID='"+SqlText(oModel.HAreaUserID) +"',HBuildingNo='"+SqlText(oModel.HBuildingNo) +"',HRoomNo='"+SqlText(oModel.HRoomNo) +"',HAddress='"+SqlText(oModel.HAddress) +"'" +
                ",HEndflag=" + Convert.ToString(oModel.HEndFlag?1:0) + ",HStopflag=" + Convert.ToString (oModel.HStopflag ?1:0)+ ",HRemark= '" + SqlText(oModel.HRemark) + "' Where HItemID=" + sItemID, ref ClsPub.sExeReturnInfo);
                    // The new and old codes each get a trailing dot; for example, 'B01.' and
                    // 'B00.' are passed when the code changes from B00 to B01. The call runs
                    // before the commit, so it is undone if a later step fails.
                    oCn.RunProc("exec h_p_Gy_UpdateNumber '"+MvarItemKey +"','"+SqlText(oModel.HNumber) +".','"+SqlText(HOldNumber) +".'",ref ClsPub.sExeReturnInfo );
                 // Marks whichever row is now the parent as a non-leaf.
                 oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID, ref ClsPub.sExeReturnInfo);
                    oCn.Commit();
                return true;
            }
            catch (Exception ekk)
            {
                oCn.RollBack();
                throw ekk;
            
            }

        }

        public override bool HavParentCode(string sCode, long sItemID)
        {
            try
            {
                // Excluding sItemID lets an edited record keep its own code without matching
                // itself; stopped records are not counted.
                DataSet oDs = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + SqlText(sCode) + "' and HItemID<>" + sItemID, MvarItemKey, ref ClsPub.sExeReturnInfo);
                // No other active row with this code yields false, and oModel is left untouched.
                if (oDs.Tables[0].Rows.Count == 0) return false;
                // On a match, oModel.HItemID is replaced with the other record's ID, so the
                // caller's model now points at that row.
                oModel.HItemID = Convert.ToInt64(oDs.Tables[0].Rows[0]["HItemID"]);
                return true;

            }
            catch (Exception ekk)
            {
                
                throw ekk;
            }
        }


    }
}
