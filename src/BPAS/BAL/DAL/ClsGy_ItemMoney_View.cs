/*
 * Reads one expense item from Gy_ItemMoney into omodel. GetInfoByID, GetInfoByNumber and
 * GetInfoByName each run a SELECT and return false when no row matches. Otherwise they hand the
 * DataSet to GetInfo, which copies the first row's columns into a newly created model. SQLName
 * holds the list query of active items. Exceptions from the queries are rethrown to the caller.
 */
using System;
using System.Linq;
using System.Data;
using Pub_Class;
using DBUtility;

namespace DAL
{
    /// <summary>
    /// 费用项目
    /// </summary>
    public class ClsGy_ItemMoney_View : DBUtility.ClsGy_Base_View
    {
        /// <summary>
        /// Replaced with a new instance on each successful read, so references taken earlier keep
        /// the old values.
        /// </summary>
        public Model.ClsGy_ItemMoney_Model omodel = new Model.ClsGy_ItemMoney_Model();
        SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();

        public ClsGy_ItemMoney_View()
        {
            MvarReportTitle = "费用项目设置";
           
            // Table name used by every lookup query below.
            MvarItemKey = "Gy_ItemMoney";
            // List query showing only active rows (HStopflag=0), ordered by HItemID, with the
            // number and name columns given display captions.
            SQLName = "Select HItemID,HNumber 费用项目代码,HName 费用项目 from Gy_ItemMoney where HStopflag=0 Order by HItemID ";

             
        }

        /// <summary>
        /// Only suppresses finalization; it does not release the connection or any other resource.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Doubles single quotes for use inside a SQL literal; null becomes an empty string.
        /// </summary>
        private static string SqlStr(string s)
        {
            return s == null ? "" : s.Replace("'", "''");
        }

        //根据ID获取表头数据;
        //效率高，减少表头字段时需要进行修改
        // 表中表头字段必须先定义成最大值，char(50) , varchar(50)，不能先定义如char(10)以后要修改成char(50)而不能修改，系统出错
        public override bool GetInfoByID(Int64 sItemID)
        {
            try
            {

                // The id is embedded between quotes; when no row matches, false is returned and
                // omodel keeps what it held before.
                DataSet ods = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" +sItemID+ "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (ods.Tables[0].Rows.Count == 0)
                    return false;
                else
                    return GetInfo(ods);  
            }
            catch (Exception e)
            {
                throw e;
            }

        }   

        //根据Number获取表头数据;
        //效率高，减少表头字段时需要进行修改
        // 表中表头字段必须先定义成最大值，char(50) , varchar(50)，不能先定义如char(10)以后要修改成char(50)而不能修改，系统出错
        public override bool GetInfoByNumber(string sNumber)
        {
            try
            {

                // The number is escaped with SqlStr; if several rows share it, GetInfo uses only
                // the first row returned.
                DataSet ods = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + SqlStr(sNumber) + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (ods.Tables[0].Rows.Count == 0)
                    return false;
                else
                    return GetInfo(ods);  
            }
            catch (Exception e)
            {
                throw e;
            }

        }   

     //根据Name获取表头数据;
        //效率高，减少表头字段时需要进行修改
        // 表中表头字段必须先定义成最大值，char(50) , varchar(50)，不能先定义如char(10)以后要修改成char(50)而不能修改，系统出错
        public override bool GetInfoByName(string sName)
        {
            try
            {

                // Lookup by name; if more than one row has the name, only the first row returned
                // is used.
                DataSet ods = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HName='" + SqlStr(sName) + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (ods.Tables[0].Rows.Count == 0)
                    return false;
                else
                    return GetInfo(ods);  
            }
            catch (Exception e)
            {
                throw e;
            }

        }   

    //效率高,减少类的表头字段时需要进行修改；
        // 把Ds的数据付给  类字段 
        //注意： 表中表头字段必须先定义成最大值，char(50) , varchar(50)，不能先定义如char(10)以后要修改成char(50)而不能修改，系统出错
        public override bool GetInfo(System.Data.DataSet Ds)
        {
            try
            {
                //必须重新声明，否则新旧对象指向的是同一个类
                omodel = new Model.ClsGy_ItemMoney_Model();

                // Reads row 0 only, so the DataSet must hold at least one row; each By lookup
                // checks this before calling.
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

                // Price and rate are read as doubles through ClsPub.isDoule, alongside the common
                // tree columns above.
                omodel.HPrice = ClsPub.isDoule(Ds.Tables[0].Rows[0]["HPrice"]);
                omodel.HRate = ClsPub.isDoule(Ds.Tables[0].Rows[0]["HRate"]);
  
                // True is returned only after every column has been read; a column absent from the
                // table throws from the row indexer and is rethrown.
                return true;
            }
            catch (Exception e)
            {
                throw e;
            }

        }   

    }
}
