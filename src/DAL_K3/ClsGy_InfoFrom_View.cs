/*
 * Loads single rows of the Gy_InfoFrom table into omodel for a lookup screen. The constructor sets
 * the base-class table key, title and picker query. GetInfoByID and GetInfoByNumber query through
 * oCn and, when a row is found, hand the DataSet to GetInfo, which replaces omodel with a model
 * built from the first row. A false return leaves omodel as it was.
 */
using System;
using System.Data;
using Pub_Class;
using DBUtility;
using Model;
using SQLHelper;

namespace DAL
{
    

    public class ClsGy_InfoFrom_View: ClsGy_Base_View
    {
        /// <summary>
        /// 信息数据
        /// </summary>
        public Model.ClsGy_InfoFrom_Model omodel = new Model.ClsGy_InfoFrom_Model();
        SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();

        public ClsGy_InfoFrom_View()
        {
            MvarReportTitle = "情报来源设置";
            MvarItemKey = "Gy_InfoFrom";
            // Only rows with HStopflag=0 are offered, ordered by HItemID rather than by number; no
            // SQLList is set here.
            SQLName = "Select HItemID,HNumber 情报来源代码,HName 情报来源 from Gy_InfoFrom where HStopflag=0 Order by HItemID ";
        }

        #region IDisposable 成员

        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }
        #endregion

        /// <summary>
        /// 根据编号获得数据
        /// </summary>
        /// <param name="sItemID">ID<param>
        public override bool GetInfoByID(Int64 sItemID)
        {
            try
            {
                System.Data.DataSet Ds = new System.Data.DataSet();
                // The numeric ID is placed inside quotes in the query text, e.g. HItemID='42'.
                Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);

                if (Ds.Tables[0].Rows.Count == 0)
                {
                    return false;
                }
                else
                {
                    GetInfo(Ds);
                    return true;
                }
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// 根据编号获得数据
        /// </summary>
        /// <param name="sNumber">编号<param>
        public override bool GetInfoByNumber(String sNumber)
        {
            try
            {
                System.Data.DataSet Ds = new System.Data.DataSet();
                // Quotes in the number are doubled (A'1 becomes A''1), and a null number yields
                // HNumber='', so the query looks for an empty number.
                Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + (sNumber == null ? null : sNumber.Replace("'", "''")) + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);

                if (Ds.Tables[0].Rows.Count == 0)
                {
                    return false;
                }
                else
                {
                    GetInfo(Ds);
                    return true;
                }
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }


        /// <summary>
        /// 将查询的ID结果保存到模型
        /// </summary>
        public override bool GetInfo(DataSet Ds)
        {
            try
            {
                // A fresh model is created first, so no value from a previous lookup survives into
                // this one.
                omodel = new Model.ClsGy_InfoFrom_Model();
                // Every column goes through a ClsPub converter rather than Convert, so DBNull
                // handling is decided by those helpers; all ten columns read here must exist in
                // the result, or the DataRow indexer throws.
                omodel.HItemID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HItemID"]);
                omodel.HNumber = Pub_Class.ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HNumber"]);
                omodel.HName = Pub_Class.ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HName"]);
                omodel.HShortNumber = Pub_Class.ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HShortNumber"]);
                omodel.HParentID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HParentID"]);
                omodel.HLevel = ClsPub.isLong(Ds.Tables[0].Rows[0]["HLevel"]);
                omodel.HEndFlag = ClsPub.isBool(Ds.Tables[0].Rows[0]["HEndFlag"]);
                omodel.HStopflag = ClsPub.isBool(Ds.Tables[0].Rows[0]["HStopflag"]);
                omodel.HRemark = Pub_Class.ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HRemark"]);
                omodel.HHelpCode = Pub_Class.ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HHelpCode"]);
                return true;

            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

    }
}
