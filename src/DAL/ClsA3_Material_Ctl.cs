/*
 * Writes a material record from oModel into the table named by MvarItemKey. It calls the base
 * DeleteByNumber with the same HNumber before inserting, and it quote-escapes string values as the
 * SQL is built.
 */
using System;
using SQLHelper;
using Model;
using DBUtility;
using Pub_Class;
using Pub_Control;
using System.Windows.Forms;
namespace DAL
{
   public class ClsA3_Material_Ctl:ClsGy_Base_Ctl
   {
     public  Model.ClsA3_Material_Model oModel;

       private SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
       public ClsA3_Material_Ctl()
       {
           MvarItemKey = "A3_Material_Extend";
           MvarReportTitle = "物料设置";
           oModel = new Model.ClsA3_Material_Model();
       }
       public override bool AddNew()
       {
           try
           {
               oCn.BeginTran();
               // Runs after BeginTran and before the insert, keyed on the same HNumber that the
               // insert writes.
               base.DeleteByNumber(oModel.HNumber);
               oCn.RunProc("Insert into " + MvarItemKey + "  (HItemID,HNumber,HBarCode)  Values(" 
                 +oModel.HItemID+",'"+SqlStr(oModel.HNumber)+"','"+SqlStr(oModel.HBarCode)+"')", ref Pub_Class.ClsPub.sExeReturnInfo);
               oCn.Commit();
               return true;
           }
           catch (Exception er)
           {
               oCn.RollBack();
               throw er;
           }
       }

       /// <summary>
       /// Doubles every single quote, so a'b becomes a''b inside the literal; null stays null,
       /// which concatenation writes as an empty literal.
       /// </summary>
       private static string SqlStr(string s)
       {
           return s == null ? null : s.Replace("'", "''");
       }
   }
}
