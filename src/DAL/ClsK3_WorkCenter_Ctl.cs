/*
 * Saves one work-centre record (id, number, name, barcode) as a row in a transaction on this
 * class's own connection. The constructor sets the table name that AddNew builds its insert from,
 * and SqlText escapes each text value before it is placed in that statement.
 */
using System;
using DBUtility;
using Pub_Class;
using SQLHelper;
using Model;
using System.Data.SqlClient;
 

namespace DAL
{  public  class ClsK3_WorkCenter_Ctl:ClsGy_Base_Ctl
    {
        private ClsCN oCn = new ClsCN();
        public Model.ClsK3_WorkCenter_Model  oModel;

        public ClsK3_WorkCenter_Ctl()
        {
                MvarItemKey = "K3_WorkCenter";
                MvarReportTitle  ="K3工作中心设置";
                oModel = new ClsK3_WorkCenter_Model();
        }


        public override bool AddNew()
        {
            try
            {
                oCn.BeginTran();
                  
                 // The same HItemID goes to the base class's DeleteByID before the insert, so
                 // saving an id that already has a row goes through a delete first.
                 base.DeleteByID(oModel.HItemID);

                       // HItemID is numeric and goes in unquoted; the three text fields are quoted
                       // after SqlText.
                       oCn.RunProc("Insert into " + MvarItemKey
                                  + "  (HItemID,HNumber,HName,HBarCode) " +
                             " Values(" + oModel.HItemID.ToString() +
                                   ",'" + SqlText(oModel.HNumber) + "'" +
                                   ",'" + SqlText(oModel.HName) + "'" +
                                   ",'" + SqlText(oModel.HBarCode) + "')", ref ClsPub.sExeReturnInfo);

                
                oCn.Commit();
                 
                return true;
            }
            catch (System.Exception myException)
            {
                // Any failure rolls back and rethrows, so AddNew never returns false.
                oCn.RollBack();
                throw myException;
            }

        }

        private static string SqlText(string sValue)
        {
            // Doubles each single quote so the value stays inside its SQL literal: O'Brien becomes
            // O''Brien. Null stays null, and concatenating null yields an empty string, so a null
            // field is written as ''.
            return sValue == null ? null : sValue.Replace("'", "''");
        }


    }
}
