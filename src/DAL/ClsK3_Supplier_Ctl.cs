/*
 * Saves a supplier's extension row into K3_Supplier_Extend, holding HItemID, code and HBarCode.
 * AddNew calls the base DeleteByID for oModel.HItemID and then inserts a row with the same
 * HItemID. It does this in a transaction on oCn, rolling back and rethrowing if either step fails.
 */
using System;
using SQLHelper;
using Pub_Class;
using DBUtility;
using Model;

namespace DAL
{
	//基础控制类
	public class ClsK3_Supplier_Ctl:ClsGy_Base_Ctl
	{
		//CN实例化
		private ClsCN oCn = new ClsCN();
		public Model.ClsK3_Supplier_Model oModel;

       

		public  ClsK3_Supplier_Ctl()
		{			 
			MvarItemKey="K3_Supplier_Extend";
			MvarReportTitle="供应商设置";
		 
			oModel = new Model.ClsK3_Supplier_Model();
		}

        /// <summary>
        /// Doubles single quotes so text fits a quoted SQL literal; null stays null and
        /// concatenates as empty.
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
                // Called first so that each save writes this supplier's row afresh under the same
                // ID.
                base.DeleteByID(oModel.HItemID);
                // HItemID must already be set on oModel because it is inserted explicitly, and a
                // null HBarCode is stored as an empty string.
                oCn.RunProc("Insert into " + MvarItemKey + " " +
                 "  (HItemID,HNumber,HBarCode) " +
                 "Values(" + oModel.HItemID.ToString() + ",'" + SqlText(oModel.HNumber) + "','"
                + SqlText(oModel.HBarCode) + "')",ref ClsPub.sExeReturnInfo);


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
