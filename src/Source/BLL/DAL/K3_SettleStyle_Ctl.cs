/*
 * Stores the extra fields of a K3 settlement style in K3_SettleStyle_Extend by replacing any row
 * with the same HItemID. AddNew deletes that row through the base class, then inserts HItemID,
 * HNumber and HRemark, committing or rolling back.
 */
using System;
using Model;
using DBUtility;//Please add references
namespace DAL
{
	/// <summary>
	/// K3结算方式
	/// </summary>
	public class ClsK3_SettleStyle_Ctl:ClsGy_Base_Ctl
	{
        private SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
        public ClsK3_SettleStyle_Model oModel;

        public ClsK3_SettleStyle_Ctl()
        {
            MvarItemKey = "K3_SettleStyle_Extend";
            MvarReportTitle = "K3结算方式";
            oModel = new ClsK3_SettleStyle_Model();
        }
// <summary> 
// 新 增

		/// </summary>
		public override bool AddNew()
		{
            try
            {
                oCn.BeginTran();
                base.DeleteByID(oModel.HItemID);
                // HRemark must not be null, since ToString is called on it before quotes are
                // doubled.
                oCn.RunProc("Insert into " + MvarItemKey + "  (HItemID,HNumber,HRemark)  Values(" + oModel.HItemID.ToString() + ",'" + (oModel.HNumber == null ? null : oModel.HNumber.Replace("'", "''")) + "','" + oModel.HRemark.ToString().Replace("'", "''") + "')", ref Pub_Class.ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (Exception ex)
            {
                oCn.RollBack();
                throw ex;
            }
			
		}
	}
}
