/*
 * Writes maintenance-item records to the Gy_Maintain table. AddNew inserts oModel, ModifyByID
 * overwrites an existing row and then runs the code-renumbering procedure, and HavParentCode
 * checks whether another active row already uses a code. Both write methods run all their
 * statements in one oCn transaction, committing at the end or rolling back and rethrowing on any
 * exception. oModel must be filled before a write, and HOldNumber must be set before ModifyByID.
 */
using System;
using System.Windows.Forms;
using System.Data;
using Model;
using Pub_Class;
using Pub_Control;
using SQLHelper;

namespace DAL
{
    public class ClsGy_Maintain_Ctl : DBUtility.ClsGy_Base_Ctl
    {
         private ClsCN oCn = new ClsCN();
         public ClsGy_Maintain_Model oModel = new ClsGy_Maintain_Model();

         public ClsGy_Maintain_Ctl()
         {
             MvarItemKey = "Gy_Maintain";
             MvarReportTitle = "保养项目设置";
             oModel = new ClsGy_Maintain_Model();
         }
         /// <summary>
         /// Holds the record's code as it was before editing. ModifyByID sends it to
         /// h_p_Gy_UpdateNumber with a trailing dot, next to the new code.
         /// </summary>
         public string HOldNumber;

         /// <summary>
         /// Doubles each single quote so the value stays inside its SQL literal, for example O'Neil
         /// becomes O''Neil. Null stays null and concatenates as empty text.
         /// </summary>
         private static string SqlText(string sValue)
         {
             return sValue == null ? null : sValue.Replace("'", "''");
         }

         #region 增加
         public override bool AddNew()
         {
             try
             {
                 // The insert and the parent-flag update share this transaction, so either both
                 // take effect or neither does.
                 oCn.BeginTran();

                 //增加单据
                 oCn.RunProc("Insert into " + MvarItemKey + "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark)  Values('" +
                    SqlText(oModel.HNumber)  + "','" + SqlText(oModel.HName) + "','" + SqlText(oModel.HHelpCode) + "','" + SqlText(oModel.HShortNumber) +"'," + oModel.HParentID.ToString() +
                    "," + oModel.HLevel.ToString()  + "," +  Convert.ToString(oModel.HEndFlag == true ? 1 : 0) + "," + Convert.ToString(oModel.HStopflag == true ? 1 : 0) + ",'" +
                    SqlText(oModel.HRemark) + "')", ref ClsPub.sExeReturnInfo);

                 //更新上条的末级标识为假
                 oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID, ref ClsPub.sExeReturnInfo);

                 // Both statements ran: the new row is stored, and the row whose HItemID equals
                 // oModel.HParentID now has HEndflag 0. If no row has that ID, the update changes
                 // nothing.
                 oCn.Commit();
                 return true;
             }
             catch (Exception err)
             {
                 // Undoes whichever statements already ran before the exception is passed on to
                 // the caller.
                 oCn.RollBack();
                 throw err;
             }
         }
         #endregion
         #region 修改
         /// <summary>
         /// sItemID picks the row to change; every editable column is overwritten from oModel,
         /// including HParentID and HLevel.
         /// </summary>
         public override bool ModifyByID(long sItemID)
         {
             try
             {
                 // The row update, the renumbering procedure and the parent-flag update must all
                 // commit together.
                 oCn.BeginTran();

                 //修改单据
                 oCn.RunProc("Update " + MvarItemKey + " set  HNumber='" + SqlText(oModel.HNumber) + "',HName='" + SqlText(oModel.HName) + "',HShortNumber='" + SqlText(oModel.HShortNumber) + "',HHelpCode='" + SqlText(oModel.HHelpCode) +
                     "',HLevel=" + oModel.HLevel.ToString() + "," +
                     "HParentID=" + oModel.HParentID.ToString() + ",HEndflag=" + Convert.ToString(oModel.HEndFlag == true ? 1 : 0) + ",HStopflag=" + Convert.ToString(oModel.HStopflag == true ? 1 : 0) +
                     ",HRemark= '" + SqlText(oModel.HRemark) + "' Where HItemID=" + sItemID, ref ClsPub.sExeReturnInfo);

                 //修改代码体系
                 oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + SqlText(oModel.HNumber) + ".','" + SqlText(this.HOldNumber) + ".'", ref ClsPub.sExeReturnInfo);

                 //更新上条的末级标识为假
                 oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID, ref ClsPub.sExeReturnInfo);

                 // The procedure received the new and old codes, each with a trailing dot, for
                 // example '02.' and '01.' when code 01 becomes 02.
                 oCn.Commit();
                 return true;
             }
             catch (Exception err)
             {
                 oCn.RollBack();
                 throw err;
             }
         }
         #endregion

         #region 检测代码是否重复
         /// <summary>
         /// Returns true when an active row other than sItemID already has code sCode. Passing an
         /// ID that matches no row checks sCode against every active row.
         /// </summary>
         public override bool HavParentCode(string sCode, long sItemID)
         {
             try
             {
                 DataSet ds;
                 ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + SqlText(sCode) + "' and HItemID<>" + sItemID, MvarItemKey, ref ClsPub.sExeReturnInfo);
                 if (ds.Tables[0].Rows.Count == 0)
                 {
                     return false;
                 }
                 else
                 {
                     // Overwrites oModel.HItemID with the ID of the clashing row, so a caller
                     // holding oModel sees that ID afterwards.
                     oModel.HItemID = Convert.ToInt64(ds.Tables[0].Rows[0]["HItemID"]);
                     return true;
                 }
             }
             catch (Exception err)
             {
                 throw err;
             }
         }
         #endregion
    }
}
