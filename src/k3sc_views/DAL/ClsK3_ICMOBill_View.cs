/*
 * Loads one production order header from the view h_v_Kf_ICMOBillList_K3 into omodel, looked up by
 * header id (hmainid) or by bill number (单据号). The constructor sets the inherited view name and
 * queries. Each lookup returns false when nothing matches, and otherwise passes the DataSet to
 * GetInfo, which creates a new model holding only the id and the bill number from the first row.
 */
using System;
using Model;
using Pub_Class;
using SQLHelper;
using System.Data;
using DBUtility;
namespace DAL
{
    /// <summary>
    /// 生产订单      
    /// </summary>
    public class ClsK3_ICMOBill_View : ClsGy_Base_View
    {
        /// <summary>
        /// Replaced with a fresh instance by every successful GetInfo call.
        /// </summary>
        public ClsK3_ICMOBill_Model omodel = new ClsK3_ICMOBill_Model();
        private ClsCN oCn = new ClsCN();
        public ClsK3_ICMOBill_View()
        {
            MvarReportTitle = "领料出库单设置";
            MvarItemKey = "h_v_Kf_ICMOBillList_K3";
            // Grouping by id, number and type gives one row per bill even though the view has a
            // row per line, and only rows with HTranType 85 are listed.
            SQLName = "Select hmainid,单据号,HTranType from h_v_Kf_ICMOBillList_K3 where HTranType=85 group by hmainid,单据号,HTranType Order by 单据号 ";
            SQLList = "Select * from " + MvarItemKey + " ";
        }
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }

        public override bool GetInfoByID(long sItemID)
        {
            try
            {
                // The id is quoted in the filter; an empty result returns false.
                DataSet DS = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where hmainid='" + sItemID + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (DS.Tables[0].Rows.Count == 0)
                {
                    return false;
                }
                else
                {
                    return GetInfo(DS);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public override bool GetInfoByNumber(string sNumber)
        {
            try
            {
                // A null number becomes empty and single quotes are doubled before the number is
                // placed in the literal.
                DataSet DS = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where 单据号='" + (sNumber ?? "").Replace("'", "''") + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (DS.Tables[0].Rows.Count == 0)
                {
                    return false;
                }
                else
                {
                    return GetInfo(DS);
                }
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public override bool GetInfo(DataSet DS)
        {
            try
            {
                omodel = new ClsK3_ICMOBill_Model();
                // The view can return several line rows for one bill, but all of them share
                // hmainid and 单据号, so reading row 0 is enough for these two fields.
                omodel.HInterID = Convert.ToInt64(DS.Tables[0].Rows[0]["hmainid"]);
                omodel.HBillNo = DS.Tables[0].Rows[0]["单据号"].ToString().Trim();
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
