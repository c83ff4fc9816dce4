/*
 * Finds a material issue bill through the h_v_Kf_MateOutBillList_K3 view and keeps only the bill's
 * main ID and bill number in omodel. The view can return several rows for one bill, so SQLName
 * groups them into one row per bill, while the lookups simply use the first matching row.
 * GetInfoByID filters on hmainid and GetInfoByNumber on 单据号, and both return false when nothing
 * matches.
 */
using System;
using System.Data;

using DBUtility;
using Model;
using Pub_Class;
using SQLHelper;
using System.Windows.Forms;

namespace DAL
{

    /// <summary>
    /// ClsK3_MateOutBill_View
    /// </summary>
    public class ClsK3_MateOutBill_View : ClsGy_Base_View
    {
        public ClsK3_MateOutBill_Model omodel = new ClsK3_MateOutBill_Model();
        private ClsCN oCn = new ClsCN();
        #region 构造、释放

        /// <summary>
        /// ClsK3_MateOutBill_View
        /// </summary>
        public ClsK3_MateOutBill_View()
        {
            MvarReportTitle = "领料出库单设置";
            MvarItemKey = "h_v_Kf_MateOutBillList_K3";
            // Keeps only rows with 红蓝单标记=1. Grouping by hmainid, 单据号 and HTranType collapses
            // several rows of one bill into a single list entry, sorted by bill number.
            SQLName = "Select hmainid,单据号,HTranType from " +
                "h_v_Kf_MateOutBillList_K3" +
                " where 红蓝单标记=1 group by hmainid,单据号,HTranType Order by 单据号 ";
            // Unlike SQLName, this selects every column and row of the view, with no filter or
            // grouping.
            SQLList = "Select * from " + MvarItemKey + " ";
        }
        public void Dispose()
        {
            System.GC.SuppressFinalize(this);
        }

        #endregion

        #region 基本方法 GetInfoByID

        public override bool GetInfoByID(long sItemID)
        {
            try
            {
                DataSet DS = new DataSet();

                // The ID is matched against hmainid, not HItemID, and placed in quotes. No 红蓝单标记
                // filter is applied here, so a bill missing from the SQLName list can still be
                // found.
                DS = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where hmainid='" + sItemID + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (DS.Tables[0].Rows.Count == 0)
                    return false;
                return GetInfo(DS);
            }
            catch (Exception ee)
            {
                throw ee;
            }
        }

        #endregion

        #region 基本方法 GetInfoByNumber

        public override bool GetInfoByNumber(string sNumber)
        {
            try
            {
                DataSet DS = new DataSet();

                // A null bill number becomes an empty string, and single quotes are doubled before
                // it is put in the literal.
                DS = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where 单据号='" + (sNumber ?? "").Replace("'", "''") + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (DS.Tables[0].Rows.Count == 0)
                    return false;
                return GetInfo(DS);
            }
            catch (Exception ee)
            {
                throw ee;
            }
        }

        #endregion

        #region 基本方法 GetInfo

        public override bool GetInfo(DataSet DS)
        {
            try
            {
                omodel = new ClsK3_MateOutBill_Model();

                // Only the first row is read, which is enough because hmainid and 单据号 are the same
                // on every row of one bill in a single lookup.
                omodel.HInterID = Convert.ToInt64(DS.Tables[0].Rows[0]["hmainid"]);
                // DBNull becomes an empty string through ToString, and any padding is trimmed.
                omodel.HBillNo = DS.Tables[0].Rows[0]["单据号"].ToString().Trim();    //编码

                return true;
            }
            catch (Exception ee)
            {
                throw ee;
            }
        }

        #endregion
    }
}
