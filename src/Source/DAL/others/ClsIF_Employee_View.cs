/*
 * Reads employee records from the h_v_IF_Emp view. GetInfoByID and GetInfoByNumber each fetch
 * matching rows and hand the DataSet to GetInfo, which replaces omodel with a new model holding
 * the first row's ID, number and name. GetInfoByGroup instead builds oEmpList from all active
 * employees of one group, copying more columns per row. The constructor's SQLName and SQLOrder
 * select only active employees, ordered by ID.
 */
using System;
using System.Collections.Generic;
using SQLHelper;
using System.Data;
using Pub_Class;
using Model;
using DBUtility;


namespace DAL
{
    public class ClsIF_Employee_View:ClsGy_Base_View
    {
        private ClsCN oCn = new ClsCN();
        /// <summary>
        /// Rebuilt on every GetInfoByGroup call and null until the first one.
        /// </summary>
        public List<ClsGy_Employee_Model> oEmpList;
        /// <summary>
        /// Replaced by GetInfo and by every row in GetInfoByGroup, so after a group load it refers
        /// to the last employee added.
        /// </summary>
        public ClsGy_Employee_Model omodel = new ClsGy_Employee_Model();
        
        public ClsIF_Employee_View()
        {
            MvarReportTitle = "职员设置";
            
            MvarItemKey = "h_v_IF_Emp"; 

            SQLName = "Select HItemID,HNumber 职员代码,HName 职员 from h_v_IF_Emp where HStopflag=0   ";
            SQLOrder = " Order by HItemID  ";

        }

        public void Dispose()
        {
            // Only suppresses finalization; it releases nothing itself.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// 功能描述 : 根据职员ID获取职员具体信息
        /// </summary>
        /// <param name="sItemID">记录的唯一代码</param>
        /// <returns></returns>
        public override bool GetInfoByID(long sItemID)
        {
            DataSet ds;
            try
            {
                
                // The ID is compared as a quoted literal; an empty result returns false and leaves
                // omodel unchanged.
                ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (ds.Tables[0].Rows.Count == 0)
                {
                    return false;
                }
                else
                {
                    return GetInfo(ds);
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// 功能描述 : 根据记录的编号获取记录的相关信息
        /// </summary>
        /// <param name="sNumber">记录的编号</param>
        /// <returns></returns>
        public override bool GetInfoByNumber(string sNumber)
        {
            DataSet ds;
            try
            {
                
                // Single quotes in sNumber are doubled before use, e.g. a'b is sent as a''b.
                ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + Convert.ToString(sNumber).Replace("'", "''") + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (ds.Tables[0].Rows.Count == 0)
                {
                    return false;
                }
                else
                {
                    return GetInfo(ds);
                }
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        public bool GetInfoByGroup(long sGroupID)//根据部门ID获取隶属于该部门的员工
        {
            DataSet ds;
            // The list is replaced before the query runs, so with no matching rows it ends empty;
            // after an exception it may hold the rows read before the failure.
            oEmpList = new List<ClsGy_Employee_Model>();
            oEmpList.Clear();
            try
            {
                // Stopped employees are skipped and rows come back ordered by HNumber, which fixes
                // the order of oEmpList.
                ds = oCn.RunProcReturn("Select * from " + "h_v_IF_Emp" + " Where HStopFlag=0 and HGroupID='" + sGroupID + "' order by HNumber", "Gy_Employee");
                if (ds.Tables[0].Rows.Count == 0)
                {
                    return false;
                }
                else
                {
                    for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                    {
                        // A new model per row keeps list entries distinct instead of all pointing
                        // at one object.
                        omodel = new ClsGy_Employee_Model();
                        omodel.HItemID = ClsPub.isLong(ds.Tables[0].Rows[i]["HItemID"]);
                        omodel.HNumber = ClsPub.isStrNull(ds.Tables[0].Rows[i]["HNumber"]);
                        omodel.HName = ClsPub.isStrNull(ds.Tables[0].Rows[i]["HName"]);
                        omodel.HEmpRate = ClsPub.isDoule(ds.Tables[0].Rows[i]["HEmpRate"]);
                        omodel.HCTPrjID = ClsPub.isLong(ds.Tables[0].Rows[i]["HCTPrjID"]);
                        omodel.HWorkTypeID = ClsPub.isLong(ds.Tables[0].Rows[i]["HWorkTypeID"]);
                        omodel.HEmpType = ClsPub.isStrNull(ds.Tables[0].Rows[i]["HEmpType"]);
                        omodel.HPostID = ClsPub.isLong(ds.Tables[0].Rows[i]["HPostID"]);
                        oEmpList.Add(omodel);
                    }
                    ds.Dispose();
                    ds = null;
                    return true;
                }
            }
            catch (Exception ex)
            {
                // Exceptions are swallowed here and reported as false, unlike the rethrow in
                // GetInfoByID.
                return false;
            }
        }

        /// <summary>
        /// 功能描述 : 把数据集中的数据转换成职员模型类数据
        /// </summary>
        /// <param name="DS">具体职员的数据集</param>
        /// <returns></returns>
        public override bool GetInfo(DataSet DS)
        {
            try
            {
                // Only row 0 is read even if the data set holds more; Convert.ToInt64 throws on a
                // null HItemID and that exception is rethrown.
                omodel = new ClsGy_Employee_Model();
                //职员ID
                omodel.HItemID = Convert.ToInt64(DS.Tables[0].Rows[0]["HItemID"]);
                //职员编号
                omodel.HNumber = DS.Tables[0].Rows[0]["HNumber"].ToString().Trim();
                //职员名称
                omodel.HName = DS.Tables[0].Rows[0]["HName"].ToString().Trim();
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
