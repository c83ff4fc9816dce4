/*
 * Reads one product-characteristic (Gy_ProductSpec) record from the database into a model object,
 * and supplies the title, table key and list query that ClsGy_Base_View uses. GetInfoByID and
 * GetInfoByNumber each run a select on the table named by MvarItemKey, return false when nothing
 * matches, and otherwise pass the DataSet to GetInfo. GetInfo fills a fresh omodel from the first
 * row. Exceptions from any step are rethrown to the caller.
 */
using System;
using System.Data;
using DBUtility;
using SQLHelper;
using Model;
using Pub_Class;

namespace DAL
{
	/// <summary>
	/// 类名：Gy_ProductSpec基础表视图数据层处理
	/// </summary>
	public class ClsGy_ProductSpec_View :ClsGy_Base_View
	{
		
		/// <summary>
		/// Holds the last record loaded. GetInfo replaces it with a new instance on each call, so
		/// references taken earlier keep the old values.
		/// </summary>
		public Model.ClsGy_ProductSpec_Model omodel = new Model.ClsGy_ProductSpec_Model();
		
		SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();

		#region 构造函数

		public ClsGy_ProductSpec_View()
		{
			MvarReportTitle = "产品特性设置";
			MvarItemKey = "Gy_ProductSpec";
			// List query for this table: it shows only rows with HStopflag=0, ordered by HItemID,
			// with Chinese column aliases as the display headings.
			SQLName="Select HItemID,HNumber 产品特性代码,HName 产品特性 from Gy_ProductSpec where HStopflag=0 Order by HItemID ";
		}

		/// <summary>
		/// 释放内存
		/// </summary>
		public void Dispose()
		{
			// Only tells the runtime to skip finalization for this object; nothing else is
			// released here.
			System.GC.SuppressFinalize(this);
		}
		#endregion 构造函数

		/// <summary>
		/// 转义SQL字符串中的单引号
		/// </summary>
		private static string SqlStr(string sValue)
		{
			// Doubles each single quote so the value can sit inside a quoted SQL literal, for
			// example ab'c becomes ab''c; null passes through unchanged.
			return sValue == null ? sValue : sValue.Replace("'", "''");
		}

		/// <summary>
		/// 按基础资料ID获取基础资料数据实体
		/// </summary>
		/// <param name="sItemID">基础资料ID</param>
		/// <returns></returns>
		public override bool GetInfoByID(Int64 sItemID)
		{
			try
			{
				// The row count is checked first because GetInfo reads Rows[0] and would throw on
				// an empty table.
				DataSet Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID + "'",MvarItemKey,ref ClsPub.sExeReturnInfo);
				if(Ds.Tables[0].Rows.Count==0)return false;
				return this.GetInfo(Ds);
			}
			catch(Exception e)
			{
				throw e;
			}
		}
		///<summary>
		///<para>方法:按照基础资料编码获取基础资料数据实体  </para>
		///<para>功能:按照基础资料编码获取基础资料数据实体  		    </para>
		///<para>参数:string 编码</para>
		///<para>返回: bool 成功与否        </para>
		///<para>最后修改日期：2009-08-26 </para>  
		///</summary>   
		public override bool GetInfoByNumber(string sNumber)
		{
			try
			{
				DataSet Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + SqlStr(sNumber) + "'",MvarItemKey,ref ClsPub.sExeReturnInfo);
				if(Ds.Tables[0].Rows.Count==0)return false;
				return this.GetInfo(Ds);
			}
			catch(Exception e)
			{
				throw e;
			}
		}
			
		///<summary>
		///<para>方法:根据DataSet返回的数据集中获取数据实体类        </para>
		///<para>功能:根据DataSet返回的数据集中获取数据实体类        </para>
		///<para>参数:hdataset数据集</para>
		///<para>返回: bool 成功与否        </para>
		///<para>最后修改日期：2009-08-26 </para>  
		///</summary>
		public override bool GetInfo(DataSet Ds)
		{
			try
			{
				// Only the first row is read, so if several rows match a code, only one of them is
				// loaded. The DataSet must have at least one row.
				omodel = new Model.ClsGy_ProductSpec_Model();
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
			catch(Exception e)
			{
				throw e;
			}
		}

	}//end class 
}//end namespace
