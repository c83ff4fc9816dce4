/*
 * Generic maintenance for a master-data table named by MvarItemKey, whose record lives in a
 * subclass field found by reflection. Writes read the column list with an empty query, keep the
 * matching model members through ClsModelSql, and run literal Insert, Update or Delete text. Reads
 * copy the first selected row into the model. MvarItemKey must be set before any call.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Pub_Class;

namespace DBUtility
{
    /// <summary>
    /// 基础资料维护基类：子类给出 MvarItemKey（表名）与实体 oModel/omodel，未重写的方法按表名与实体同名列处理
    /// </summary>
    public class ClsGy_Base_Ctl
    {
        //表名及报表标题
        public string MvarItemKey = "";
        /// <summary>
        /// ClsGy_Base_View.RefreshView shows this as the help dialog's title.
        /// </summary>
        public string MvarReportTitle = "";
        /// <summary>
        /// Each instance creates its own helper bound to the ClsCN connection setting.
        /// </summary>
        public SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();

        /// <summary>
        /// 子类的实体
        /// </summary>
        protected virtual object CurModel
        {
            // Looks for a public or non-public instance field named oModel first, then omodel. A
            // subclass must declare one of them, since a null model makes the reflection calls in
            // ClsModelSql fail.
            get { return ClsModelSql.Field(this, "oModel", "omodel"); }
        }

        private DataColumnCollection TableColumns()
        {
            // The 1=0 filter returns no rows but still yields the column schema, which limits the
            // written values to members that exist as columns.
            return oCn.RunProcReturn("Select * from " + MvarItemKey + " Where 1=0", MvarItemKey).Tables[0].Columns;
        }

        /// <summary>
        /// 新增
        /// </summary>
        public virtual bool AddNew()
        {
            Dictionary<string, object> oValues = ClsModelSql.Values(CurModel, TableColumns());
            // An HItemID that converts to 0 is left out of the insert; any other value is inserted
            // as given.
            if (ClsPub.isLong(ClsModelSql.GetValue(CurModel, "HItemID")) == 0) oValues.Remove("HItemID");
            oCn.RunProc(ClsModelSql.InsertSql(MvarItemKey, oValues), ref ClsPub.sExeReturnInfo);
            return true;
        }

        /// <summary>
        /// 按内码修改
        /// </summary>
        public virtual bool ModifyByID(long sItemID)
        {
            Dictionary<string, object> oValues = ClsModelSql.Values(CurModel, TableColumns());
            // HItemID is kept out of the Set list so the key is never rewritten; the row is
            // located only by sItemID.
            oValues.Remove("HItemID");
            oCn.RunProc(ClsModelSql.UpdateSql(MvarItemKey, oValues, "HItemID=" + sItemID), ref ClsPub.sExeReturnInfo);
            return true;
        }

        /// <summary>
        /// 判断其他记录是否已用该编码
        /// </summary>
        public virtual bool HavParentCode(string sCode, long sItemID)
        {
            // Passing 0 as sItemID checks every row unless one has HItemID 0. Quotes are doubled,
            // so A'1 is matched as 'A''1'.
            DataSet Ds = oCn.RunProcReturn("Select HItemID from " + MvarItemKey + " Where HNumber='" + (sCode ?? "").Replace("'", "''") + "' and HItemID<>" + sItemID, MvarItemKey, ref ClsPub.sExeReturnInfo);
            return Ds.Tables[0].Rows.Count > 0;
        }

        /// <summary>
        /// 按内码删除
        /// </summary>
        public virtual bool DeleteByID(long sItemID)
        {
            oCn.RunProc("Delete from " + MvarItemKey + " Where HItemID=" + sItemID, ref ClsPub.sExeReturnInfo);
            return true;
        }

        /// <summary>
        /// 按编码删除
        /// </summary>
        public virtual bool DeleteByNumber(string sNumber)
        {
            oCn.RunProc("Delete from " + MvarItemKey + " Where HNumber='" + (sNumber ?? "").Replace("'", "''") + "'", ref ClsPub.sExeReturnInfo);
            return true;
        }

        private bool GetInfoWhere(string sWhere)
        {
            DataSet Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where " + sWhere, MvarItemKey, ref ClsPub.sExeReturnInfo);
            if (Ds.Tables[0].Rows.Count == 0) return false;
            // When several rows match, GetInfo copies only the first.
            return GetInfo(Ds);
        }

        /// <summary>
        /// 按内码读取
        /// </summary>
        public virtual bool GetInfoByID(long sItemID)
        {
            return GetInfoWhere("HItemID=" + sItemID);
        }

        /// <summary>
        /// 按编码读取
        /// </summary>
        public virtual bool GetInfoByNumber(string sNumber)
        {
            return GetInfoWhere("HNumber='" + (sNumber ?? "").Replace("'", "''") + "'");
        }

        /// <summary>
        /// 按名称读取
        /// </summary>
        public virtual bool GetInfoByName(string sName)
        {
            return GetInfoWhere("HName='" + (sName ?? "").Replace("'", "''") + "'");
        }

        /// <summary>
        /// 数据集第一行回填实体
        /// </summary>
        public virtual bool GetInfo(DataSet Ds)
        {
            // A null or empty set returns false and leaves the model untouched.
            if (Ds == null || Ds.Tables[0].Rows.Count == 0) return false;
            ClsModelSql.Fill(CurModel, Ds.Tables[0].Rows[0]);
            return true;
        }
    }
}
