/*
 * Maintains the hierarchical Gy_EvaluateStatus table from the fields of oModel. AddNew inserts a
 * row, and ModifyByID rewrites one by id and then runs h_p_Gy_UpdateNumber with the new and old
 * numbers. Both run inside a transaction on this class's connection, which is rolled back and
 * rethrown on failure. After writing, both clear HEndflag on the row named by HParentID, marking
 * that parent as having children. HavParentCode looks up an active row by number and, on a match,
 * writes that row's id into oModel.HItemID. For that reason the caller must set oModel's fields,
 * and HOldNumber before a modify.
 */
using System;
using System.Data;
using Model;
using DBUtility;
using Pub_Class;
using SQLHelper;
using System.Windows.Forms;
namespace DAL
{
   public class ClsGy_EvaluateStatus_Ctl : ClsGy_Base_Ctl
    {
        SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
        public Model.ClsGy_EvaluateStatus_Model oModel = new Model.ClsGy_EvaluateStatus_Model();
        public ClsGy_EvaluateStatus_Ctl()
        {
            MvarItemKey = "Gy_EvaluateStatus";
            this.MvarReportTitle = "评价情况设置";
            this.oModel = new Model.ClsGy_EvaluateStatus_Model();
        }
         /// <summary>
         /// The number the row had before editing; ModifyByID passes it to the renumbering
         /// procedure next to the new number.
         /// </summary>
         public string HOldNumber;
         private static string SqlText(string sValue)
         {
             return sValue == null ? "" : sValue.Replace("'", "''");
         }
         public override bool AddNew()
         {
             try
             {
                 this.oCn.BeginTran();
                 // Booleans are written as 1 or 0, and text fields go through SqlText; HItemID is
                 // not supplied here.
                 this.oCn.RunProc("Insert into " + MvarItemKey + "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark)  Values('" + SqlText(this.oModel.HNumber) + "','" + SqlText(this.oModel.HName) + "','" + SqlText(this.oModel.HHelpCode) + "','" + SqlText(this.oModel.HShortNumber) + "'," + this.oModel.HParentID.ToString() + "," + this.oModel.HLevel.ToString() + "," + Convert.ToString(this.oModel.HEndFlag == true ? 1 : 0) + "," + Convert.ToString(this.oModel.HStopflag == true ? 1 : 0) + ",'" + SqlText(this.oModel.HRemark) + "')", ref ClsPub.sExeReturnInfo);
                 // For example, adding a row with HParentID=5 sets HEndflag=0 on item 5, all in
                 // the same transaction as the insert.
                 this.oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + this.oModel.HParentID + "", ref ClsPub.sExeReturnInfo);
                 this.oCn.Commit();
                 return true;
             }
             catch (Exception err)
             {
                 this.oCn.RollBack();
                 throw err;
             }

         }
         public override bool ModifyByID(long sItemID)
         {
             try
             {
                 this.oCn.BeginTran();
                 this.oCn.RunProc("Update " + MvarItemKey + " set  HNumber='" + SqlText(this.oModel.HNumber) + "',HName='" + SqlText(this.oModel.HName) + "',HShortNumber='" + SqlText(this.oModel.HShortNumber) + "',HHelpCode='" + SqlText(this.oModel.HHelpCode) + "',HLevel=" + this.oModel.HLevel.ToString() + ",HParentID=" + this.oModel.HParentID.ToString() + ",HEndflag=" + Convert.ToString(this.oModel.HEndFlag == true ? 1 : 0) + ",HStopflag=" + Convert.ToString(this.oModel.HStopflag == true ? 1 : 0) + ",HRemark= '" + SqlText(this.oModel.HRemark) + "' Where HItemID=" + sItemID + "", ref ClsPub.sExeReturnInfo);
                 // Each number gets a trailing dot, so a new number 01 and an old number 02 are
                 // sent as '01.' and '02.'. If HOldNumber is null, only '.' is sent.
                 this.oCn.RunProc("exec h_p_Gy_UpdateNumber '" + this.MvarItemKey + "','" + SqlText(this.oModel.HNumber) + ".','" + SqlText(HOldNumber) + ".'", ref ClsPub.sExeReturnInfo);
                 // This repeats the parent flag update, so a parent chosen during the edit is
                 // marked as no longer an end node.
                 this.oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + this.oModel.HParentID + "", ref ClsPub.sExeReturnInfo);
                 this.oCn.Commit();
                 return true;
             }
             catch (Exception err)
             {
                 this.oCn.RollBack();
                 throw err;
             }

         }
         public override bool HavParentCode(string sCode, long sItemID)
         {

             try
             {
                 DataSet Parentnode;
                 // Excluding sItemID stops a row from matching its own number; stopped rows are
                 // ignored.
                 Parentnode = this.oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + SqlText(sCode) + "' and HItemID<>" + sItemID + "", MvarItemKey, ref ClsPub.sExeReturnInfo);
                 if (Parentnode.Tables[0].Rows.Count == 0)
                     return false;
                 // On a match the found id overwrites oModel.HItemID, so a caller needing the
                 // edited row's own id must keep it elsewhere.
                 this.oModel.HItemID = Convert.ToInt64(Parentnode.Tables[0].Rows[0]["HItemID"]);
                 return true;
             }
             catch (Exception err)
             {
                 throw err;
             }
         }
    }
}
