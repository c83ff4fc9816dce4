/*
 * Stores and loads rows of the OA_EmpMinMessage table (bill type 4528) through the public omodel
 * field. AddBill inserts a row built from omodel, and ModifyBill overwrites the row whose HItemID
 * equals lngBillKey; ShowBill reads that row back into omodel. The two writers run between
 * BeginTran and Commit and report a status text through sReturn. On any exception they put the
 * exception message in sReturn, roll back and rethrow. ShowBill returns false with a not-found
 * text when no row matches.
 */
#region Imports
using System;
using System.Windows.Forms;
using System.Data;
using SQLHelper;
using Model;
using Pub_Class;
using DBUtility;
#endregion
namespace DAL
{
  public class ClsOA_EmpMinMessage:ClsXt_BaseBill 
  {
    public Model.ClsOA_EmpMinMessage omodel=new Model.ClsOA_EmpMinMessage(); 
    public ClsOA_EmpMinMessage()
    {
      this.MvarItemKeySub = "";
      this.MvarItemKeySub2 = "";
      this.MvarItemKeySub3 = "";
      this.MvarItemKeySub4 = "";
      this.MvarItemKey = "OA_EmpMinMessage";
      this.MvarReportTitle = "个人微讯";
      this.BillType = "4528";
      this.HBillSubType = "4528";
    }
    ~ClsOA_EmpMinMessage()
    {
    }

    /// <summary>
    /// Null becomes an empty string and single quotes are doubled, so text fields stay inside their
    /// SQL quotes.
    /// </summary>
    private static string SqlStr(string sValue)
    {
      return sValue == null ? "" : sValue.Replace("'", "''");
    }

    #region 修改单据
    public override bool ModifyBill(long lngBillKey, ref string sReturn)
     {
      try
      {
        oCn.BeginTran();
        // HDate is written through ToShortDateString, so only the date part reaches the database,
        // in the current culture's short format. HBillStatus and both flags are sent as quoted
        // literals, the flags as '1' or '0'.
        oCn.RunProc("UpDate OA_EmpMinMessage set  "
        + " HDate='" + omodel.HDate.ToShortDateString() + "'"
        + ",HSendMan='" + SqlStr(omodel.HSendMan) + "'"
        + ",HReceiveMan='" + SqlStr(omodel.HReceiveMan) + "'"
        + ",HDescription='" + SqlStr(omodel.HDescription) + "'"
        + ",HBillType='" + SqlStr(omodel.HBillType) + "'"
        + ",HBillStatus='" + omodel.HBillStatus
        + "',HReadFlag='" + Convert.ToString(omodel.HReadFlag ? 1 : 0)
        + "',HSystemFlag='" + Convert.ToString(omodel.HSystemFlag ? 1 : 0)
        + "' where HItemID=" + lngBillKey
        );
        // The success text is set before Commit; if Commit throws, the catch overwrites it with
        // the exception message.
        sReturn = "修改单据成功！";
        oCn.Commit();
        return true;
      }
      catch (Exception e)
      {
        sReturn = e.Message;
        oCn.RollBack();
        throw (e);
      }
    }

    #region 增加单据
    public override bool AddBill(ref string sReturn)
    {
      try
      {
        oCn.BeginTran();
        // No HItemID column is supplied. HDate uses the default DateTime string conversion, which
        // keeps the time part, unlike ModifyBill. HBillStatus and the flags are bare numbers here,
        // e.g. true gives 1.
        oCn.RunProc("Insert Into OA_EmpMinMessage   (HDate,HSendMan,HReceiveMan,HDescription,HBillType,HBillStatus,HReadFlag,HSystemFlag)  "
        + "values('" + omodel.HDate
        + "','" + SqlStr(omodel.HSendMan)
        + "','" + SqlStr(omodel.HReceiveMan)
        + "','" + SqlStr(omodel.HDescription)
        + "','" + SqlStr(omodel.HBillType)
        + "'," + omodel.HBillStatus
        + "," + Convert.ToString(omodel.HReadFlag ? 1 : 0)
        + "," + Convert.ToString(omodel.HSystemFlag ? 1 : 0)
        + ") ");
        sReturn = "新增单据成功！";
        oCn.Commit();
        return true;
      }
      catch (Exception e)
      {
        sReturn = e.Message;
        oCn.RollBack();
        throw (e);
      }
    }
    #endregion
    #endregion

    #region 显示单据
    public override bool ShowBill(long lngBillKey, ref string sReturn)
     {
      try
      {
        DataSet ids;
        // The read opens no transaction; lngBillKey is unquoted, e.g. 15 gives Where HItemID=15,
        // and only the first row is used.
        ids = oCn.RunProcReturn("Select * from OA_EmpMinMessage Where HItemID=" + lngBillKey, "OA_EmpMinMessage");
        if (ids.Tables[0].Rows.Count == 0) { sReturn = "单据未找到！"; return false; }

        // Fields are set on the existing omodel rather than on a new instance, so any model field
        // not assigned below keeps the value it had before the call.
        omodel.HDate = ClsPub.isDate(ids.Tables[0].Rows[0]["HDate"]);
        omodel.HBillStatus = ClsPub.isLong(ids.Tables[0].Rows[0]["HBillStatus"]);
        omodel.HBillType = ClsPub.isStrNull(ids.Tables[0].Rows[0]["HBillType"]);
        omodel.HDescription = ClsPub.isStrNull(ids.Tables[0].Rows[0]["HDescription"]);
        omodel.HSendMan = ClsPub.isStrNull(ids.Tables[0].Rows[0]["HSendMan"]);
        omodel.HReceiveMan = ClsPub.isStrNull(ids.Tables[0].Rows[0]["HReceiveMan"]);
        omodel.HReadFlag = ClsPub.isBool(ids.Tables[0].Rows[0]["HReadFlag"]);
        omodel.HSystemFlag = ClsPub.isBool(ids.Tables[0].Rows[0]["HSystemFlag"]);

        sReturn = "显示单据成功！";
        return true;

      }
      catch (Exception e)
      {
        // Because sReturn is a ref parameter, the caller still sees the message after the
        // exception propagates.
        sReturn = e.Message;
        throw e;
      }
    }
    #endregion

  }
}
