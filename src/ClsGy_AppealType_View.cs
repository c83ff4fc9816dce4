/*
 * Reads appeal-category rows from Gy_AppealType. GetInfoByID and GetInfoByNumber each run one
 * query, return false when nothing matches, and otherwise hand the DataSet to GetInfo. GetInfo
 * fills a fresh omodel from the first row. SQLName gives the list of active rows that the base
 * view uses.
 */
using System;
using System.Data;

using Pub_Control;
using Pub_Class;
using Model;
using DBUtility;
using SQLHelper;

namespace DAL
{

	/// <summary>
	/// 投诉分类 
	/// </summary>
	public class ClsGy_AppealType_View :ClsGy_Base_View
	{
		public ClsGy_AppealType_Model omodel =new ClsGy_AppealType_Model();
		ClsCN oCn=new ClsCN();
        public ClsGy_AppealType_View()
		{
			MvarReportTitle="投诉分类设置";
            MvarItemKey = "Gy_AppealType";
            // Lists only rows with HStopflag=0, ordered by HItemID, with display captions on the
            // code and name columns.
            SQLName = "Select HItemID,HNumber 投诉分类代码,HName 投诉分类 from Gy_AppealType where HStopflag=0 Order by HItemID ";
	    }
		//销毁类
		public void Dispose()
		{
			// Only suppresses finalization; no connection or other resource is released here.
			System.GC.SuppressFinalize(this);
		}

		private static string SqlStr(string sValue)
		{
			return sValue == null ? "" : sValue.Replace("'", "''");
		}

        public override bool GetInfoByID(Int64 sItemID)
		{
			 try
			 {
			    DataSet Ds=oCn.RunProcReturn("Select * from "+MvarItemKey+" Where HItemID='"+sItemID+"'",MvarItemKey,ref ClsPub.sExeReturnInfo);
                if (Ds.Tables[0].Rows.Count==0) return false;
			    return GetInfo(Ds); 
			 }
			 catch( Exception  error)
			 {
			     throw(error);
			 }
		}

		public override bool GetInfoByNumber(string sNumber)
		{
			 try
			 {
			    DataSet Ds=oCn.RunProcReturn("Select * from "+MvarItemKey+" Where HNumber='"+SqlStr(sNumber)+"'",MvarItemKey,ref ClsPub.sExeReturnInfo);
                if (Ds.Tables[0].Rows.Count==0) return false;
			    return GetInfo(Ds);
			 }
			 catch( Exception  error)
			 {
			     throw(error);
			 }
		}
		
		/// <summary>
		/// Reads only row 0, so when several rows match, the rest are ignored.
		/// </summary>
		public override bool GetInfo(DataSet Ds)
		{
		     try
			 {
		        // A new model replaces the old one, so fields from an earlier lookup never carry
		        // over.
		        omodel = new ClsGy_AppealType_Model();
				omodel.HItemID=ClsPub.isLong(Ds.Tables[0].Rows[0]["HItemID"]);
				omodel.HNumber=ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HNumber"]);
				omodel.HName=ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HName"]);
				omodel.HShortNumber=ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HShortNumber"]);
				omodel.HParentID=ClsPub.isLong(Ds.Tables[0].Rows[0]["HParentID"]);
				omodel.HLevel=ClsPub.isLong(Ds.Tables[0].Rows[0]["HLevel"]);
				omodel.HEndFlag=ClsPub.isBool(Ds.Tables[0].Rows[0]["HEndFlag"]);
				omodel.HStopflag=ClsPub.isBool(Ds.Tables[0].Rows[0]["HStopflag"]);
				omodel.HRemark=ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HRemark"]);
				omodel.HHelpCode=ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HHelpCode"]);
			    return true;
			 }
			 catch( Exception  error)
			 {
			     throw(error);
			 }
		}
	}
}
