/*
 * Data access for two coded lookup tables and one supplier quote bill, each building SQL text and
 * running it on a ClsCN connection. The two lookup controllers work the same way. The caller fills
 * the public model, and sets HOldNumber before an edit. AddNew or ModifyByID then writes the row
 * and marks its parent row as non-leaf, all in one transaction. HavParentCode checks for a
 * clashing code beforehand, and ClsSup_QuotePriceBill.ShowBill loads one bill header into omodel
 * and its detail rows into DetailColl.
 */
using System;
using System.Collections.Generic;
using Pub_Class;
using System.Data;
using Model;
using SQLHelper;
using DBUtility;

namespace DAL
{
    internal static partial class ClsSqlText
    {
        /// <summary>
        /// 转义 SQL 字符串中的单引号
        /// </summary>
        public static string Quote(string sValue)
        {
            // Doubles each single quote so the value can sit inside a '...' literal, e.g. O'Brien
            // becomes O''Brien; null becomes an empty string, so the column receives '' rather
            // than NULL.
            return sValue == null ? "" : sValue.Replace("'", "''");
        }
    }

    /// <summary>
    /// 类名：ClsGy_CareFor_Ctl
    /// 描述：关怀项目
    /// 时间：2015/09/28
    /// </summary>
    /// 
    public class ClsGy_CareFor_Ctl : ClsGy_Base_Ctl
    {
        /// <summary>
        /// 类名：ClsGy_CareFor_Ctl
        /// 描述：构造函数
        /// 时间：2015/09/28
        /// </summary>
        public ClsGy_CareFor_Ctl()
        {
            // MvarItemKey is also spliced in as the table name of every statement in this class,
            // so it must name a real table.
            MvarItemKey = "Gy_CareFor";   //值与数据库表中相应字段内容需保持一致
            MvarReportTitle = "关怀项目设置";
            oModel = new ClsGy_CareFor_Model();
        }

