/*
 * Writes Gy_Group records from the values held in oModel. AddNew inserts a row and ModifyByID
 * updates one by ID. Each runs all its statements on the class's ClsCN connection inside one
 * transaction, commits at the end, or rolls back and rethrows on any error. Both also set HEndflag
 * to 0 on the row whose HItemID equals oModel.HParentID. HavParentCode looks for another active
 * row with a given number. Callers fill oModel, and HOldNumber before an update, ahead of these
 * calls.
 */
using System;
using System.Data;
using SQLHelper;
using DBUtility;
using Pub_Class;
using System.Windows.Forms;
using Pub_Control;
using Model;

namespace DAL
{
    public class ClsGy_Group_Ctl : ClsGy_Base_Ctl
    {
         SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
         public Model.ClsGy_Group_Model oModel = new ClsGy_Group_Model();
         /// <summary>
         /// Holds the group's number from before the edit. ModifyByID passes it to
         /// h_p_Gy_UpdateNumber, so the caller must set it first.
         /// </summary>
         public String HOldNumber;
         public ClsGy_Group_Ctl()
         {

             MvarItemKey = "Gy_Group";
             MvarReportTitle = "班组设置";
             oModel = new ClsGy_Group_Model();

         }

         private static String SqlText(String sValue)
         {
             return sValue == null ? "" : sValue.Replace("'", "''");
         }

         public override bool AddNew()
         {
             try
             {


                 oCn.BeginTran();
                 // Text fields go through SqlText, and the two flags are written as 1 or 0.
                 // HItemID is not in the column list.
                 oCn.RunProc("Insert into " + MvarItemKey + "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HEmpQty,HDeptID,HDeptNumber,HProcID,HLevel,HEndFlag,HStopflag,HRemark,HBarCode)  Values('" + SqlText(oModel.HNumber) + "','" + SqlText(oModel.HName) + "','" + SqlText(oModel.HHelpCode) + "','" + SqlText(oModel.HShortNumber) + "'," + oModel.HParentID + "," + oModel.HEmpQty + "," + oModel.HDeptID + ",'" + SqlText(oModel.HDeptNumber) + "'," + oModel.HProcID + "," + oModel.HLevel + "," + Convert.ToString(oModel.HEndFlag ? 1 : 0) + "," + Convert.ToString(oModel.HStopflag ? 1 : 0) + ",'" + SqlText(oModel.HRemark) + "','" + SqlText(oModel.HBarCode) + "')", ref ClsPub.sExeReturnInfo);
                 // Sets HEndflag=0 on the parent row. Because this runs in the same transaction, a
                 // failure here also rolls back the insert.
                 oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID + "", ref ClsPub.sExeReturnInfo);
                 oCn.Commit();
                 return true;

             }
             catch (Exception ee)
             {
                 oCn.RollBack();
                 throw ee;
             }

         }

         public override bool ModifyByID(Int64 sItemID)
         {
             try
             {
                 oCn.BeginTran();
                 // Every editable column is overwritten from oModel, and the row is chosen by the
                 // sItemID argument, not by oModel.HItemID.
                 oCn.RunProc("Update " + MvarItemKey + " set  HNumber='" + SqlText(oModel.HNumber) + "',HName='" + SqlText(oModel.HName) + "',HShortNumber='" + SqlText(oModel.HShortNumber) + "',HHelpCode='" + SqlText(oModel.HHelpCode) + "',HLevel=" + oModel.HLevel + ",HParentID=" + oModel.HParentID + ",HEmpQty=" + oModel.HEmpQty + ",HDeptID=" + oModel.HDeptID + ",HProcID=" + oModel.HProcID + ",HDeptNumber='" + SqlText(oModel.HDeptNumber) + "',HBarCode='" + SqlText(oModel.HBarCode) + "',HEndflag=" + Convert.ToString(oModel.HEndFlag ? 1 : 0) + ",HStopflag=" + Convert.ToString(oModel.HStopflag ? 1 : 0) + ",HRemark= '" + SqlText(oModel.HRemark) + "' Where HItemID=" + sItemID + "", ref ClsPub.sExeReturnInfo);
                 // Passes the table key and the new and old numbers, each with a trailing dot. For
                 // example, new 0102 and old 0101 are sent as '0102.' and '0101.'.
                 oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + SqlText(oModel.HNumber) + ".','" + SqlText(HOldNumber) + ".'", ref ClsPub.sExeReturnInfo);
                 oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID + "", ref ClsPub.sExeReturnInfo);
                 oCn.Commit();
                 return true;
             }
             catch (Exception ee)
             {
                 oCn.RollBack();
                 throw ee;
             }
         }

         public override bool HavParentCode(String sCode, Int64 sItemID)
         {
             try
             {
                 DataSet DS;

                 // Only rows with HStopflag=0 are searched, and the row being edited is excluded
                 // through HItemID<>sItemID.
                 DS = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + SqlText(sCode) + "' and HItemID<>" + sItemID, MvarItemKey, ref ClsPub.sExeReturnInfo);
                 if (DS.Tables[0].Rows.Count == 0) return false;
                 // On a match, oModel.HItemID is overwritten with the ID of the conflicting row.
                 // For example, code 01 checked for item 5 while item 3 holds 01 sets
                 // oModel.HItemID to 3 and returns true.
                 oModel.HItemID = Convert.ToInt64(DS.Tables[0].Rows[0]["HItemID"]);
                 return true;
             }
             catch (Exception ee)
             {
                 throw ee;
             }
         }


     }
}
