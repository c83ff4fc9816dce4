/*
 * Loads one insurance item row from the Gy_InsuranceItem table into a model object, for a view
 * class built on ClsGy_Base_View. The constructor sets the table key, the report title and a
 * listing query that returns only rows with HStopflag=0, ordered by HItemID. GetInfoByID and
 * GetInfoByNumber each query the table named by MvarItemKey and return false when no row comes
 * back. Otherwise they pass the data set to GetInfo, which fills omodel from the first row.
 * Callers read the result from the public omodel field after a true return.
 */
using System;
using System.Data;
using System.Windows .Forms ;
using Pub_Class;
using DBUtility;
using Model;
using SQLHelper;
namespace DAL
{
    /// <summary>
    ///保险项目设置
    /// </summary>
    public class ClsGy_InsuranceItem_View : ClsGy_Base_View
    {
        public Model.ClsGy_InsuranceItem_Model  omodel = new Model.ClsGy_InsuranceItem_Model();
        ClsCN oCn = new ClsCN();
        public ClsGy_InsuranceItem_View()
            : base()
        {
            MvarReportTitle = "保险项目设置";
            // MvarItemKey is both the table name in the lookup queries and the name given to the
            // returned table, so changing it changes both.
            MvarItemKey = "Gy_InsuranceItem";
            SQLName ="Select HItemID,HNumber 保险项目代码,HName 保险项目 from Gy_InsuranceItem where HStopflag=0 Order by HItemID ";
        }
        /// <summary>
        /// 资源释放
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// 根据ID取信息
        /// </summary>
        /// <param name="sItemID">ID</param>
        /// <returns>信息</returns>
        public override bool GetInfoByID(long sItemID)
        {
            try 
            {
                DataSet Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID+"'" , MvarItemKey, ref ClsPub.sExeReturnInfo);
                // Only an empty result counts as not found; when several rows match, GetInfo
                // silently takes the first one.
                if (Ds.Tables[0].Rows.Count == 0)
                    return false;
                return GetInfo(Ds);
            }
            catch (Exception E)
            {
                throw E;
            }
        }
        /// <summary>
        /// 根据编码取信息
        /// </summary>
        /// <param name="sNumber">编码</param>
        /// <returns>信息</returns>
        public override bool GetInfoByNumber(string sNumber)
        {
            try
            {
                // A null number is searched as an empty string, and single quotes are doubled so
                // that a code such as A'1 becomes A''1 inside the SQL literal.
                DataSet Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + (sNumber == null ? "" : sNumber.Replace("'", "''")) + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (Ds.Tables[0].Rows.Count == 0)
                    return false;
                return GetInfo(Ds);
            }
            catch (Exception E)
            {
                throw E;
            }
        }
        /// <summary>
        /// 信息赋值到实体
        /// </summary>
        /// <param name="Ds">数据集</param>
        public override  bool GetInfo(DataSet Ds)
        {
            try 
            {
                //初始化
                omodel = new Model.ClsGy_InsuranceItem_Model ();
                // omodel is replaced with a new instance before filling, so no field from an
                // earlier lookup survives. Only row 0 of table 0 is read, and a missing column
                // throws and is rethrown to the caller.
                omodel.HItemID = ClsPub.isLong (Ds.Tables[0].Rows[0]["HItemID"]);
                omodel.HNumber = ClsPub.isStrNull (Ds.Tables[0].Rows[0]["HNumber"]);
                omodel.HName = ClsPub.isStrNull (Ds.Tables[0].Rows[0]["HName"]);
                omodel.HShortNumber  = ClsPub.isStrNull (Ds.Tables[0].Rows[0]["HShortNumber"]);
                omodel.HParentID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HParentID"]);
                omodel.HLevel= ClsPub.isLong (Ds.Tables[0].Rows[0]["HLevel"]);
                omodel.HEndFlag = ClsPub.isBool(Ds.Tables[0].Rows[0]["HEndFlag"]);
                omodel.HStopflag = ClsPub.isBool(Ds.Tables[0].Rows[0]["HStopflag"]);
                omodel.HRemark = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HRemark"]);
                omodel.HHelpCode = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HHelpCode"]);
                // HMakeTime is kept as text through isStrNull rather than converted to a date.
                omodel.HMakeTime = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HMakeTime"]);
                return true;
            }
            catch (Exception E)
            {
                throw E;
            }
        }
    }
}
