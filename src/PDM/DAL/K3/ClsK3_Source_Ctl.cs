/*
 * Saves a K3_Source record by replacing it. AddNew opens a transaction, deletes any existing row
 * with oModel.HItemID through the base class, and inserts the HItemID, number, name and bar code.
 * It commits on success, and on an exception it rolls back and rethrows.
 */
using System;
using System.Windows.Forms;
using Pub_Class;
using Model;
using DBUtility;
using SQLHelper;

namespace DAL
{
    public class ClsK3_Source_Ctl : ClsGy_Base_Ctl
    {
        SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
        public Model.ClsK3_Source_Model oModel ;
        public ClsK3_Source_Ctl()
        {
            MvarItemKey = "K3_Source";
            MvarReportTitle= "K3生产资源设置";
            oModel=new Model.ClsK3_Source_Model();
        }

        private static string SqlText(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        public override bool AddNew()
        {
            try
            {
                oCn.BeginTran();
                // Deleting first lets the insert below reuse the same explicit HItemID, so saving
                // an existing item replaces its row instead of adding a second one.
                base.DeleteByID(oModel.HItemID);
                oCn.RunProc("Insert into " + MvarItemKey + "  (HItemID,HNumber,HName,HBarCode)  Values(" + oModel.HItemID.ToString() + 
                     ",'" + SqlText(oModel.HNumber) + "','"  + SqlText(((ClsGy_Base_Model)oModel).HName) + "','" + SqlText(oModel.HBarCode) + "')",
                    ref ClsPub.sExeReturnInfo);

                oCn.Commit();
                return true;
            }
            catch (System.Exception er)
            {
                oCn.RollBack();
                throw er;
            }
        }
    }
}
