/*
 * Loads single rows of the h_v_K3_ICBOMGroup view into omodel for a lookup screen. The constructor
 * sets the base-class keys and queries. GetInfoByID and GetInfoByNumber query through oCn and,
 * when a row is found, pass the DataSet to GetInfo, which builds a fresh omodel from the first
 * row. Read omodel only after one of them returns true.
 */
using System;
using System.Data;
using Pub_Class;
using DBUtility;
using Model;
using SQLHelper;

namespace DAL
{
    

    public class ClsK3_ICBOMGroup_View: ClsGy_Base_View
    {
        /// <summary>
        /// 信息数据
        /// </summary>
        public Model.ClsK3_ICBOMGroup_Model omodel = new Model.ClsK3_ICBOMGroup_Model();
        SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();

        public ClsK3_ICBOMGroup_View()
        {
            MvarReportTitle = "BOM组设置";
            MvarItemKey = "h_v_K3_ICBOMGroup";
            // Lists only rows with HStopflag=0, ordered by number; SQLList below has no such
            // filter.
            SQLName = "Select HItemID,HNumber BOM组代码,HName BOM组 from h_v_K3_ICBOMGroup where HStopflag=0 Order by HNumber ";
            // Concatenates MvarItemKey, so that field must be assigned first, as it is above.
            SQLList = "Select HItemID,HNumber,HName from "+MvarItemKey+" ";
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
                Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);

                // When nothing matches, omodel keeps its earlier contents, so a false return means
                // omodel is stale.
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
                // Single quotes are doubled, so A'1 becomes A''1; a null number concatenates as
                // nothing, giving Where HNumber=''.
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
        public override bool GetInfo(DataSet DS)
        {
            try
            {
                // Only the first row is used; a DBNull HItemID makes Convert.ToInt64 throw, and
                // the exception reaches the caller.
                omodel = new Model.ClsK3_ICBOMGroup_Model();
                omodel.HItemID = Convert.ToInt64(DS.Tables[0].Rows[0]["HItemID"]);
                omodel.HNumber = DS.Tables[0].Rows[0]["HNumber"].ToString().Trim();
                omodel.HName = DS.Tables[0].Rows[0]["HName"].ToString().Trim();
                return true;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

    }
}
