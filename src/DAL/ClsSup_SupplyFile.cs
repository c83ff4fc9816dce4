/*
 * Loads a bill of type 3311. Its header comes from Sup_SupplyFileMain into omodel, and its detail
 * rows from Sup_SupplyFileSub into DetailColl, both matched on HInterID = lngBillKey. ShowBill
 * runs the header query first and returns false with a not-found text if nothing matches.
 * Otherwise it copies the header columns, runs the detail query, clears DetailColl and appends one
 * ClsSup_SupplyFileSub per returned row. The constructor sets the table names, view names and bill
 * type on the inherited fields.
 */
#region Imports
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;
using SQLHelper;
using Model;
using DBUtility;
#endregion
namespace DAL
{
  public class ClsSup_SupplyFile:ClsXt_BaseBill 
  {
    public Model.ClsSup_SupplyFileMain omodel = new Model.ClsSup_SupplyFileMain();
    /// <summary>
    /// Holds the detail rows of the bill last loaded by ShowBill, which clears and refills it.
    /// </summary>
    public List<ClsSup_SupplyFileSub> DetailColl = new List<ClsSup_SupplyFileSub>();
    public List<ClsSup_SupplyFileSub> DetailColl_Source = new List<ClsSup_SupplyFileSub>();
    public ClsSup_SupplyFile()
    {
      // MvarItemKey names the header table and MvarItemKeySub the detail table; the ForWeb fields
      // name separate views, and the Sub2 to Sub4 slots are set to empty strings.
      this.MvarItemKeyForWeb = "h_v_Sup_SupplyFileMain_ForWeb";
      this.MvarItemKeySubForWeb = "h_v_Sup_SupplyFileSub_ForWeb";
      this.MvarItemKeySub = "Sup_SupplyFileSub";
      this.MvarItemKeySub2 = "";
      this.MvarItemKeySub3 = "";
      this.MvarItemKeySub4 = "";
      this.MvarItemKey = "Sup_SupplyFileMain";
      this.MvarReportTitle = "供应商档案";
      this.BillType = "3311";
      this.HBillSubType = "3311";
    }
    ~ClsSup_SupplyFile()
    {
      // Drops the reference to the detail list during finalization; DetailColl_Source is not
      // touched.
      this.DetailColl = null;
    }

