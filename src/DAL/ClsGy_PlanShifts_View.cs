/*
 * Looks up resource shift-plan rows in Gy_PlanShifts and the working hours of a resource.
 * GetInfoByDate and GetInfoByDate_Line query on HDate and HSourceID and pass the result to
 * GetInfo, which rebuilds omodel from the first row. GetInfoBySource reads HWorkTimes from the
 * work center joined to the resource. GetInfoBySource_Line multiplies the resource's own
 * HWorkTimes by HClassCount. Both return 0 when no row is found or any exception occurs. The class
 * has no base class and declares its own title, table-name and list-query fields.
 */
using System;
using System.Data;
using System.Data .SqlClient ;
using SQLHelper;
using Pub_Class;
using Model;
namespace DAL
{
	/// <summary>
    /// 数据层：资源计划班组视图
	/// </summary>
	public class ClsGy_PlanShifts_View
	{
		ClsCN  oCn=new ClsCN ();

		public ClsGy_PlanShifts_View()
		{
            MvarReportTitle = "资源能力设置";
			MvarItemKey ="Gy_PlanShifts";
            SQLName = "Select HItemID,HNumber 资源能力代码,HName 资源能力 " + 
            "from Gy_PlanShifts where HStopflag=0 Order by HItemID ";
		}
		//公共属性********************************************************************
		public Model.ClsGy_PlanShifts_Model omodel=new Model.ClsGy_PlanShifts_Model ();
        public string MvarReportTitle;//报表名称
        public string MvarItemKey;//视图名称
        public string SQLName;
		/// <summary>
		/// 释放资源
		/// </summary>
		public void Dispose()
		{
			GC.SuppressFinalize(this);
		}
 
		/// <summary>
        /// 根据日期获取排班
		/// </summary>
		public bool GetInfoByDate(long sSourceID,string sDate) //获取视图信息
		{
			try
			{
				DataSet DtS =new DataSet();
				// sDate goes in as a quoted string, so it must be in a form SQL Server can compare
				// with HDate; its quotes are doubled, and sSourceID is written as a bare number.
				DtS = oCn.RunProcReturn("Select * from " + MvarItemKey  + 
                    " Where HDate='" + (sDate ?? "").Replace("'", "''") + "' and HSourceID=" + sSourceID.ToString (), MvarItemKey,ref ClsPub.sExeReturnInfo );
				if(DtS.Tables [0].Rows.Count==0) return false;
				return GetInfo(DtS);
			}
			catch(Exception  ex)
			{
				throw ex;
			}
		}

        /// <summary>
        /// 根据日期获取排班
        /// </summary>
        public bool GetInfoByDate_Line(long sSourceID, string sDate) //获取视图信息
        {
            try
            {
                DataSet DtS = new DataSet();
                // Runs the same query as GetInfoByDate, so both fill omodel the same way for a
                // given resource and date.
                DtS = oCn.RunProcReturn("Select * from " + MvarItemKey +
                    " Where HDate='" + (sDate ?? "").Replace("'", "''") + "' and HSourceID=" + sSourceID.ToString(), MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (DtS.Tables[0].Rows.Count == 0) return false;
                return GetInfo(DtS);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 根据资源获取班组产能
        /// </summary>
        public float GetInfoBySource(long sSourceID) //获取视图信息
        {
            try
            {
                DataSet DtS = new DataSet();
                // Hours come from Gy_WorkCenter through the resource's HCenterID, not from the
                // resource itself; a resource with no matching work center gives no row and so 0.
                DtS = oCn.RunProcReturn(" select b.HWorkTimes from Gy_Source a inner join Gy_WorkCenter b on a.HCenterID=b.HItemID  where a.HitemID=" + sSourceID.ToString(), "Gy_Source",
                    ref ClsPub.sExeReturnInfo);
                if (DtS == null || DtS.Tables[0].Rows.Count == 0)
                {
                    return 0;
                }
                return ClsPub.isSingle (DtS.Tables[0].Rows[0]["HWorkTimes"]);
            }
            catch (Exception)
            {
                // Every exception becomes 0, so a caller cannot tell a failed query from a
                // resource whose hours are zero.
                return 0;
            }
        }

        /// <summary>
        /// 根据资源获取班组产能
        /// </summary>
        public float GetInfoBySource_Line(long sSourceID) //获取视图信息
        {
            try
            {
                DataSet DtS = new DataSet();
                // Hours here are per resource: HWorkTimes times HClassCount, e.g. 8 with 2 classes
                // gives 16. The alias keeps the column name HWorkTimes, so the read below matches
                // GetInfoBySource.
                DtS = oCn.RunProcReturn(" select HWorkTimes=a.HWorkTimes*a.HClassCount from Gy_Source a  where a.HitemID=" + sSourceID.ToString(), "Gy_Source",
                    ref ClsPub.sExeReturnInfo);
                if (DtS == null || DtS.Tables[0].Rows.Count == 0)
                {
                    return 0;
                }
                return ClsPub.isSingle(DtS.Tables[0].Rows[0]["HWorkTimes"]);
            }
            catch (Exception)
            {
                return 0;
            }
        }

        /// <summary>
        /// 获取信息
        /// </summary>
        public bool GetInfo(DataSet DS)
		{
			try
			{
                //能力
                omodel = new Model.ClsGy_PlanShifts_Model();
                // Convert.ToInt64 throws on a DBNull HItemID; that exception, like any other here,
                // is rethrown to the caller.
                omodel.HItemID = Convert.ToInt64 (DS.Tables[0].Rows[0]["HItemID"]);
                omodel.HDate = ClsPub.isDate (DS.Tables[0].Rows[0]["HDate"]);
                omodel.HOverTimes =ClsPub.isSingle (DS.Tables[0].Rows[0]["HOverTimes"]);
                // ToString turns a DBNull remark into an empty string, and Trim removes padding.
                omodel.HRemark = DS.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HShiftsID = ClsPub.isLong(DS.Tables[0].Rows[0]["HShiftsID"]);
                omodel.HSourceID = ClsPub.isLong(DS.Tables[0].Rows[0]["HSourceID"]);

				return true;
			}
			catch(Exception  ex)
			{
				throw ex;
			}
		}
	}
}
