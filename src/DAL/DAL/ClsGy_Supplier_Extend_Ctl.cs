/*
 * Stores login data (HUserID, HPassWord) per item in h_b_Gy_Supplier_Extend through oCnK3. Saving
 * replaces any existing row for the same HItemID by deleting it first and then inserting the row
 * held in oModel.
 */
using DBUtility;
using Model;
using Pub_Class;
using System;

namespace DAL
{
    public class ClsGy_Supplier_Extend_Ctl : ClsGy_Base_Ctl
    {
        private SQLHelper.ClsCNK3 oCnK3 = new SQLHelper.ClsCNK3();
        public ClsGy_Supplier_Extend_Model oModel;

        public ClsGy_Supplier_Extend_Ctl()
        {
            this.MvarItemKey = "h_b_Gy_Supplier_Extend";
            this.MvarReportTitle = "供应商扩展设置";
            this.oModel = new ClsGy_Supplier_Extend_Model();
        }

        public override bool AddNew()
        {
            try
            {
                this.oCnK3.BeginTran();
                // The delete runs after BeginTran on the same oCnK3 object, so an exception from
                // the insert leads to RollBack after the delete was issued.
                this.DeleteByID(this.oModel.HItemID);
                this.oCnK3.RunProc(string.Concat(new object[] { "Insert into ", base.MvarItemKey, "  (HItemID,HUserID,HPassWord) Values(", this.oModel.HItemID.ToString(), ",'", (this.oModel.HUserID ?? "").Replace("'", "''"), "','", (this.oModel.HPassWord ?? "").Replace("'", "''"), "')" }), ref ClsPub.sExeReturnInfo);
                this.oCnK3.Commit();
                return true;
            }
            catch (Exception exception)
            {
                this.oCnK3.RollBack();
                throw exception;
            }
        }

        public bool DeleteByID(long sItemID)
        {
            try
            {
                // Every row with that HItemID is removed. When nothing matches, the method still
                // returns true.
                this.oCnK3.RunProc("Delete from " + base.MvarItemKey + " where HItemID='" + sItemID + "'", ref ClsPub.sExeReturnInfo);
                return true;
            }
            catch (Exception exception)
            {
                throw exception;
            }
        }
    }
}
