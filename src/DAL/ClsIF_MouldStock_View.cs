/*
 * Loads one row of the h_v_IF_MouldStock source into the public omodel field, found by HItemID or
 * by HNumber. Each lookup returns false on an empty result; otherwise it hands the DataSet to
 * GetInfo, which builds a new ClsGy_MouldStock_Model from the first row.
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
  public class ClsIF_MouldStock_View:ClsGy_Base_View 
  {
    public ClsGy_MouldStock_Model omodel = new ClsGy_MouldStock_Model();
    private ClsCN oCn = new ClsCN();
    public ClsIF_MouldStock_View()
    {
      this.MvarReportTitle = "仓库设置";
      this.MvarItemKey = "h_v_IF_MouldStock";
      // Lists only rows with HStopflag=0, ordered by HItemID, with the code and name columns
      // aliased.
      this.SQLName = "Select HItemID,HNumber 模具仓位代码,HName 模具仓位名称 from h_v_IF_MouldStock where HStopflag=0 Order by HItemID ";
    }
    #region Dispose
    /// <summary>
    /// Hides the base Dispose with new, so calls through a base-typed reference do not reach it; it
    /// only suppresses finalization.
    /// </summary>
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
        // The numeric id is quoted as text, e.g. 7 gives Where HItemID='7'.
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
        // Null becomes an empty string, and quotes are doubled so the number cannot end the
        // literal early.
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
    public override bool GetInfo(DataSet Ds)
    {
      try
      {
        // Only HItemID, HNumber and HName are copied; every other model field keeps its default
        // value from the new instance.
        omodel = new ClsGy_MouldStock_Model();
        omodel.HItemID = Pub_Class.ClsPub.isLong(Ds.Tables[0].Rows[0]["HItemID"]);
        omodel.HNumber = Pub_Class.ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HNumber"]);
        omodel.HName = Pub_Class.ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HName"]);
        return true;
      }
      catch (Exception e)
      {
        throw e;
      }
    }
    #endregion
  }
}
