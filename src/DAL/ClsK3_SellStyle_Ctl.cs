/*
 * Saves a row of K3_SellStyle_Extend keyed by the caller-supplied oModel.HItemID, which is written
 * explicitly rather than generated. Inside a transaction, AddNew calls DeleteByID with that ID and
 * then inserts HItemID, HNumber and HRemark, rolling back and rethrowing on failure.
 */
using System;

namespace DAL
{
	public class ClsK3_SellStyle_Ctl : DBUtility.ClsGy_Base_Ctl
	{
		public ClsK3_SellStyle_Ctl()
		{
			MvarItemKey = "K3_SellStyle_Extend";
			MvarReportTitle = "K3销售方式";
            oModel = new Model.ClsK3_SellStyle_Model();
		}

        public Model.ClsK3_SellStyle_Model oModel;

        SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();

        private static string SqlText(string s)
        {
            return s == null ? null : s.Replace("'", "''");
        }

        public override bool AddNew()
        {
            try
            {
                oCn.BeginTran();

                this.DeleteByID(oModel.HItemID);

                oCn.RunProc("Insert into " + MvarItemKey + "  (HItemID,HNumber,HRemark)  Values(" + oModel.HItemID.ToString() + ",'" + SqlText(oModel.HNumber) + "','" + SqlText(oModel.HRemark.ToString()) + "')", ref Pub_Class.ClsPub.sExeReturnInfo);

                oCn.Commit();
                return true;
            }
            catch (System.Exception ex)
            {
                oCn.RollBack();
                throw (ex);
            }
        }
	}
}
