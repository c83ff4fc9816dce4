/*
 * Reads one material-attribute row from h_v_K3_ErpCls into omodel for the base view class. The
 * constructor fills in the title, the item key used as the queried source name, and a lookup query
 * of non-stopped rows ordered by HNumber. GetInfoByID and GetInfoByNumber return false on an empty
 * result and otherwise call GetInfo. GetInfo copies the first row into a new omodel, converting
 * most columns directly and trimming text.
 */
using System;
using System.Data;
using System.Windows.Forms ;
using SQLHelper;


namespace DAL
{
    public class ClsK3_ErpCls_View : DBUtility.ClsGy_Base_View
    {
        public Model.ClsK3_ErpCls_Model omodel = new Model.ClsK3_ErpCls_Model();
        ClsCN oCn = new ClsCN();
        public ClsK3_ErpCls_View()
    
            : base()
        {
            MvarReportTitle = "物料属性";
            MvarItemKey = "h_v_K3_ErpCls";
            // Unlike the other views, this lookup list is sorted by HNumber, not by HItemID.
            SQLName = "Select HItemID,HNumber 属性代码,HName 属性名称 from h_v_K3_ErpCls where HStopflag=0 Order by HNumber ";
        }
        /// <summary>
        /// Doubles single quotes for quoted SQL literals, e.g. p'q becomes p''q.
        /// </summary>
        private static string SqlText(object sValue)
        {
            return Convert.ToString(sValue).Replace("'", "''");
        }
        public void Dispose()
        {
            // Only tells the garbage collector not to finalize this instance.
            GC.SuppressFinalize(this);
        }
        /// <summary>
        /// 根据HItemID得到资料信息
        /// </summary>
        /// <param name="sItemID">HItemID</param>
        /// <returns></returns>
        public override bool GetInfoByID(Int64 sItemID)
        {
            try
            {
                // Both lookups query the source named by MvarItemKey, so changing that key changes
                // what they read.
                DataSet Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID + "'", MvarItemKey, ref Pub_Class.ClsPub.sExeReturnInfo);
                if (Ds.Tables[0].Rows.Count == 0) return false;
                return GetInfo(Ds);
            }
            catch (Exception E)
            {
                throw E;
            }
        }
        /// <summary>
        /// 根据代码得到资料信息 
        /// </summary>
        /// <param name="sNumber">代码</param>
        /// <returns></returns>
        public override bool GetInfoByNumber(string sNumber)
        {
            try
            {
                // The number match is exact after escaping quotes, and rows of any HStopflag value
                // can be returned.
                DataSet Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + SqlText(sNumber) + "'", MvarItemKey, ref Pub_Class.ClsPub.sExeReturnInfo);
                if (Ds.Tables[0].Rows.Count == 0) return false;
                return GetInfo(Ds);

            }
            catch (Exception E)
            {
                throw E;
            }
        }
        #region GetInfo
        /// <summary>
        /// 取得资料信息
        /// </summary>
        /// <param name="DS">DS</param>
        /// <returns></returns>
        public override bool GetInfo(DataSet DS)
        {
            try
            {
                omodel = new Model.ClsK3_ErpCls_Model();
                // Convert.ToInt64 throws on a DBNull HItemID, and the exception is rethrown to the
                // caller.
                omodel.HItemID = Convert.ToInt64(DS.Tables[0].Rows[0]["HItemID"]);
                // For DBNull, ToString gives an empty string; Trim removes surrounding spaces,
                // e.g. "01  " becomes "01".
                omodel.HNumber = DS.Tables[0].Rows[0]["HNumber"].ToString().Trim();
                omodel.HName = DS.Tables[0].Rows[0]["HName"].ToString().Trim();
                // Only HStopflag goes through isBool; the other columns are converted directly.
                omodel.HStopflag = Pub_Class.ClsPub.isBool(DS.Tables[0].Rows[0]["HStopflag"]);
                omodel.HRemark = DS.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HhgNumber = DS.Tables[0].Rows[0]["HhgNumber"].ToString().Trim();
                omodel.HBarCode = DS.Tables[0].Rows[0]["HBarCode"].ToString().Trim();
                return true;
            }
            catch (Exception E)
            {
                throw E;
            }
        }
        #endregion
}
}
