/*
 * Saves one stock place extension record from oModel into K3_StockPlace_Extend. AddNew opens a
 * transaction on oCn, calls DeleteByID with oModel.HItemID, then inserts a row with that same id,
 * so HItemID must be set before the call.
 */
using System;
using Pub_Class;
using Model;


namespace DAL
{
	/// <summary>
	/// ClsK3_StockPlace_Ctl 针对表[K3_StockPlace_Extend] 的维护处理
	/// </summary>
	public class ClsK3_StockPlace_Ctl:DBUtility.ClsGy_Base_Ctl
	{
        
		private SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
		public ClsK3_StockPlace_Model oModel;
		
		///构造函数
		public ClsK3_StockPlace_Ctl()
		{
			MvarItemKey="K3_StockPlace_Extend";
			MvarReportTitle="K3仓位";
			oModel=new ClsK3_StockPlace_Model();
		}

		/// <summary>
		/// Doubles single quotes, e.g. A'B becomes A''B, and passes null through.
		/// </summary>
		private static string SqlStr(string sValue)
		{
			return sValue==null?null:sValue.Replace("'","''");
		}

		/// <summary>
		/// 增加一条记录
		/// </summary>
		/// <returns></returns>
		public override bool AddNew()
		{			
			try
			{
				oCn.BeginTran();

				// The delete runs before the insert so the row written next carries the id already
				// held in oModel.
				this.DeleteByID(oModel.HItemID);

				// HItemID and HSPGroupID are numbers and go in unquoted; the text fields pass
				// through SqlStr.
				oCn.RunProc("Insert into "+MvarItemKey+"  (HItemID,HNumber,HBarCode,HSPGroupID,HRemark)"+
				"  Values("+oModel.HItemID+",'"+SqlStr(oModel.HNumber)+"',"+
				"'"+SqlStr(oModel.HBarCode)+"'," +oModel.HSPGroupID+",'"+SqlStr(oModel.HRemark)+"')",ref ClsPub.sExeReturnInfo);

				oCn.Commit();
				return true;
			}
			catch (Exception ErrorExpr)
			{
				// Rollback undoes the delete and the insert together, then the exception goes on
				// to the caller.
				oCn.RollBack();
				throw ErrorExpr;
			}

		}

	}
}
