/*
 * Reads single user records from the h_v_K3_User view into the public omodel, filling only
 * HItemID, HNumber and HName. It uses the same pattern as the other views: look up by id or
 * number, return false on no rows, otherwise copy the first row in GetInfo. SQLName is the list
 * query ordered by HNumber, and SQLList selects every row of the view.
 */
using System;
using System.Data;
using System.Data.SqlClient; 
using Pub_Class;
using Model ;
using DBUtility;
namespace DAL
{	    
	public class ClsK3_User_View:ClsGy_Base_View
    {
        public Model.ClsK3_User_Model omodel = new ClsK3_User_Model();
        SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
        #region	构造函数
        public ClsK3_User_View()
        {
            this.MvarReportTitle = "K3用户设置";
            this.MvarItemKey = "h_v_K3_User";
            // The aliases become the column headings of the list; HItemID keeps its own name.
            this.SQLName = "Select HItemID,HNumber 职位,HName K3用户 from h_v_K3_User  Order by HNumber ";
            this.SQLList = "Select * from " + this.MvarItemKey + " ";
        }
        #endregion
        #region	 Dispose 方法
        public void Dispose()
        {
            System.GC.SuppressFinalize(this);
        }
        #endregion
        #region	 GetInfoByID 方法  通过ID获取此项目的资料
        public override bool GetInfoByID(long sItemID)
        {
            System.Data.DataSet ds;
            try
            {
                // The numeric id is quoted here too, so the comparison relies on SQL Server
                // converting the value.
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
        public override bool GetInfoByNumber(string sNumber)
        {
            System.Data.DataSet ds;
            try
            {
                // Matches on HNumber; if several rows match, only the first is used.
                ds = oCn.RunProcReturn("Select * from " + this.MvarItemKey + " Where HNumber='" + (sNumber ?? "").Replace("'", "''") + "'", (this.MvarItemKey), ref ClsPub.sExeReturnInfo);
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
            // A null HItemID makes Convert.ToInt64 throw. A null name or number becomes an empty
            // string, because ToString on DBNull gives an empty string.
            omodel = new Model.ClsK3_User_Model();   
			omodel.HItemID=System.Convert.ToInt64(DS.Tables[0].Rows[0]["HItemID"]);
			omodel.HNumber=DS.Tables[0].Rows[0]["HNumber"].ToString().Trim();  
			omodel.HName=DS.Tables[0].Rows[0]["HName"].ToString().Trim();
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
