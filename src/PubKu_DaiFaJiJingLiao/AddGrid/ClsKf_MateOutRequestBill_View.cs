/*
 * Looks up material-out request bills through the view h_v_Kf_MateOutRequestBillList, keyed by
 * hmainid and by the bill number column 单据号. SQLName groups by hmainid, 单据号 and HBillType so each
 * bill appears once, and shows only rows whose 关闭人 is empty. Each lookup returns false on no rows.
 * Otherwise GetInfo keeps only the ID and number from the first row.
 */
using System;
using System.Linq;
using System.Data;
using System.Windows.Forms;
using System.Data.SqlClient;
using SQLHelper;
using Model;
using DBUtility;
using Pub_Class;
using Pub_Control;
using System.Data.Sql;

namespace DAL
{
    public class ClsKf_MateOutRequestBill_View : ClsGy_Base_View
    {
        public ClsKf_MateOutRequestBill_Model omodel = new ClsKf_MateOutRequestBill_Model();
        private ClsCN oCn = new ClsCN();
        public ClsKf_MateOutRequestBill_View()
        {
            MvarReportTitle = "领料申请单设置";
            MvarItemKey = "h_v_Kf_MateOutRequestBillList";
            SQLName = "Select hmainid,单据号,HBillType from h_v_Kf_MateOutRequestBillList where 关闭人='' group by hmainid,单据号,HBillType Order by 单据号 ";

            // SQLList follows MvarItemKey, but SQLName names the view directly, so renaming the
            // view means changing both lines.
            SQLList = "Select * from " + MvarItemKey + " " ;
        }
        private static string SafeSql(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }
        public void Dispose()
        {
            System.GC.SuppressFinalize(this);
        }
        public override bool GetInfoByID(long sItemID)
        {
            try
            {
                // All rows for the bill come back, but GetInfo reads only the first.
                DataSet Ds = ((ClsSqlHelper)oCn).RunProcReturn("Select * from " + MvarItemKey + " Where hmainid='" + sItemID + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (Ds.Tables[0].Rows.Count == 0)
                    return false;

                return GetInfo(Ds);
            }
            catch (Exception Err)
            {
                throw Err;
            }
        }
        public override bool GetInfoByNumber(string sNumber)
        {
            try
            {

                // The number passes through SafeSql and is matched exactly against 单据号.
                DataSet Ds = ((ClsSqlHelper)oCn).RunProcReturn("Select * from " + MvarItemKey + " Where 单据号='" + SafeSql(sNumber) + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (Ds.Tables[0].Rows.Count == 0)
                    return false;

                return GetInfo(Ds);
            }
            catch (Exception Err)
            {
                throw Err;
            }
        }

        /// <summary>
        /// 根据表明数据集Ds填充对象属性
        /// </summary>
        public override bool GetInfo(DataSet DS)
        {
            try
            {
                omodel = new ClsKf_MateOutRequestBill_Model();

                // Only HInterID and HBillNo are filled, and the rest of omodel keeps its
                // new-instance defaults. Convert.ToInt64 throws on a DBNull hmainid, and the catch
                // rethrows that.
                omodel.HInterID = Convert.ToInt64(DS.Tables[0].Rows[0]["hmainid"]);
                omodel.HBillNo = DS.Tables[0].Rows[0]["单据号"].ToString().Trim();
                

                return true;
            }
            catch (Exception Err)
            {
                throw Err;
            }
        }
    }
}
