/*
 * Loads one row of the Gy_SellTool table into omodel, found by HItemID or by HNumber. Each lookup
 * selects the row through oCn, returns false when nothing matches, and otherwise lets GetInfo copy
 * the first row's columns into a new model. The constructor sets the table key that every query is
 * built from and SQLName, which lists non-stopped rows in HItemID order.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using Pub_Class;
using Model;
using DBUtility;

namespace DAL
{
	public  class ClsGy_SellTool_View
		: ClsGy_Base_View
	{
		public ClsGy_SellTool_Model omodel= new ClsGy_SellTool_Model();
		private SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
		public ClsGy_SellTool_View()
		{
			MvarReportTitle="营销工具设置";

			MvarItemKey="Gy_SellTool";

			// The list hides stopped rows and shows HNumber and HName under display aliases,
			// keeping HItemID for selection.
			SQLName="Select HItemID,HNumber 营销工具代码,HName 营销工具 from Gy_SellTool where HStopflag=0 Order by HItemID ";
		}
		public void Dispose()
		{
			GC.SuppressFinalize(this);
		}
		public override bool GetInfoByID(long sItemID)
		{
			try
			{
				DataSet DsInfo ;
				DsInfo=oCn.RunProcReturn("Select * from "+MvarItemKey+" Where HItemID='"+sItemID+"'",MvarItemKey ,ref ClsPub.sExeReturnInfo);
				// An empty result returns false and leaves omodel unchanged from any earlier
				// successful lookup.
				if (DsInfo.Tables[0].Rows.Count==0) return false;
				return GetInfo( DsInfo);
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}
		public override bool GetInfoByNumber(string sNumber)
		{
			try
			{
				DataSet DsInfo ;
				// Quotes in the code are doubled so the value stays one SQL literal, e.g. X'Y
				// becomes X''Y; null becomes an empty string in the text.
				DsInfo=oCn.RunProcReturn("Select * from "+MvarItemKey+" Where HNumber='"+(sNumber==null?null:sNumber.Replace("'","''"))+"'",MvarItemKey ,ref ClsPub.sExeReturnInfo);
				if (DsInfo.Tables[0].Rows.Count==0) return false;
				return GetInfo( DsInfo);
			}
			catch (Exception ex)
			{
				throw ex;
			}
		}
		public override bool GetInfo(DataSet Ds)
		{
			try
			{

				// A new model instance is built before copying, so the columns of a previous
				// record cannot leak in; GetInfo reads only row 0 of table 0.
				omodel= new ClsGy_SellTool_Model();
				
				omodel.HItemID=ClsPub.isLong(Ds.Tables[0].Rows[0]["HItemID"]);
				omodel.HNumber=ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HNumber"]);
				omodel.HName=ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HName"]);
				omodel.HShortNumber=ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HShortNumber"]);
				omodel.HParentID=ClsPub.isLong(Ds.Tables[0].Rows[0]["HParentID"]);
				omodel.HLevel=ClsPub.isLong(Ds.Tables[0].Rows[0]["HLevel"]);
				omodel.HEndFlag=ClsPub.isBool(Ds.Tables[0].Rows[0]["HEndFlag"]);
				omodel.HStopflag=ClsPub.isBool(Ds.Tables[0].Rows[0]["HStopflag"]);
				omodel.HRemark=ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HRemark"]);
				omodel.HHelpCode =ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HHelpCode"]);
				return true;
			}
			catch (Exception ex)
			{
				throw ex;
			}

		}

	}
}
