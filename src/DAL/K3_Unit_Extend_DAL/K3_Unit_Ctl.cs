/*
 * Adds K3_Unit_Extend records through the base control class. The caller fills oModel, including
 * HItemID, before calling AddNew.
 */
using System;
using Pub_Class;
using Model;
using SQLHelper;
using DBUtility;
namespace DAL
{
    public class ClsK3_Unit_Ctl : ClsGy_Base_Ctl
    {
        private ClsCN oCn = new ClsCN();
        public ClsK3_Unit_Model oModel;

        public ClsK3_Unit_Ctl()
            : base()
        {
            MvarItemKey = "K3_Unit_Extend";
            MvarReportTitle = "计量单位设置";
            // oModel has no field initializer, so this assignment is what keeps it from being
            // null.
            oModel = new ClsK3_Unit_Model();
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
                // Calls the base class DeleteByID with the same HItemID before the insert.
                base.DeleteByID(oModel.HItemID);
                // The insert supplies HItemID itself, so the row is stored under the caller's id.
                // Only four columns are written.
                oCn.RunProc("Insert into " + MvarItemKey + "  (HItemID,HNumber,HhgNumber,HBarCode)  Values("
                           + oModel.HItemID.ToString() + ",'" + SqlText(oModel.HNumber) + "','" + SqlText(oModel.HhgNumber) + "','" + SqlText(oModel.HBarCode) + "')"
                           , ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (Exception e)
            {
                // Rolls back the insert if it throws, then rethrows.
                oCn.RollBack();
                throw e;
            }
        }
    }
}
