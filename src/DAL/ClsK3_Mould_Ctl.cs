/*
 * Writes a mould's K3_Mould_Extend record from the public oModel. AddNew opens a transaction and
 * calls DeleteByID with the model's HItemID. It then inserts HItemID, HNumber, HBarCode,
 * HPhaseFlag, HhgNumber and HProcID. It commits on success; on any exception it rolls back and
 * rethrows.
 */
using System;
using System.Windows.Forms;
using SQLHelper;
using Model;
using DBUtility;
namespace DAL
{
  public class ClsK3_Mould_Ctl:ClsGy_Base_Ctl
  {
    public ClsK3_Mould_Model oModel;
    private ClsCN oCn = new ClsCN();
    public ClsK3_Mould_Ctl()
    {
      this.MvarItemKey = "K3_Mould_Extend";
      this.MvarReportTitle = "模具设置";
      oModel = new ClsK3_Mould_Model();
    }
    /// <summary>
    /// Null becomes an empty string and each single quote is doubled, e.g. X'2 becomes X''2, so a
    /// text value stays inside its quotes.
    /// </summary>
    private static string SqlStr(string sValue)
    {
      return sValue == null ? "" : sValue.Replace("'", "''");
    }
    #region AddNew  新增
    public override bool AddNew()
    {
      try
      {
        oCn.BeginTran();
        // DeleteByID runs after BeginTran and before the insert, with the same HItemID; if it
        // throws, the catch rolls back and no insert is attempted.
        this.DeleteByID(oModel.HItemID);
        // HItemID and HProcID go in as bare numbers, HPhaseFlag as 1 or 0, and the three text
        // fields through SqlStr.
        oCn.RunProc("Insert into " + MvarItemKey + "  (HItemID,HNumber,HBarCode,HPhaseFlag,HhgNumber,HProcID)  "
          + "Values("
          + oModel.HItemID
          + ",'" + SqlStr(oModel.HNumber)
          + "','" + SqlStr(oModel.HBarCode)
          + "'," + Convert.ToString(oModel.HPhaseFlag ? 1 : 0)
          + ",'" + SqlStr(oModel.HhgNumber)
          + "'," + oModel.HProcID
          + ")", ref Pub_Class.ClsPub.sExeReturnInfo);
        oCn.Commit();
        return true;
      }
      catch (Exception e)
      {
        oCn.RollBack();
        throw (e);
      }
    }
    #endregion
  }
}
