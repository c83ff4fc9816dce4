/*
 * Reads region rows from the h_v_K3_Region source by ID or by number. Each lookup returns false
 * when no row matches. Otherwise GetInfo copies the ID, number and name of the first row into a
 * new omodel.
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
	/// 区域设置 
	/// </summary>
	public class ClsK3_Region_View :ClsGy_Base_View
	{
		public ClsK3_Region_Model omodel =new ClsK3_Region_Model();
		ClsCN oCn=new ClsCN();
        public ClsK3_Region_View()
		{
			MvarReportTitle="区域设置";
            MvarItemKey = "h_v_K3_Region";
            // Region list for the base view, ordered by HNumber with no stop-flag filter.
            SQLName = "Select HItemID,HNumber 区域代码,HName 区域名称 from h_v_K3_Region  Order by HNumber ";
	    }
		//销毁类
		public void Dispose()
		{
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
		
		public override bool GetInfo(DataSet DS)
		{
		     try
			 {
		        omodel = new ClsK3_Region_Model();
				// Convert.ToInt64 throws when the column holds DBNull, and the catch rethrows it.
				omodel.HItemID=Convert.ToInt64(DS.Tables[0].Rows[0]["HItemID"]);
				// ToString on DBNull yields an empty string, so a null number or name becomes "".
				omodel.HNumber=DS.Tables[0].Rows[0]["HNumber"].ToString().Trim();
				omodel.HName=DS.Tables[0].Rows[0]["HName"].ToString().Trim();
			    return true;
			 }
			 catch( Exception  error)
			 {
			     throw(error);
			 }
		}
	}
}
