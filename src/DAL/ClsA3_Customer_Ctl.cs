/*
 * Keeps customer barcode records keyed by number. AddNew first calls the base class's
 * DeleteByNumber with oModel.HNumber. It then inserts the item ID, number and barcode inside a
 * transaction on oCn, and rolls back and rethrows on failure.
 */
using System;

namespace DAL
{
	public class ClsA3_Customer_Ctl:DBUtility.ClsGy_Base_Ctl
	{
		public Model.ClsA3_Customer_Model oModel;
		SQLHelper.ClsCN oCn=new SQLHelper.ClsCN();
		public ClsA3_Customer_Ctl()
		{
			MvarItemKey="A3_Customer_Extend";
			MvarReportTitle="客户设置";
			oModel=new Model.ClsA3_Customer_Model();
		}
		private static string SqlText(string sValue)
		{
			return sValue==null?sValue:sValue.Replace("'","''");
		}

		/// <summary>
		/// 新增
		/// </summary>
		public override bool AddNew()
		{
			try
			{
				oCn.BeginTran();
				//删除已有的流水号
				base.DeleteByNumber(oModel.HNumber);
				// HItemID goes in unquoted as a number, while the text fields pass through
				// SqlText.
				oCn.RunProc("Insert into "+MvarItemKey+"  (HItemID,HNumber,HBarCode)  Values("+oModel.HItemID+",'"+SqlText(oModel.HNumber)+"','"+SqlText(oModel.HBarCode)+"')",ref Pub_Class.ClsPub.sExeReturnInfo);
				oCn.Commit();
				return true;
			}
			catch(Exception e)
			{
				oCn.RollBack();
				throw(e);
			}
		}

	}
}
