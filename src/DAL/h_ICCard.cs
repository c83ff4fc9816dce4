/*
 * Reads single IC card records from Gy_ICCard into the public omodel. GetInfoByID and
 * GetInfoByNumber each run a query, return false when it finds no rows, and otherwise pass the
 * DataSet to GetInfo, which reads only the first row. SQLName holds the list query for active
 * cards, with column aliases used as display headings.
 */
using System;
using System.Data;
using System.Data.SqlClient; 
using Pub_Class;
using Model ;
using DBUtility;
namespace DAL
{	    
	public class ClsGy_ICCard_View:ClsGy_Base_View
    {
        public Model.ClsGy_ICCard_Model omodel = new ClsGy_ICCard_Model();
        SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
        #region	构造函数
        public ClsGy_ICCard_View()
        {
            this.MvarReportTitle = "IC卡管理设置";
            this.MvarItemKey = "Gy_ICCard";
            // Only this list filters on HStopflag=0; lookups by id or card number also find
            // stopped cards.
            this.SQLName = "Select HItemID,HCardNo IC卡号,HCardID IC卡内码 from Gy_ICCard where HStopflag=0 Order by HItemID ";
        }
        #endregion
        #region	 Dispose 方法
        public void Dispose()
        {
            // Releases nothing; it only suppresses finalization.
            System.GC.SuppressFinalize(this);
        }
        #endregion
        #region	 GetInfoByID 方法  通过ID获取此项目的资料
        public override bool GetInfoByID(long sItemID)
        {
            System.Data.DataSet ds;
            try
            {
                // The numeric id is sent as a quoted literal, so SQL Server converts it back when
                // it compares the value with HItemID.
                ds = oCn.RunProcReturn("Select * from " + this.MvarItemKey + " Where HItemID='" + sItemID + "'", (this.MvarItemKey), ref ClsPub.sExeReturnInfo);
                if (ds.Tables[0].Rows.Count == 0)
                {
                    return false;
                }
                else
                {
                    return this.GetInfo(ds);
                }
            }
            catch (System.Exception errZ)
            { throw (errZ); }
            finally
            {       //关闭对象释放内存
                // Setting the local to null does not dispose the DataSet.
                ds = null;
            }
        }
        #endregion

        /// <summary>
        /// 通过HCardNo获取对象信息
        /// </summary>
        public override bool GetInfoByNumber(string sNumber)
        {
            System.Data.DataSet ds;
            try
            {
                // Matches on HCardNo. When several cards share a number, GetInfo uses only the
                // first row returned.
                ds = oCn.RunProcReturn("Select * from " + this.MvarItemKey + " Where HCardNo='" + (sNumber ?? "").Replace("'", "''") + "'", (this.MvarItemKey), ref ClsPub.sExeReturnInfo);
                if (ds.Tables[0].Rows.Count == 0)
                {
                    return false;
                }
                else
                {
                    return this.GetInfo(ds);
                }
            }
            catch (System.Exception errZ)
            { throw (errZ); }
            finally
            {       //关闭对象释放内存
                ds = null;
            }
        }

        #region	 GetInfo 方法- 返回数据集获取对象信息
        public override bool GetInfo(System.Data.DataSet DS)
        {
            //给Model对象赋值
			try
			{
            // A fresh model means no field from an earlier lookup remains. A null in any numeric,
            // date or flag column makes its conversion throw, and the exception is rethrown.
            omodel = new ClsGy_ICCard_Model();   
			omodel.HItemID=System.Convert.ToInt64(DS.Tables[0].Rows[0]["HItemID"]);
			omodel.HCardNo=DS.Tables[0].Rows[0]["HCardNo"].ToString().Trim();  
			omodel.HCardID=System.Convert.ToInt64(DS.Tables[0].Rows[0]["HCardID"]);  
			omodel.HEmpID=System.Convert.ToInt64(DS.Tables[0].Rows[0]["HEmpID"]);  
			omodel.HRemark=DS.Tables[0].Rows[0]["HRemark"].ToString().Trim();  
			omodel.HMaker=DS.Tables[0].Rows[0]["HMaker"].ToString().Trim();  
			omodel.HCardType=DS.Tables[0].Rows[0]["HCardType"].ToString().Trim();  
			omodel.HMakeDate=System.Convert.ToDateTime(DS.Tables[0].Rows[0]["HMakeDate"]);  
			omodel.HStopflag=(bool)DS.Tables[0].Rows[0]["HStopflag"];  
			omodel.HK3UserID=System.Convert.ToInt64(DS.Tables[0].Rows[0]["HK3UserID"]);
			return true;
			}
			catch (System.Exception errZ)
			{throw(errZ);}
			finally
			{DS=null;}
        }
        #endregion
	}
}
