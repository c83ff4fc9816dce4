/*
 * Loads one record of the Gy_Dealer table into the public omodel field, looked up either by
 * HItemID or by HNumber. Both lookups build a Select * query, run it through oCn.RunProcReturn and
 * return false when no row comes back. Otherwise they pass the DataSet to GetInfo, which copies
 * the first row's columns into a new ClsGy_Dealer_Model. Callers should read omodel only after a
 * true return.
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
  public class ClsGy_Dealer_View:ClsGy_Base_View
  {
    public ClsGy_Dealer_Model omodel = new ClsGy_Dealer_Model();
    private ClsCN oCn = new ClsCN();
    public ClsGy_Dealer_View()
    {
      this.MvarReportTitle = "经销商设置";
      this.MvarItemKey = "Gy_Dealer";
      // The list query returns only rows whose HStopflag is 0, ordered by HItemID, with the code
      // and name columns renamed through aliases.
      this.SQLName = "Select HItemID,HNumber 经销商代码,HName 经销商 from Gy_Dealer where HStopflag=0 Order by HItemID ";
    }
    #region Dispose
    /// <summary>
    /// The new modifier hides the base Dispose rather than overriding it, so a call made through a
    /// ClsGy_Base_View reference runs the base method instead; this version only suppresses
    /// finalization.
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
        // The id goes in as a quoted literal: 42 gives Where HItemID='42'. MvarItemKey is used
        // both as the table name in the SQL and as the name of the returned DataTable.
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
        // A null number is searched as an empty string, and each single quote is doubled so the
        // value stays one SQL literal: AB'1 becomes 'AB''1'.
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
        // A fresh model is built on every load, so a caller still holding the previous omodel
        // reference keeps the old values. Only Rows[0] is read; any further matching rows are
        // ignored.
        omodel = new ClsGy_Dealer_Model();
        omodel.HItemID = Pub_Class.ClsPub.isLong(Ds.Tables[0].Rows[0]["HItemID"]);
        omodel.HNumber = Pub_Class.ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HNumber"]);
        omodel.HName = Pub_Class.ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HName"]);
        omodel.HShortNumber = Pub_Class.ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HShortNumber"]);
        omodel.HParentID = Pub_Class.ClsPub.isLong(Ds.Tables[0].Rows[0]["HParentID"]);
        omodel.HLevel = Pub_Class.ClsPub.isLong(Ds.Tables[0].Rows[0]["HLevel"]);
        omodel.HEndFlag = Pub_Class.ClsPub.isBool(Ds.Tables[0].Rows[0]["HEndFlag"]);
        omodel.HStopflag = Pub_Class.ClsPub.isBool(Ds.Tables[0].Rows[0]["HStopflag"]);
        omodel.HRemark = Pub_Class.ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HRemark"]);
        omodel.HHelpCode = Pub_Class.ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HHelpCode"]);
        omodel.HOfficeID = Pub_Class.ClsPub.isLong(Ds.Tables[0].Rows[0]["HOfficeID"]);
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