        /// <summary>
        /// Code the record had before editing; set it before ModifyByID, which passes it with a
        /// trailing dot to h_p_Gy_UpdateNumber. If it is null, Quote turns it into "" and only "."
        /// is passed.
        /// </summary>
        public string HOldNumber;
        /// <summary>
        /// Each controller has its own connection object; BeginTran, Commit and RollBack on it
        /// bracket the statements of every write method.
        /// </summary>
        private SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
        public ClsGy_CareFor_Model oModel = new ClsGy_CareFor_Model();
        /// <summary>
        /// 方法名称：AddNew
        /// 功能描述：新增
        /// 时间：2015/09/28
        /// </summary>
        public override bool AddNew()
        {
            try
            {
                oCn.BeginTran();
                // Text columns are quoted via Quote, while HParentID and HLevel go in as bare
                // numbers and the two flags as 1 or 0; e.g. HEndFlag true and HStopflag false give
                // ",1,0," in the VALUES list.
                oCn.RunProc("Insert into " + MvarItemKey + "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark)"
                + "  Values('" + ClsSqlText.Quote(oModel.HNumber) + "','" + ClsSqlText.Quote(oModel.HName) + "','" + ClsSqlText.Quote(oModel.HHelpCode) + "','" + ClsSqlText.Quote(oModel.HShortNumber) + "'," + oModel.HParentID.ToString() + "," + oModel.HLevel.ToString() + "," + Convert.ToString(oModel.HEndFlag ? 1 : 0) + "," + Convert.ToString(oModel.HStopflag ? 1 : 0) + ",'" + ClsSqlText.Quote(oModel.HRemark) + "')", ref ClsPub.sExeReturnInfo);
                // The parent now has a child, so its HEndflag is cleared; because it shares the
                // transaction with the insert, a failure in either leaves neither applied. With
                // HParentID 0 it only touches a row whose HItemID is 0, if one exists.
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID + "", ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (System.Exception ee)
            {
                // Both statements are undone and the exception goes to the caller, so AddNew never
                // returns false; failure shows up only as an exception.
                oCn.RollBack();
                throw ee;
            }
        }
        /// <summary>
        /// 方法名称：ModifyByID
        /// 功能描述：修改
        /// 时间：2015/09/28
        /// </summary>
        public override bool ModifyByID(long sItemID)
        {
            try
            {
                oCn.BeginTran();
                // The row is picked by the sItemID argument, not by oModel.HItemID, so the two may
                // differ without error.
                oCn.RunProc("Update " + MvarItemKey + " set  HNumber='" + ClsSqlText.Quote(oModel.HNumber) + "',HName='" + ClsSqlText.Quote(oModel.HName) + "',HShortNumber='" + ClsSqlText.Quote(oModel.HShortNumber) + "',HHelpCode='" + ClsSqlText.Quote(oModel.HHelpCode) + "',HLevel=" + oModel.HLevel.ToString() + ",HParentID=" + oModel.HParentID.ToString() + ",HEndflag=" + Convert.ToString(oModel.HEndFlag ? 1 : 0) + ",HStopflag=" + Convert.ToString(oModel.HStopflag ? 1 : 0) + ",HRemark= '" + ClsSqlText.Quote(oModel.HRemark) + "' Where HItemID=" + sItemID + "", ref ClsPub.sExeReturnInfo);
                // E.g. new number 02 and old number 01 give: exec h_p_Gy_UpdateNumber
                // 'Gy_CareFor','02.','01.'; it runs after the row update inside the same
                // transaction.
                oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + ClsSqlText.Quote(oModel.HNumber) + ".','" + ClsSqlText.Quote(HOldNumber) + ".'", ref ClsPub.sExeReturnInfo);
                // Only the parent named in the model is marked non-leaf here; the HEndflag of a
                // parent the row was moved away from is left as it is.
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID + "", ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (System.Exception ee)
            {

                oCn.RollBack();
                throw ee;
            }
        }
        /// <summary>
        /// 方法名称：HavParentCode
        /// 功能描述：编码重复检测
        /// 时间：2015/09/28
        /// </summary>
        public override bool HavParentCode(string sCode, long sItemID)
        {
            DataSet dsTemp;
            try
            {
                // Finds an active row with the same code other than the one being edited; e.g.
                // checking code 01 while editing item 5 matches rows with HNumber '01', HStopflag
                // 0 and HItemID not 5. Stopped rows never count as clashes.
                dsTemp = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + ClsSqlText.Quote(sCode) + "' and HItemID<>" + sItemID + "", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (dsTemp.Tables[0].Rows.Count == 0)
                    return false;
                // Side effect: on a clash oModel.HItemID is overwritten with the first matching
                // row's ID, so callers must not rely on it afterwards as the edited record's ID.
                oModel.HItemID = Convert.ToInt64(dsTemp.Tables[0].Rows[0]["HItemID"]);
                return true;
            }
            catch (Exception ee)
            {
                throw ee;
            }
        }
    }

