/*
 * Reads equal-quantity classification records from the view h_v_K3_StockPlaceWeight into omodel.
 * GetInfoByID and GetInfoByNumber query the view by one key and, when a row exists, pass the
 * DataSet to GetInfo. GetInfo rebuilds omodel from the first row's HItemID, HNumber, HName and
 * HStopflag. A false result means no match and leaves omodel unchanged.
 */
using System;
using System.Data;
using System.Data .SqlClient ;
using SQLHelper;
using Pub_Class;
using Model;
using DBUtility;
namespace DAL
{
	/// <summary>
    /// 数据层：等量分类视图
	/// </summary>
	public class ClsK3_StockPlaceWeight_View:ClsGy_Base_View
	{
		ClsCN  oCn=new ClsCN ();

		public ClsK3_StockPlaceWeight_View()
		{
            MvarReportTitle = "等量分类设置";
			// MvarItemKey names a view here, not a table, and is the FROM target of both lookups.
			MvarItemKey ="h_v_K3_StockPlaceWeight";
            SQLName = "Select HItemID,HNumber 等量分类代码,HName 等量分类 " + 
            "from h_v_K3_StockPlaceWeight where HStopflag=0 Order by HItemID ";
		}
		//公共属性********************************************************************
		public Model.ClsK3_StockPlaceWeight_Model omodel=new Model.ClsK3_StockPlaceWeight_Model ();

		/// <summary>
		/// 释放资源
		/// </summary>
		public void Dispose()
		{
			GC.SuppressFinalize(this);
		}
 
		/// <summary>
		/// 根据ID获取信息
		/// </summary>
		public override bool GetInfoByID(long sItemID)
		{
			try
			{
				DataSet DtS =new DataSet();
				// The long ID is written as a quoted literal, e.g. 7 gives HItemID='7'.
				DtS = oCn.RunProcReturn("Select * from " + MvarItemKey  + 
					" Where HItemID='" + sItemID +"'" , MvarItemKey,ref ClsPub.sExeReturnInfo );
				if(DtS.Tables [0].Rows.Count==0) return false;
				return GetInfo(DtS);
			}
			catch(Exception  ex)
			{
				throw ex;
			}
		}
 
		/// <summary>
		/// 根据编号获取信息
		/// </summary>
		public override bool GetInfoByNumber(string sNumber)
		{
			try
			{
				DataSet DtS =new DataSet();
				// A null number becomes an empty string, so it matches only rows whose HNumber is
				// empty; single quotes are doubled.
				DtS = oCn.RunProcReturn("Select * from " + MvarItemKey  + 
					" Where HNumber='" + (sNumber ?? "").Replace("'", "''") +"'" , MvarItemKey,ref ClsPub.sExeReturnInfo );
				if(DtS.Tables [0].Rows.Count==0) return false;
				return GetInfo(DtS);
			}
			catch(Exception  ex)
			{
				throw ex;
			}
		}
         
        /// <summary>
        /// 获取信息
        /// </summary>
        public override bool GetInfo(DataSet Ds)
        {
            try
            {
                // Only four columns are mapped; any other columns returned by Select * are
                // ignored.
                omodel = new Model.ClsK3_StockPlaceWeight_Model();
                omodel.HItemID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HItemID"]);
                omodel.HNumber = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HNumber"]);
                omodel.HName = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HName"]);
                omodel.HStopflag = ClsPub.isBool(Ds.Tables[0].Rows[0]["HStopflag"]);
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
	}
}
