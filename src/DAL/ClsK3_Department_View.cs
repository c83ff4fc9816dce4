/*
 * Loads one department record from the h_v_K3_Department view into omodel, looking it up either by
 * internal ID or by department number. The constructor fills the SQL fragments inherited from
 * ClsGy_Base_View: a short list of ID, code and name, a filter on HStopflag, an order by HNumber,
 * and a full-column list query. GetInfoByID and GetInfoByNumber each run one query through oCn and
 * return false when no row matches. Otherwise they pass the DataSet to GetInfo, which builds
 * omodel from the first row. Status text from the queries goes to ClsPub.sExeReturnInfo.
 */
using System;
using System.Linq;
using Pub_Class;
using Model;
using DBUtility;
using System.Data;

namespace DAL
{
    /// <summary>
    /// 部门视图
    /// </summary>
    public class ClsK3_Department_View : ClsGy_Base_View
    {
        //声明属性
        public ClsK3_Department_Model omodel = new ClsK3_Department_Model();
        //声明对象
        SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();

        //构造函数
        public ClsK3_Department_View()
        {
            MvarReportTitle = "部门设置";
            MvarItemKey = "h_v_K3_Department";

            // The short query returns only the ID, the code and the name, with Chinese column
            // aliases used as display headers.
            SQLName = "Select HItemID,HNumber 部门代码,HName 部门 from h_v_K3_Department  ";
            // Only departments with HStopflag = 0 pass this filter, so stopped departments are
            // left out.
            SQLWhere = " where HStopflag=0 ";
            SQLOrder = " Order by HNumber ";
            // Unlike SQLName, this selects every column and carries no filter of its own.
            SQLList = "Select * from " + MvarItemKey + " ";
           
        }
        public void Dispose()
        {
            // Nothing is released here; the call only tells the GC not to run a finalizer for this
            // object.
            GC.SuppressFinalize(this);
        }

        public override bool GetInfoByID(long sItemID)
        {
            try
            {
                DataSet ds;
                // sItemID is a long, so it can only render as digits inside the quoted literal;
                // for example 15 gives "Where HItemID='15'".
                ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (ds.Tables[0].Rows.Count == 0) return false;
                return GetInfo(ds);
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        public override bool GetInfoByNumber(string sNumber)
        {
            try
            {
                DataSet ds;
                // Single quotes are doubled so the number stays one SQL string literal, and a null
                // number is searched as an empty string.
                ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + (sNumber == null ? "" : sNumber.Replace("'", "''")) + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (ds.Tables[0].Rows.Count == 0) return false;
                return GetInfo(ds);
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }

        public override bool GetInfo(DataSet DS)
        {
            try
            {
                // A fresh model is created so that no field from a previously loaded department
                // survives a new load.
                this.omodel = new ClsK3_Department_Model();
                // Only the first row is read, even if the query matched more than one.
                this.omodel.HItemID = Convert.ToInt64(DS.Tables[0].Rows[0]["HItemID"]);
                this.omodel.HNumber = DS.Tables[0].Rows[0]["HNumber"].ToString().Trim();
                this.omodel.HName = DS.Tables[0].Rows[0]["HName"].ToString().Trim();
                this.omodel.HWorkShopLev = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HWorkShopLev"]);
                this.omodel.HProcID = ClsPub.isLong(DS.Tables[0].Rows[0]["HProcID"]);
                this.omodel.HStopflag = ClsPub.isBool(DS.Tables[0].Rows[0]["HStopflag"]);
                this.omodel.HRemark = DS.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                return true;
            }
            catch (System.Exception ex)
            {
                throw ex;
            }
        }
    }
}
