/*
 * Reads area records from Gy_AreaSet into a ClsGy_AreaSet_Model. The constructor sets the table
 * name, the title, a web view name and a list query of areas that are not stopped. GetInfoByID and
 * GetInfoByNumber each select all columns for one key and pass the DataSet to GetInfo, which
 * replaces omodel with a new model filled from the first row. After a true return, callers read
 * the record from omodel; false means no row matched.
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
	/// 数据层：基础资料视图
	/// </summary>
	public class ClsGy_AreaSet_View:ClsGy_Base_View
	{
		ClsCN  oCn=new ClsCN ();

		public ClsGy_AreaSet_View()
		{
			ViewNameForWeb="h_v_Gy_AreaSet_ForWeb";
            MvarReportTitle = "地区设置";
			MvarItemKey ="Gy_AreaSet";
            // The list shows only rows with HStopflag=0, under Chinese display aliases; the two
            // lookups have no HStopflag filter, so stopped areas can still be loaded by ID or
            // number.
            SQLName = "Select HItemID,HNumber 地区代码,HName 地区 " + 
            "from Gy_AreaSet where HStopflag=0 Order by HItemID ";
		}
		//公共属性********************************************************************
		public Model.ClsGy_AreaSet_Model omodel=new Model.ClsGy_AreaSet_Model ();

		/// <summary>
		/// 释放资源
		/// </summary>
		public void Dispose()
		{
			// Only suppresses finalization; oCn is not released here.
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
				// The long ID is written as a quoted literal, e.g. 42 gives HItemID='42'.
				DtS = oCn.RunProcReturn("Select * from " + MvarItemKey  + 
					" Where HItemID='" + sItemID +"'" , MvarItemKey,ref ClsPub.sExeReturnInfo );
				// An empty result returns false before GetInfo runs, so omodel still holds
				// whatever it held before.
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
                // A new model is built on each call so values from an earlier lookup never carry
                // over; only row 0 is read, and any further matching rows are ignored.
                omodel = new Model.ClsGy_AreaSet_Model();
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
                omodel.HEnglishName = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HEnglishName"]);
                
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
	}
}
