/*
 * Loads one row of the h_v_K3_MaterGroup view into the public omodel field, found by HItemID or by
 * HNumber. Both lookups return false when the query yields no rows and otherwise call GetInfo,
 * which fills a new ClsK3_MaterGroup_Model from the first row. The list query in SQLName offers
 * only rows that are not stopped and whose HEndFlag is non-zero.
 */
#region Imports
using System;
using System.Data;
using System.Windows.Forms;
using SQLHelper;
using Model;
using DBUtility;
#endregion
namespace DAL
{
  #region (-)ClsK3_MaterGroup_View--物料上级组
  public class ClsK3_MaterGroup_View:ClsGy_Base_View 
  {
    public ClsK3_MaterGroup_Model omodel = new ClsK3_MaterGroup_Model();
    private ClsCN oCn = new ClsCN();
    public ClsK3_MaterGroup_View()
    {
      this.MvarReportTitle = "物料上级组";
      this.MvarItemKey = "h_v_K3_MaterGroup";
      // Unlike a plain listing by id, this one keeps only rows with HEndFlag<>0 and sorts them by
      // HNumber.
      this.SQLName = "Select HItemID,HNumber 上级组代码,HName 上级组 from h_v_K3_MaterGroup where HStopflag=0 and HEndFlag<>0 Order by HNumber ";
    }
    #region Dispose
    public new void Dispose()
    {
      GC.SuppressFinalize(this);
    }
    #endregion
    #region GetInfoByID
    public override bool GetInfoByID(long sItemID)
    {
      try
      {
        DataSet ids;
        // The id is written as a quoted literal, e.g. 12 gives Where HItemID='12'; the view name
        // doubles as the DataTable name.
        ids = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID + "'", MvarItemKey, ref Pub_Class.ClsPub.sExeReturnInfo);
        if (ids.Tables[0].Rows.Count == 0) return false;
        return GetInfo(ids);
      }
      catch (Exception e)
      {
        throw e;
      }
    }
    #endregion
    #region GetInfoByNumber
    public override bool GetInfoByNumber(string sNumber)
    {
      try
      {
        DataSet ids;
        // Null is treated as empty and single quotes are doubled before the number is placed
        // inside quotes.
        ids = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + (sNumber ?? "").Replace("'", "''") + "'", MvarItemKey, ref Pub_Class.ClsPub.sExeReturnInfo);
        if (ids.Tables[0].Rows.Count == 0) return false;
        return GetInfo(ids);
      }
      catch (Exception e)
      {
        throw e;
      }
    }
    #endregion
    #region GetInfo
    public override bool GetInfo(DataSet DS)
    {
      try
      {
        // A new instance replaces omodel on each load, and only Rows[0] is mapped.
        omodel = new ClsK3_MaterGroup_Model();
        // Convert.ToInt64 throws InvalidCastException when HItemID is DBNull, and the catch
        // rethrows it. The string columns use ToString().Trim(), which turns DBNull into an empty
        // string.
        omodel.HItemID = Convert.ToInt64(DS.Tables[0].Rows[0]["HItemID"]);
        omodel.HNumber = DS.Tables[0].Rows[0]["HNumber"].ToString().Trim();
        omodel.HName = DS.Tables[0].Rows[0]["HName"].ToString().Trim();
        omodel.HStopflag = Pub_Class.ClsPub.isBool(DS.Tables[0].Rows[0]["HStopflag"]);
        omodel.HRemark = DS.Tables[0].Rows[0]["HRemark"].ToString().Trim();
        omodel.HhgNumber = DS.Tables[0].Rows[0]["HhgNumber"].ToString().Trim();
        omodel.HBarCode = DS.Tables[0].Rows[0]["HBarCode"].ToString().Trim();
        return true;
      }
      catch (Exception e)
      {
        throw e;
      }
    }
    #endregion

  }
  #endregion
}
