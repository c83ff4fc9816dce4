/*
 * Saves the extension record of a process, its number and bar code, into K3_Process_Extend under
 * an HItemID the caller sets in oModel. AddNew opens an oCn transaction, calls the base class's
 * DeleteByID for that ID, then inserts the row and commits, rolling back and rethrowing on
 * failure.
 */
using System;

using Model;
using DBUtility;
using Pub_Class;
namespace DAL
{
    public class ClsK3_Process_Ctl : DBUtility.ClsGy_Base_Ctl
    {
        public Model.ClsK3_Process_Model oModel;
        private SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
        public ClsK3_Process_Ctl()
        {
            this.MvarItemKey = "K3_Process_Extend";
            this.MvarReportTitle = "工序设置";
            this.oModel = new Model.ClsK3_Process_Model();
        }

        private static string SqlStr(string s)
        {
            return s == null ? "" : s.Replace("'", "''");
        }

        public override bool AddNew()
        {
            try
            {
                oCn.BeginTran();
                // The base class's DeleteByID gets the same HItemID as the insert below; it goes
                // through the base class, not through oCn.
                base.DeleteByID(oModel.HItemID);
                oCn.RunProc("Insert into " + this.MvarItemKey + "  " +
                                    "(HItemID,HNumber,HBarCode)  " +
                                    "Values(" + this.oModel.HItemID.ToString() + ",'" + SqlStr(oModel.HNumber) + "','" + SqlStr(oModel.HBarCode) + "')", ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (Exception error)
            {
                oCn.RollBack();
                throw error;//系统出错
            }
        }
    }
}
