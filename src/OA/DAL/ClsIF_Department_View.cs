/*
 * Reads departments from the view h_v_IF_Department into omodel, looking them up either by ID or
 * by code. The constructor sets SQLName to a list of active departments with Chinese column
 * captions, ordered by ID. When a lookup returns a row, GetInfoByID and GetInfoByNumber pass the
 * DataSet to GetInfo, which rebuilds omodel from the first row.
 */
using System;
using System.Data;

namespace DAL
{
    /// <summary>
    /// 部门设置
    /// </summary>
    public class ClsIF_Department_View : DBUtility.ClsGy_Base_View
    {
        // 定义一个 Model 的实例对象
        public Model.ClsGy_Department_Model omodel = new Model.ClsGy_Department_Model();
        private SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();


        public ClsIF_Department_View()
        {   
            MvarReportTitle = "部门设置";
            MvarItemKey = "h_v_IF_Department";
            // HStopflag=0 leaves stopped departments out of the list.
            SQLName = "Select HItemID,HNumber 部门代码,HName 部门 from " + MvarItemKey + " where HStopflag=0 Order by HItemID ";
        }

          public void Dispose()
          {
              // Only tells the garbage collector not to run a finalizer for this object, and
              // releases nothing else here.
              System.GC.SuppressFinalize(this);
        }
        public override bool GetInfoByID(long sItemID)
        {
            try
            {
                DataSet DS = new DataSet();
                // The ID is written inside quotes, e.g. 12 becomes HItemID='12'.
                DS = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID + "'", MvarItemKey, ref  Pub_Class.ClsPub.sExeReturnInfo);
                // Returns false on no match and leaves omodel untouched.
                if (DS.Tables[0].Rows.Count == 0)
                    return false;
                return GetInfo(DS);
            }
            catch (Exception e)
            {
                throw e;
            }
        }

        /// <summary>
        /// 根据编号获取模型的值
        /// </summary>
        /// <param name="sNumber"></param>
        /// <returns></returns>
        public override bool GetInfoByNumber(string sNumber)
        {
            try
            {
                DataSet DS = new DataSet();
                // Single quotes in the code are doubled so the value stays one SQL literal, and a
                // null code gives HNumber=''.
                DS = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + (sNumber == null ? null : sNumber.Replace("'", "''")) + "'", MvarItemKey, ref  Pub_Class.ClsPub.sExeReturnInfo);
                if (DS.Tables[0].Rows.Count == 0)
                    return false;
                return GetInfo(DS);
            }
            catch (Exception e)
            {
                throw e;
            }
        }


        public override bool GetInfo(System.Data.DataSet DS)
        {
            try
            {
                // A new model is built on each call, so no field from an earlier lookup survives.
                // Both callers check that the first table has a row before coming here, and only
                // the ID, code and name are filled.
                omodel = new Model.ClsGy_Department_Model();
                omodel.HItemID = Convert.ToInt64(DS.Tables[0].Rows[0]["HItemID"]);
                omodel.HNumber = DS.Tables[0].Rows[0]["HNumber"].ToString().Trim();
                omodel.HName = DS.Tables[0].Rows[0]["HName"].ToString().Trim();
               
                return true;
            }
            catch (Exception e)
            {
                throw e;
            }
        }

    }
}