    #region 显示单据
    public override bool ShowBill(long lngBillKey, ref string sReturn)
     {
      try
      {
        DataSet ids;
        // lngBillKey goes in unquoted, e.g. 1005 gives Where HInterID=1005; only Rows[0] of the
        // header result is mapped.
        ids = oCn.RunProcReturn("Select * from Sup_SupplyFileMain Where HInterID=" + lngBillKey, "Sup_SupplyFileMain");
        if (ids.Tables[0].Rows.Count == 0) { sReturn = "单据未找到！"; return false; }
        #region omodel
        // Header fields are assigned onto the existing omodel, not a fresh instance, so fields not
        // listed here keep earlier values. Numeric and flag columns and HDate go through ClsPub
        // converters. Most other date columns, such as HCheckDate, HMakeDate and HCloseDate, are
        // kept as trimmed text, and a DBNull column reads as an empty string through ToString.
        omodel.HYear = Pub_Class.ClsPub.isLong(ids.Tables[0].Rows[0]["HYear"]);
        omodel.HPeriod = Pub_Class.ClsPub.isLong(ids.Tables[0].Rows[0]["HPeriod"]);
        omodel.HBillType = Pub_Class.ClsPub.isStrNull(ids.Tables[0].Rows[0]["HBillType"]);
        omodel.HBillSubType = Pub_Class.ClsPub.isStrNull(ids.Tables[0].Rows[0]["HBillSubType"]);
        omodel.HInterID = Pub_Class.ClsPub.isLong(ids.Tables[0].Rows[0]["HInterID"]);
        omodel.HDate = Pub_Class.ClsPub.isDate(ids.Tables[0].Rows[0]["HDate"]);
        // HBillNo and the person and date columns that follow are kept as text, trimmed of
        // surrounding spaces.
        omodel.HBillNo = ids.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
        omodel.HBillStatus = Pub_Class.ClsPub.isInt(ids.Tables[0].Rows[0]["HBillStatus"]);
        omodel.HCheckItemNowID = Pub_Class.ClsPub.isLong(ids.Tables[0].Rows[0]["HCheckItemNowID"]);
        omodel.HCheckItemNextID = Pub_Class.ClsPub.isLong(ids.Tables[0].Rows[0]["HCheckItemNextID"]);
        omodel.HCheckFlowID = Pub_Class.ClsPub.isLong(ids.Tables[0].Rows[0]["HCheckFlowID"]);
        omodel.HRemark = ids.Tables[0].Rows[0]["HRemark"].ToString().Trim();
        omodel.HBackDate = ids.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
        omodel.HBacker = ids.Tables[0].Rows[0]["HBacker"].ToString().Trim();
        omodel.HCheckDate = ids.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
        omodel.HChecker = ids.Tables[0].Rows[0]["HChecker"].ToString().Trim();
        omodel.HMaker = ids.Tables[0].Rows[0]["HMaker"].ToString().Trim();
        omodel.HMakeDate = ids.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
        omodel.HUpDateDate = ids.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
        omodel.HUpDater = ids.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
        omodel.HCloseDate = ids.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
        omodel.HCloseMan = ids.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
        omodel.HCloseType = Pub_Class.ClsPub.isBool(ids.Tables[0].Rows[0]["HCloseType"]);
        omodel.HDeleteDate = ids.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
        omodel.HDeleteMan = ids.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
        omodel.HNumber = ids.Tables[0].Rows[0]["HNumber"].ToString().Trim();
        omodel.HName = ids.Tables[0].Rows[0]["HName"].ToString().Trim();
        omodel.HHelpCode = ids.Tables[0].Rows[0]["HHelpCode"].ToString().Trim();
        omodel.HShortName = ids.Tables[0].Rows[0]["HShortName"].ToString().Trim();
        omodel.HCheckStatus = ids.Tables[0].Rows[0]["HCheckStatus"].ToString().Trim();
        omodel.HFoundDate = ids.Tables[0].Rows[0]["HFoundDate"].ToString().Trim();
        omodel.HSupStatusID = ids.Tables[0].Rows[0]["HSupStatusID"].ToString().Trim();
        omodel.HComScopeID = ids.Tables[0].Rows[0]["HComScopeID"].ToString().Trim();
        omodel.HComKindID = ids.Tables[0].Rows[0]["HComKindID"].ToString().Trim();
        omodel.HComTypeID = ids.Tables[0].Rows[0]["HComTypeID"].ToString().Trim();
        omodel.HComSortID = ids.Tables[0].Rows[0]["HComSortID"].ToString().Trim();
        omodel.HSupSortID = ids.Tables[0].Rows[0]["HSupSortID"].ToString().Trim();
        omodel.HSupTypeID = ids.Tables[0].Rows[0]["HSupTypeID"].ToString().Trim();
        omodel.HLawMan = ids.Tables[0].Rows[0]["HLawMan"].ToString().Trim();
        omodel.HLinkMan = ids.Tables[0].Rows[0]["HLinkMan"].ToString().Trim();
        omodel.HLinkPhone = ids.Tables[0].Rows[0]["HLinkPhone"].ToString().Trim();
        omodel.HFax = ids.Tables[0].Rows[0]["HFax"].ToString().Trim();
        // HBankroll is kept as trimmed text, not converted to a number.
        omodel.HBankroll = ids.Tables[0].Rows[0]["HBankroll"].ToString().Trim();
	      omodel.HBookNo = ids.Tables[0].Rows[0]["HBookNo"].ToString().Trim();
		    // HComTradeID, HDeptID, HManagerID and HEmpCount are converted to long, while the
		    // neighbouring location and company fields stay text.
		    omodel.HComTradeID = Pub_Class.ClsPub.isLong(ids.Tables[0].Rows[0]["HComTradeID"]);
		    omodel.HCountry = ids.Tables[0].Rows[0]["HCountry"].ToString().Trim();
		    omodel.HProvince = ids.Tables[0].Rows[0]["HProvince"].ToString().Trim();
		    omodel.HCity = ids.Tables[0].Rows[0]["HCity"].ToString().Trim();
		    omodel.HDeptID = Pub_Class.ClsPub.isLong(ids.Tables[0].Rows[0]["HDeptID"]);
		    omodel.HManagerID = Pub_Class.ClsPub.isLong(ids.Tables[0].Rows[0]["HManagerID"]);
		    omodel.HBookDate = ids.Tables[0].Rows[0]["HBookDate"].ToString().Trim();
		    omodel.HCheckDate = ids.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
		    omodel.HBeginDate = ids.Tables[0].Rows[0]["HBeginDate"].ToString().Trim();
		    omodel.HEndDate = ids.Tables[0].Rows[0]["HEndDate"].ToString().Trim();
		    omodel.HBrand = ids.Tables[0].Rows[0]["HBrand"].ToString().Trim();
		    omodel.HEmpCount = Pub_Class.ClsPub.isLong(ids.Tables[0].Rows[0]["HEmpCount"]);
		    omodel.HTaxNo = ids.Tables[0].Rows[0]["HTaxNo"].ToString().Trim();
		    // HTaxRate is read through isSingle, while the detail quantities and amounts below use
		    // isDoule.
		    omodel.HTaxRate = Pub_Class.ClsPub.isSingle(ids.Tables[0].Rows[0]["HTaxRate"]);
		    omodel.HPostNo = ids.Tables[0].Rows[0]["HPostNo"].ToString().Trim();
		    omodel.HComAddress = ids.Tables[0].Rows[0]["HComAddress"].ToString().Trim();
		    omodel.HBankName = ids.Tables[0].Rows[0]["HBankName"].ToString().Trim();
        omodel.HBankAccNo = ids.Tables[0].Rows[0]["HBankAccNo"].ToString().Trim();
        omodel.HSellBound = ids.Tables[0].Rows[0]["HSellBound"].ToString().Trim();
        // HSupID is the last header field mapped before the detail query runs.
        omodel.HSupID = Pub_Class.ClsPub.isLong(ids.Tables[0].Rows[0]["HSupID"]);

        #endregion
        
        // The ids variable is reused for the detail query. If this query throws, omodel already
        // holds the new header while DetailColl still holds the previous bill's rows, because
        // Clear runs only after the query returns.
        ids = oCn.RunProcReturn("Select * from Sup_SupplyFileSub Where HInterID=" + lngBillKey, "Sup_SupplyFileSub");
        // Clearing first keeps rows of a previously shown bill out of the list; a bill with no
        // detail rows ends with an empty DetailColl, and ShowBill still returns true.
        DetailColl.Clear();
        // One new sub model per row, appended in the order the rows come back: three rows for
        // HInterID 1005 give DetailColl.Count == 3.
        for (int i = 0; i < ids.Tables[0].Rows.Count; i++)
        {
          Model.ClsSup_SupplyFileSub omodelSub = new Model.ClsSup_SupplyFileSub();
          omodelSub.HInterID = Pub_Class.ClsPub.isLong(ids.Tables[0].Rows[i]["HInterID"]);
          omodelSub.HEntryID = Pub_Class.ClsPub.isLong(ids.Tables[0].Rows[i]["HEntryID"]);
          // The HSource columns are copied as stored; the ids are converted to long and the bill
          // type and number are kept as trimmed text.
          omodelSub.HSourceInterID = Pub_Class.ClsPub.isLong(ids.Tables[0].Rows[i]["HSourceInterID"]);
          omodelSub.HSourceEntryID = Pub_Class.ClsPub.isLong(ids.Tables[0].Rows[i]["HSourceEntryID"]);
          omodelSub.HSourceBillType = ids.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
          omodelSub.HSourceBillNo = ids.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
          // Quantity and amount are read as double through isDoule.
          omodelSub.HRelationQty = Pub_Class.ClsPub.isDoule(ids.Tables[0].Rows[i]["HRelationQty"]);
          omodelSub.HRelationMoney = Pub_Class.ClsPub.isDoule(ids.Tables[0].Rows[i]["HRelationMoney"]);
          omodelSub.HCloseMan = Pub_Class.ClsPub.isStrNull(ids.Tables[0].Rows[i]["HCloseMan"]);
          omodelSub.HCloseType = Pub_Class.ClsPub.isBool(ids.Tables[0].Rows[i]["HCloseType"]);
          omodelSub.HRemark = ids.Tables[0].Rows[i]["HRemark"].ToString().Trim();
          DetailColl.Add(omodelSub);
        }
        // Success is reported only after both the header and every detail row have been copied.
        sReturn = "显示单据成功！";
        return true;

      }
      catch (Exception  e)
      {
        // sReturn is a ref parameter, so the message set here stays visible to a caller that
        // catches the rethrown exception.
        sReturn = e.Message;
        throw e;
      }
    }
    #endregion
  }
}
