/*
 * Reads Gy_ArchivesFloor rows into the public omodel for display and editing. The constructor sets
 * the table name and the list query in SQLName, which shows only active rows, ordered by HItemID,
 * under Chinese column captions. GetInfoByID and GetInfoByNumber each query the table and return
 * false when nothing matches. Otherwise they hand the DataSet to GetInfo, which fills omodel from
 * its first row. Unlike the list query, these lookups do not filter on HStopflag.
 */
using System;
using System.Data;
using SQLHelper;
using Pub_Class;
using DBUtility;
using Model;
namespace DAL
{
	//基础视图类定义的名字
	public class ClsGy_ArchivesFloor_View:ClsGy_Base_View
	{
		//模型实例化
		public Model.ClsGy_ArchivesFloor_Model omodel = new Model.ClsGy_ArchivesFloor_Model();
		//CN实例化
		private ClsCN oCn = new ClsCN();
		public  ClsGy_ArchivesFloor_View()
		{
			//报表标题
			MvarReportTitle="档案层设置";
			//表名
			MvarItemKey="Gy_ArchivesFloor";
            
            #region 定义列表数据
            //定义基本表查询语句,可以是视图
            SQLName = "Select HItemID,HNumber 档案层代码,HName 档案层 from Gy_ArchivesFloor where HStopflag=0 Order by HItemID ";
            #endregion
        }
		
		/// <summary>
		/// Doubles single quotes so the value can sit in a quoted SQL literal; null stays null.
		/// </summary>
		private static string SqlText(string sValue)
		{
			return sValue == null ? null : sValue.Replace("'", "''");
		}
		 
		#region 释放资源
		/// <summary>
		/// Only suppresses finalization; nothing is released here.
		/// </summary>
		public void Dispose()
		{
			GC.SuppressFinalize(this);
		}
		#endregion

		#region 以ID值获取信息

		public override bool GetInfoByID(long sItemID)
		{
			try
			{
				// The numeric ID is compared as a quoted literal, e.g. HItemID='42'.
				DataSet Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID + "'",MvarItemKey,ref ClsPub.sExeReturnInfo);
				if(Ds.Tables[0].Rows.Count == 0) return false;
				return GetInfo(Ds);
			}
			catch(Exception err)
			{
				throw err; 
			}
		}

		#endregion
		
		
		#region 以代码值获取信息
		override public bool GetInfoByNumber(string sNumber)
		{
			try
			{
				// Stopped rows are found too, and if several rows share the code the first one
				// returned is used.
				DataSet Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + SqlText(sNumber) + "'",MvarItemKey,ref ClsPub.sExeReturnInfo);
				if(Ds.Tables[0].Rows.Count == 0) return false;
				return GetInfo(Ds);
			}
			catch(Exception err)
			{
				throw err; 
			}
		}
		#endregion

		#region 以DataSet信息赋值
		
		public override bool GetInfo(DataSet Ds)
		{
			try
			{                
				// A fresh model is built on each call so no field from an earlier lookup survives;
				// reading a column the table lacks throws.
				omodel = new Model.ClsGy_ArchivesFloor_Model();
				omodel.HItemID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HItemID"]);
				omodel.HNumber = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HNumber"]);
				omodel.HName = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HName"]);
				omodel.HShortNumber = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HShortNumber"]);
				omodel.HParentID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HParentID"]);
				omodel.HLevel = ClsPub.isLong(Ds.Tables[0].Rows[0]["HLevel"]);
				omodel.HEndFlag = ClsPub.isBool(Ds.Tables[0].Rows[0]["HEndFlag"]);
				omodel.HStopflag = ClsPub.isBool(Ds.Tables[0].Rows[0]["HStopflag"]);
				omodel.HRemark = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HRemark"]);
				omodel.HHelpCode = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HHelpCode"]);
				return true;
			}
			catch(Exception err)
			{
				throw err;
			}
		}
		#endregion
		
		
	}
}
