/*
 * Reads production-resource records into omodel. Each lookup runs one query on oCn, returns false
 * if it finds no rows, and otherwise hands the DataSet to GetInfo. GetInfo copies the first row
 * into a fresh model. The lookups differ only in their filter: item ID, code, material through a
 * view, department through work centre joins, or resource ID. GetSourceByProc instead fills a
 * caller-supplied list with the IDs of the active resources for a process. The constructor's SQL
 * strings list the active resources for selection screens.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Model;
using DBUtility;
using Pub_Class;
using System.Collections.Generic;
using SQLHelper;

namespace DAL 
{
    #region 生产资源设置
    /// <summary>
    /// 类    用：生产资源设置
    /// </summary>
   public class ClsGy_Source_View:DBUtility.ClsGy_Base_View
    {
        #region 构造函数
        /// <summary>
        /// 构造函数
        /// </summary>
        public ClsGy_Source_View() //构造函数
        {
            // The title is used for the query window, and the table name is used in the Select
            // statements built below.
            MvarReportTitle = "生产资源设置";  //查询窗体标题
            MvarItemKey = "Gy_Source";    //对应数据表名
            // Lists only active resources, ordered by ID, with the code and name columns given
            // display aliases.
            SQLName = "Select HItemID,HNumber 生产资源代码,HName 生产资源 from Gy_Source where HStopflag=0 Order by HItemID ";  //SQL语句
            // Same display columns, drawn from the view h_v_Sc_GetSource2 instead of the table and
            // with no filter or ordering.
            SQLNameByRelation = "Select HItemID,HNumber 生产资源代码,HName 生产资源 from h_v_Sc_GetSource2 ";
        }
        #endregion

        #region 资源释放
        /// <summary>
        /// Only suppresses finalization; it frees nothing, and oCn is left as it is.
        /// </summary>
        public void Dispose()
        {
            System.GC.SuppressFinalize(this);
        }
        #endregion

        #region 属性
        /// <summary>
        /// 属性
        /// </summary>
        public Model.ClsGy_Source_Model omodel = new Model.ClsGy_Source_Model();
        #endregion

        #region 声明
        private ClsCN oCn = new ClsCN();
        #endregion

        /// <summary>
        /// Doubles single quotes so a code such as A'1 is sent as 'A''1'; null stays null and is
        /// concatenated as an empty literal.
        /// </summary>
        private static string SqlText(string sValue)
        {
            return sValue == null ? null : sValue.Replace("'", "''");
        }

        #region GetInfoByID(根据生产资源内码)
        /// <summary>
        /// 根据生产资源内码
        /// </summary>
        /// <param name="sItemID">生产资源内码</param>
        /// <returns>布尔:是否执行成功</returns>
        public override bool GetInfoByID(long sItemID)
        {
            try
            {
                // The numeric ID is wrapped in quotes here, unlike GetInfoByMater and
                // GetGroupBySourceID.
                System.Data.DataSet Ds =
                    oCn.RunProcReturn(@"Select * from "
                    + MvarItemKey + " Where HItemID='"
                    + sItemID + "'", MvarItemKey, ref Pub_Class.ClsPub.sExeReturnInfo);
                if (Ds.Tables[0].Rows.Count == 0) return false;
                return GetInfo(Ds);
            }
            catch (Exception exp)
            {
                throw exp;
            }
        }
        #endregion

        #region 根据生产资源代码
        /// <summary>
        /// 根据生产资源代码
        /// </summary>
        /// <param name="sNumber">生产资源代码</param>
        /// <returns>布尔:是否执行成功</returns>
        public override bool GetInfoByNumber(string sNumber)
        {
            try
            {
                System.Data.DataSet DS =
                    oCn.RunProcReturn(@"Select * from "
                    + MvarItemKey + " Where HNumber='"
                    + SqlText(sNumber) + "'", MvarItemKey, ref Pub_Class.ClsPub.sExeReturnInfo);
                // An unknown code returns false and leaves omodel holding whatever an earlier
                // lookup loaded.
                if (DS.Tables[0].Rows.Count == 0) return false;
                return GetInfo(DS);
            }
            catch (Exception exp)
            {
                throw exp;
            }
        }
        #endregion


        #region 根据物料ID
        /// <summary>
        /// 根据物料ID
        /// </summary>
        /// <param name="HMaterID">物料ID</param>
        /// <returns>布尔:是否执行成功</returns>
        public bool GetInfoByMater(long HMaterID)
        {
            try
            {
                // Only the first row the view returns for the material is used, and no order is
                // given, so with several matches the choice is not fixed.
                System.Data.DataSet DS =
                    oCn.RunProcReturn(@"select top 1 * from h_v_Sc_GetSource where hmaterid=" + HMaterID.ToString() + " ", MvarItemKey, ref Pub_Class.ClsPub.sExeReturnInfo);
                if (DS.Tables[0].Rows.Count == 0) return false;
                return GetInfo(DS);
            }
            catch (Exception exp)
            {
                throw exp;
            }
        }
        #endregion

        #region GetInfo
        /// <summary>
        /// 获取信息
        /// </summary>
        public override bool GetInfo(DataSet DS)
        {
            try
            {
                // A new model is created on every call so fields from an earlier lookup cannot
                // carry over.
                omodel = new ClsGy_Source_Model();
                // Convert.ToInt64 and the Boolean casts below throw on DBNull, so every numeric
                // and flag column must be non-null; text columns become empty strings instead.
                omodel .HItemID = Convert.ToInt64(DS.Tables[0].Rows[0]["HItemID"]);
                omodel.HNumber = DS.Tables[0].Rows[0]["HNumber"].ToString().Trim();
                omodel .HName = DS.Tables[0].Rows[0]["HName"].ToString().Trim();
                omodel .HHelpCode = DS.Tables[0].Rows[0]["HHelpCode"].ToString().Trim();
                omodel .HShortNumber = DS.Tables[0].Rows[0]["HShortNumber"].ToString().Trim();
                omodel .HParentID = Convert.ToInt64(DS.Tables[0].Rows[0]["HParentID"]);
                omodel .HLevel = Convert.ToInt64(DS.Tables[0].Rows[0]["HLevel"]);
                omodel .HEndFlag = (Boolean)DS.Tables[0].Rows[0]["HEndFlag"];
                omodel .HStopflag = (Boolean)DS.Tables[0].Rows[0]["HStopflag"];
                omodel .HRemark = DS.Tables[0].Rows[0]["HRemark"].ToString().Trim();

                //资源表
                omodel.HProcID = Convert.ToInt64(DS.Tables[0].Rows[0]["HProcID"]);
                omodel.HRelationID = Convert.ToInt64(DS.Tables[0].Rows[0]["HRelationID"]);
                omodel.HCenterID = Convert.ToInt64(DS.Tables[0].Rows[0]["HCenterID"]);
                omodel.HBarCode = DS.Tables[0].Rows[0]["HBarCode"].ToString().Trim();
                omodel.HType  = DS.Tables[0].Rows[0]["HType"].ToString().Trim();
                omodel.HEquipFileID_K3 = Convert.ToInt64(DS.Tables[0].Rows[0]["HEquipFileID_K3"]); 
                omodel.HGroupK3ID  = Convert.ToInt64(DS.Tables[0].Rows[0]["HGroupK3ID"]); 
                omodel.HGroupID = Convert.ToInt64(DS.Tables[0].Rows[0]["HGroupID"]);
                omodel.HDeptID = Convert.ToInt64(DS.Tables[0].Rows[0]["HDeptID"]); 
               
                // The time and count columns are read as double and long, so they too must be
                // non-null.
                omodel.HOverTimes= Convert.ToDouble(DS.Tables[0].Rows[0]["HOverTimes"]); 
                omodel.HWorkTimes= Convert.ToDouble(DS.Tables[0].Rows[0]["HWorkTimes"]); 
                omodel.HMaxWorkTimes= Convert.ToDouble(DS.Tables[0].Rows[0]["HMaxWorkTimes"]); 
                omodel.HMinAdd= Convert.ToDouble(DS.Tables[0].Rows[0]["HMinAdd"]);
                omodel.HClassCount  = Convert.ToInt64(DS.Tables[0].Rows[0]["HClassCount"]); 
               
                return true;
            }
            catch (Exception exp)
            {
                throw exp;
            }
        }
        #endregion


        #region 判断分厂ID
        /// <summary>
        /// 判断分厂
        /// </summary>
        /// <param name="HDeptID">部门ID</param>
        /// <returns>布尔:是否执行成功</returns>
        public bool GetInfoByDept(long HDeptID)
        {
            try
            {

                System.Data.DataSet DS =
                    oCn.RunProcReturn(@"select top 1 s.* from  Gy_Source s inner join Gy_WorkCenter c on s.HCenterID=c.HItemID 
 inner join h_v_K3_Department d on c.HDeptID=d.HItemID Where c.HDeptID=" + HDeptID.ToString() + "   Order by newid()", MvarItemKey, ref Pub_Class.ClsPub.sExeReturnInfo);
                // The null check guards against RunProcReturn returning no DataSet; other lookups
                // here index Tables directly.
                if (DS == null || DS.Tables[0].Rows.Count == 0)
                {
                    return false;
                }
                return GetInfo(DS);
            }
            catch (Exception exp)
            {
                throw exp;
            }
        }


        #endregion

        #region 获取班组ID
        /// <summary>
        /// 获取班组ID
        /// </summary>
        /// <param name="HSourceID">生产资源内码</param>
        /// <returns>布尔:是否执行成功</returns>
        public bool GetGroupBySourceID(long HSourceID)
        {
            try
            {

                System.Data.DataSet DS =
                    oCn.RunProcReturn(@"select * from Gy_Source where HItemID=" + HSourceID.ToString(), MvarItemKey, ref Pub_Class.ClsPub.sExeReturnInfo);
                if (DS == null || DS.Tables[0].Rows.Count == 0)
                {
                    return false;
                }
                return GetInfo(DS);
            }
            catch (Exception exp)
            {
                throw exp;
            }
        }


        #endregion

        #region 根据工序，获取资源
        /// <summary>
        /// 根据工序，获取资源
        /// </summary>
        /// <param name="HProcID">工序ID</param>
        /// <param name="oValues">资源列表</param>
        /// <returns>布尔:是否找到资源</returns>
        public bool GetSourceByProc(long HProcID, List<ClsSourceValues> oValues)
        {
            try
            {

                // The list is cleared first, so it is empty whenever the method returns false.
                oValues.Clear();

                System.Data.DataSet DS =
                    oCn.RunProcReturn(@"select HItemID from Gy_Source where HProcID=" + HProcID.ToString() + " and HStopflag=0 ", MvarItemKey, ref Pub_Class.ClsPub.sExeReturnInfo);
                if (DS == null || DS.Tables[0].Rows.Count == 0)
                {
                    return false;
                }

                // Adds one entry per row; three active resources on the process give three
                // entries.
                for (int i = 0; i < DS.Tables[0].Rows.Count; i++)
                {
                    ClsSourceValues oSourceValues = new ClsSourceValues();

                    // The column is named HItemID in the query; the DataRow lookup by "HitemID"
                    // still finds it because column names are matched case-insensitively when
                    // there is no exact match.
                    oSourceValues.iSourceID  =Pub_Class.ClsPub.isLong( DS.Tables [0].Rows [i]["HitemID"]);
                    oValues.Add(oSourceValues);
                }
                return true;
            }
            catch (Exception exp)
            {
                throw exp;
            }
        }


        #endregion

    }
    #endregion
}
