/*
 * Reads one employee record from the h_v_A3_Employee view into omodel, and supplies the title and
 * list query that the base view class uses for lookups. GetInfoByID and GetInfoByNumber each run a
 * Select * query, return false when nothing matches, and otherwise hand the DataSet to GetInfo,
 * which copies the first row into a new model. Callers read the result from omodel after a true
 * return. Errors from the query or from the field conversions reach the caller unchanged.
 */
using System;
using Pub_Class;
using SQLHelper;
using System.Windows.Forms;
using DBUtility;
using Model;
using System.Data;


namespace DAL
{
    public class ClsA3_Employee_View : ClsGy_Base_View
    {
        private ClsCN oCn = new ClsCN();
        public ClsA3_Employee_Model omodel = new ClsA3_Employee_Model();
        public ClsA3_Employee_View()
        {
            MvarReportTitle = "职员设置";
            MvarItemKey = "h_v_A3_Employee";
            // The list shows only rows with HStopflag=0, ordered by code, with HItemID as the
            // first column and Chinese captions on the code and name columns.
            SQLName = "Select HItemID,HNumber 业务员代码,HName 业务员 from h_v_A3_Employee where HStopflag=0 Order by HNumber ";
        }

        /// <summary>
        /// 类实例的释放方法
        /// </summary>
        public void Dispose()
        {
            // Only stops finalization; no field is released here.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// 转义SQL字符串中的单引号
        /// </summary>
        private static string SqlText(string sValue)
        {
            // Doubling each single quote keeps a value such as O'Neil inside its SQL literal as
            // 'O''Neil'; null passes through as null.
            return sValue == null ? null : sValue.Replace("'", "''");
        }

        /// <summary>
        /// 按内部标识找有用信息并填充某单据类的全部信息到对象。
        /// </summary>
        /// <param name="sItemID">内码</param>
        /// <returns>返回是否处理正确</returns>
        public override bool GetInfoByID(long sItemID)
        {
            try
            {
                DataSet odataset = this.oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID + "'", MvarItemKey,
                    ref ClsPub.sExeReturnInfo);
                if (odataset.Tables[0].Rows.Count == 0) return false;
                return this.GetInfo(odataset);
            }
            catch (Exception err)
            {
                throw (err);
            }
        }

        /// <summary>
        /// 按职员代码找有用信息并填充某单据类的全部信息到对象。
        /// </summary>
        /// <param name="sNumber">职员代码</param>
        /// <returns>返回是否处理正确</returns>
        public override bool GetInfoByNumber(string sNumber)
        {
            try
            {
                // Unlike the list query, this lookup has no HStopflag filter, so frozen employees
                // are found too.
                System.Data.DataSet odataset = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + SqlText(sNumber) + "'", MvarItemKey,
                    ref ClsPub.sExeReturnInfo);
                if (odataset.Tables[0].Rows.Count == 0) return false;
                return GetInfo(odataset);
            }
            catch (Exception err)
            {
                throw (err);
            }
        }

        /// <summary>
        /// 填充某单据类的全部信息到对象。
        /// </summary>
        /// <param name="DS">已查询得到的表集。</param>
        public override bool GetInfo(DataSet DS)
        {
            try
            {
                // A fresh model is built on each call, so values from a previous lookup never
                // linger; only the first row of the first table is read.
                this.omodel = new ClsA3_Employee_Model();
                this.omodel.HItemID = Convert.ToInt64(DS.Tables[0].Rows[0]["HItemID"]);    //明细自动编号
                this.omodel.HNumber = DS.Tables[0].Rows[0]["HNumber"].ToString().Trim();   //代码
                this.omodel.HBarCode = DS.Tables[0].Rows[0]["HBarCode"].ToString().Trim();  //条码
                this.omodel.HName = DS.Tables[0].Rows[0]["HName"].ToString().Trim();       //名称
                this.omodel.HStopflag = ClsPub.isBool(DS.Tables[0].Rows[0]["HStopflag"]);   //冻结标志
                this.omodel.HRemark = DS.Tables[0].Rows[0]["HRemark"].ToString().Trim();       //摘要
                return true;
            }
            catch (Exception err)
            {
                throw (err);
            }

        }
    }
    
}
