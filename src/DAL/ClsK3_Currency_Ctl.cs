/*
 * Saves the extension row for a currency into K3_Currency_Extend, holding its HItemID, code and
 * HhgNumber. AddNew calls the base DeleteByID for oModel.HItemID and then inserts a row with that
 * same HItemID. It does this inside a transaction on oCn, rolling back and rethrowing on failure.
 */
using System;
using SQLHelper;
using Pub_Class;
using DBUtility;
using Model;

namespace DAL
{
	//基础控制类
	public class ClsK3_Currency_Ctl:ClsGy_Base_Ctl
	{
		//CN实例化
		private ClsCN oCn = new ClsCN();
		public Model.ClsK3_Currency_Model oModel;

       

		public  ClsK3_Currency_Ctl()
		{			 
			MvarItemKey="K3_Currency_Extend";
			MvarReportTitle="币别设置";
		 
			oModel = new Model.ClsK3_Currency_Model();
		}

        /// <summary>
        /// Doubles single quotes for SQL literals, e.g. a'b becomes a''b; null stays null.
        /// </summary>
        private static string SqlText(string sValue)
        {
            return sValue == null ? null : sValue.Replace("'", "''");
        }

        #region 重写添加
        public override bool AddNew()
        {
            try
            {
                oCn.BeginTran();
                // Run before the insert so that each save writes the row for this HItemID afresh.
                base.DeleteByID(oModel.HItemID);
                // HItemID is written explicitly, so it must already be set, and HhgNumber is
                // converted with ToString and stored as quoted text.
                oCn.RunProc("Insert into " + MvarItemKey + " " +
                 "  (HItemID,HNumber,HhgNumber) " +
                 " Values(" + oModel.HItemID.ToString() + ",'" + SqlText(oModel.HNumber) + "','"
                + SqlText(oModel.HhgNumber.ToString()) + "')", ref ClsPub.sExeReturnInfo);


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

	}

}
