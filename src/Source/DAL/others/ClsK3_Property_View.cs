/*
 * Reads auxiliary property records from the h_v_K3_Property view into omodel, by ID or by number.
 * Both lookups return false when no row matches; otherwise GetInfo copies the first row's ID,
 * number and name into a fresh model. Exceptions are rethrown. SQLName carries its own Order by
 * clause, since no SQLOrder is set here.
 */
using System;
using SQLHelper;
using System.Data;
using Pub_Class;
using Model;
using DBUtility;

namespace DAL
{
    public class ClsK3_Property_View : ClsGy_Base_View
    {
        private ClsCN oCn = new ClsCN();
        /// <summary>
        /// Replaced with a new object by each successful GetInfo.
        /// </summary>
        public ClsK3_Property_Model omodel = new ClsK3_Property_Model();

        public ClsK3_Property_View()
        {
            MvarReportTitle = "辅助属性设置";
            MvarItemKey = "h_v_K3_Property";
            SQLName = "Select HItemID,HNumber 辅助属性代码,HName 辅助属性 from h_v_K3_Property where HStopflag=0 Order by HItemID ";
        }

        public void Dispose()
        {
            // Only suppresses finalization; nothing is released.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// 功能描述 : 根据记录ID获取记录具体信息
        /// </summary>
        /// <param name="sItemID">记录的唯一代码</param>
        /// <returns></returns>
        public override bool GetInfoByID(long sItemID)
        {
            DataSet ds;
            try
            {
                
                // An empty result returns false and leaves omodel as it was.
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
                
                // Single quotes in the number are doubled before it is placed in the literal.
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

        /// <summary>
        /// 功能描述 : 把数据集中的数据转换成辅助属性模型类数据
        /// </summary>
        /// <param name="Ds">具体记录的数据集</param>
        /// <returns></returns>
        public override bool GetInfo(DataSet Ds)
        {
            try
            {
                omodel = new ClsK3_Property_Model();
                // Values go through ClsPub helpers rather than Convert, and only row 0 is read.
                omodel.HItemID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HItemID"]);
                omodel.HNumber = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HNumber"]);
                omodel.HName = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HName"]);
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