    /// <summary>
    /// Controller with the same flow as ClsGy_CareFor_Ctl, for a table that also stores
    /// HEnglishName.
    /// </summary>
    public class ClsGy_ApproveLev_Ctl : ClsGy_Base_Ctl
    {
        /// <summary>
        /// 类名：ClsGy_ApproveLev_Ctl
        /// 描述：构造函数
        /// 时间：2016/1/21
        /// </summary>
        public ClsGy_ApproveLev_Ctl()
        {
            MvarItemKey = "Gy_ApproveLev";   //值与数据库表中相应字段内容需保持一致
            MvarReportTitle = "满意度";
            oModel = new ClsGy_ApproveLev_Model();
        }
        private SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
        public Model.ClsGy_ApproveLev_Model oModel = new ClsGy_ApproveLev_Model();
        /// <summary>
        /// Must hold the pre-edit code before ModifyByID, as in ClsGy_CareFor_Ctl.
        /// </summary>
        public string HOldNumber;
        public override bool AddNew()
        {
            try
            {
                oCn.BeginTran();
                // Same insert as in ClsGy_CareFor_Ctl, plus HEnglishName appended as the last
                // column.
                oCn.RunProc("Insert into " + MvarItemKey + "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark,HEnglishName)"
                + "  Values('" + ClsSqlText.Quote(oModel.HNumber) + "','" + ClsSqlText.Quote(oModel.HName) + "','" + ClsSqlText.Quote(oModel.HHelpCode) + "','" + ClsSqlText.Quote(oModel.HShortNumber) + "'," + oModel.HParentID.ToString() + "," + oModel.HLevel.ToString() + "," + Convert.ToString(oModel.HEndFlag ? 1 : 0) + "," + Convert.ToString(oModel.HStopflag ? 1 : 0) + ",'" + ClsSqlText.Quote(oModel.HRemark) + "','" + ClsSqlText.Quote(oModel.HEnglishName) + "')", ref ClsPub.sExeReturnInfo);
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID + "", ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (System.Exception ee)
            {
                oCn.RollBack();
                throw ee;
            }
        }
        /// <summary>
        /// 方法名称：ModifyByID
        /// 功能描述：修改
        /// 时间：2015/09/28
        /// </summary>
        public override bool ModifyByID(long sItemID)
        {
            try
            {
                oCn.BeginTran();
                oCn.RunProc("Update " + MvarItemKey + " set  HNumber='" + ClsSqlText.Quote(oModel.HNumber) + "',HName='" + ClsSqlText.Quote(oModel.HName) + "',HShortNumber='" + ClsSqlText.Quote(oModel.HShortNumber) + "',HHelpCode='" + ClsSqlText.Quote(oModel.HHelpCode) + "',HLevel=" + oModel.HLevel.ToString() + ",HParentID=" + oModel.HParentID.ToString() + ",HEndflag=" + Convert.ToString(oModel.HEndFlag ? 1 : 0) + ",HStopflag=" + Convert.ToString(oModel.HStopflag ? 1 : 0) + ",HEnglishName='" + ClsSqlText.Quote(oModel.HEnglishName) + "',HRemark= '" + ClsSqlText.Quote(oModel.HRemark) + "' Where HItemID=" + sItemID + "", ref ClsPub.sExeReturnInfo);
                // Passes the new and old codes each with a trailing dot, inside the same
                // transaction as the row update.
                oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + ClsSqlText.Quote(oModel.HNumber) + ".','" + ClsSqlText.Quote(HOldNumber) + ".'", ref ClsPub.sExeReturnInfo);
                oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID + "", ref ClsPub.sExeReturnInfo);
                oCn.Commit();
                return true;
            }
            catch (System.Exception ee)
            {
                oCn.RollBack();
                throw ee;
            }
        }
        /// <summary>
        /// 方法名称：HavParentCode
        /// 功能描述：编码重复检测
        /// 时间：2015/09/28
        /// </summary>
        public override bool HavParentCode(string sCode, long sItemID)
        {
            DataSet dsTemp;
            try
            {
                // Same clash rule as in ClsGy_CareFor_Ctl: active rows only, excluding sItemID,
                // and a match overwrites oModel.HItemID.
                dsTemp = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + ClsSqlText.Quote(sCode) + "' and HItemID<>" + sItemID + "", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (dsTemp.Tables[0].Rows.Count == 0)
                    return false;
                oModel.HItemID = Convert.ToInt64(dsTemp.Tables[0].Rows[0]["HItemID"]);
                return true;
            }
            catch (Exception ee)
            {
                throw ee;
            }
        }
    }
    /// <summary>
    /// Header-and-detail bill whose header goes into omodel and whose lines go into DetailColl.
    /// </summary>
    public class ClsSup_QuotePriceBill : ClsXt_BaseBill
    {
        public ClsSup_QuotePriceBill()
        {
            // View names used for web display, next to the detail table name; the three extra
            // detail slots are empty, so this bill has one detail table.
            MvarItemKeyForWeb = "h_v_Sup_QuotePriceBillMain_ForWeb";   //值与数据库表中相应字段内容需保持一致
            MvarItemKeySubForWeb = "h_v_Sup_QuotePriceBillSub_ForWeb";
            MvarItemKeySub = "Sup_QuotePriceBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";


            MvarItemKey = "Sup_QuotePriceBillMain";
            MvarReportTitle = "供应商报价单";
            BillType = "1507";
            HBillSubType = "1507";
        }
        public Model.ClsSup_QuotePriceBillMain omodel = new ClsSup_QuotePriceBillMain();
        public List<ClsSup_QuotePriceBillSub> DetailColl = new List<ClsSup_QuotePriceBillSub>();
        public List<ClsSup_QuotePriceBillSub> DetailColl_Source = new List<ClsSup_QuotePriceBillSub>();
        /// <summary>
        /// Only drops the reference to the detail list when the object is finalized.
        /// </summary>
        ~ClsSup_QuotePriceBill()
        {
            DetailColl = null;
        }
        /// <summary>
        /// 方法名称：ShowBill
        /// 功能描述：显示单据
        /// 时间：2016/1/26
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                DataSet dsTemp;
                // The key is spliced in as a bare number; the header is read with a plain select
                // from Sup_QuotePriceBillMain, not from the web view.
                dsTemp = oCn.RunProcReturn("Select * from Sup_QuotePriceBillMain Where HInterID=" + lngBillKey.ToString(), "Sup_QuotePriceBillMain");
                if (dsTemp.Tables[0].Rows.Count == 0)
                {
                    // Returning here leaves omodel and DetailColl unchanged, so they may still
                    // hold a previously shown bill.
                    sReturn = "单据未找到！";
                    return false;
                }
                omodel.HYear = ClsPub.isLong(dsTemp.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(dsTemp.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(dsTemp.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(dsTemp.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = ClsPub.isLong(dsTemp.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(dsTemp.Tables[0].Rows[0]["HDate"]);
                // DBNull.ToString() yields an empty string, so missing text columns read with
                // ToString().Trim() become "" rather than failing.
                omodel.HBillNo = dsTemp.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(dsTemp.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = ClsPub.isLong(dsTemp.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(dsTemp.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(dsTemp.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = dsTemp.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HBackDate = dsTemp.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = dsTemp.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = dsTemp.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = dsTemp.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HMaker = dsTemp.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = dsTemp.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = dsTemp.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = dsTemp.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCloseDate = dsTemp.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = dsTemp.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HCloseType = ClsPub.isBool(dsTemp.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = dsTemp.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = dsTemp.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();

                omodel.HSupID = ClsPub.isLong(dsTemp.Tables[0].Rows[0]["HSupID"]);
                omodel.HQuoteEmp = ClsPub.isStrNull(dsTemp.Tables[0].Rows[0]["HQuoteEmp"]);
                omodel.HQuoteDept = ClsPub.isStrNull(dsTemp.Tables[0].Rows[0]["HQuoteDept"]);
                omodel.HBeginDate = ClsPub.isStrNull(dsTemp.Tables[0].Rows[0]["HBeginDate"]);
                omodel.HEndDate = ClsPub.isStrNull(dsTemp.Tables[0].Rows[0]["HEndDate"]);
                omodel.HPayConditionID = ClsPub.isLong(dsTemp.Tables[0].Rows[0]["HPayConditionID"]);
                omodel.HCurID = ClsPub.isLong(dsTemp.Tables[0].Rows[0]["HCurID"]);
                omodel.HExplanation = ClsPub.isStrNull(dsTemp.Tables[0].Rows[0]["HExplanation"]);
                omodel.HInnerBillNo = ClsPub.isStrNull(dsTemp.Tables[0].Rows[0]["HInnerBillNo"]);
                // Lines are matched by the same HInterID with no ORDER BY, so DetailColl follows
                // whatever row order the database returns.
                DataSet ds = oCn.RunProcReturn("Select * from Sup_QuotePriceBillSub Where HInterID=" + lngBillKey.ToString(), "Sup_QuotePriceBillSub");
                // Cleared only after the header was found, so stale lines from an earlier bill are
                // removed before the new ones are added; a bill with no lines ends with an empty
                // list.
                DetailColl.Clear();

                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    ClsSup_QuotePriceBillSub omodelSub = new ClsSup_QuotePriceBillSub();
                    omodelSub.HInterID = ClsPub.isLong(ds.Tables[0].Rows[i]["HInterID"]);
                    omodelSub.HEntryID = ClsPub.isLong(ds.Tables[0].Rows[i]["HEntryID"]);
                    omodelSub.HSourceInterID = ClsPub.isLong(ds.Tables[0].Rows[i]["HSourceInterID"]);
                    omodelSub.HSourceEntryID = ClsPub.isLong(ds.Tables[0].Rows[i]["HSourceEntryID"]);
                    omodelSub.HSourceBillType = ds.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    omodelSub.HSourceBillNo = ds.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    omodelSub.HRelationQty = ClsPub.isDoule(ds.Tables[0].Rows[i]["HRelationQty"]);
                    omodelSub.HRelationMoney = ClsPub.isDoule(ds.Tables[0].Rows[i]["HRelationMoney"]);
                    omodelSub.HCloseMan = ClsPub.isStrNull(ds.Tables[0].Rows[i]["HCloseMan"]);
                    omodelSub.HCloseType = ClsPub.isBool(ds.Tables[0].Rows[i]["HCloseType"]);
                    omodelSub.HEntryCloseDate = ClsPub.isDate(ds.Tables[0].Rows[i]["HEntryCloseDate"]);
                    omodelSub.HRemark = ds.Tables[0].Rows[i]["HRemark"].ToString().Trim();

                    omodelSub.HMaterID = ClsPub.isLong(ds.Tables[0].Rows[i]["HMaterID"]);
                    omodelSub.HUnitID = ClsPub.isLong(ds.Tables[0].Rows[i]["HUnitID"]);
                    omodelSub.HQty = ClsPub.isDoule(ds.Tables[0].Rows[i]["HQty"]);
                    omodelSub.HPrice = ClsPub.isDoule(ds.Tables[0].Rows[i]["HPrice"]);
                    omodelSub.HMoney = ClsPub.isDoule(ds.Tables[0].Rows[i]["HMoney"]);
                    // The tax rate is read with isSingle, while the other amounts go through
                    // isDoule.
                    omodelSub.HTaxRate = ClsPub.isSingle(ds.Tables[0].Rows[i]["HTaxRate"]);
                    omodelSub.HTaxMoney = ClsPub.isDoule(ds.Tables[0].Rows[i]["HTaxMoney"]);
                    omodelSub.HlineTotal = ClsPub.isDoule(ds.Tables[0].Rows[i]["HlineTotal"]);
                    omodelSub.HlineTotalBB = ClsPub.isDoule(ds.Tables[0].Rows[i]["HlineTotalBB"]);
                    omodelSub.HDate = ClsPub.isStrNull(ds.Tables[0].Rows[i]["HDate"]);
                    omodelSub.HTaxPrice = ClsPub.isDoule(ds.Tables[0].Rows[i]["HTaxPrice"]);
                    omodelSub.HBagType = ClsPub.isStrNull(ds.Tables[0].Rows[i]["HBagType"]);
                    omodelSub.HCarryType = ClsPub.isStrNull(ds.Tables[0].Rows[i]["HCarryType"]);
                    omodelSub.HAddress = ClsPub.isStrNull(ds.Tables[0].Rows[i]["HAddress"]);
                    DetailColl.Add(omodelSub);
                }
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ee)
            {
                // sReturn is a ref parameter, so the caller sees the error message even though the
                // exception is rethrown.
                sReturn = ee.Message;
                throw ee;
            }
        }

    }
}
