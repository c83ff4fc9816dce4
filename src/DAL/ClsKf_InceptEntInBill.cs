/*
 * Loads one 受托加工入库单 (bill type 1212) from the Kf_ICStockBillMain and Kf_ICStockBillSub tables into
 * an in-memory header and detail list. The constructor sets the permission table keys, report
 * title and type codes on inherited base-bill state. ShowBill reads the header row whose HInterID
 * matches the key into omodel, then rebuilds DetailColl from every sub-table row with that same
 * HInterID. Both fields are reused across calls, so callers should read them only after ShowBill
 * returns true.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DBUtility;
using SQLHelper;
using System.Data;
using System.Windows.Forms;
using Pub_Class;
using Model;

namespace DAL
{
    /// <summary>
    /// Bill object for the entrusted-processing inbound bill. It uses the oCn connection and
    /// bill-type fields that it does not declare itself, and overrides ShowBill from
    /// ClsXt_BaseBill.
    /// </summary>
    public class ClsKf_InceptEntInBill : ClsXt_BaseBill
    {
        #region 公共变量的定义
        /// <summary>
        /// Header of the currently loaded bill. ShowBill overwrites the fields of this single
        /// instance in place and never replaces it with a new object.
        /// </summary>
        public ClsKf_InceptEntInBillMain omodel = new ClsKf_InceptEntInBillMain();
        /// <summary>
        /// Detail lines of the currently loaded bill, one per Kf_ICStockBillSub row, cleared and
        /// refilled by ShowBill.
        /// </summary>
        public List<ClsKf_InceptEntInBillSub> DetailColl = new List<ClsKf_InceptEntInBillSub>();
        #endregion

        #region 构造、析构函数
        /// <summary>
        /// Sets the keys used by the inherited permission checks, plus the type codes for this
        /// bill. BillType and HBillSubType are both 1212, and only the first sub-table key is
        /// filled while the other three stay empty.
        /// </summary>
        public ClsKf_InceptEntInBill()
        {
            MvarItemKeySub = "Kf_ICStockBillSub";//按钮权限对应的单据子表
            MvarItemKeySub2 = "";        //按钮权限对应的单据子表2(第一个子表)
            MvarItemKeySub3 = "";        //按钮权限对应的单据子表3(第二个子表)
            MvarItemKeySub4 = "";        //按钮权限对应的单据子表4(第三个子表)

            MvarItemKey = "Kf_ICStockBillMain";  //按钮权限对应的单据主表

            MvarReportTitle = "受托加工入库单";
            BillType = "1212";
            HBillSubType = "1212";
        }
        ~ClsKf_InceptEntInBill()
        {
            DetailColl = null;
        }
        #endregion


        #region 显示单据信息
        /// <summary>
        /// 显示单据信息
        /// </summary>
        /// <param name="lngBillKey">单据内码</param>
        /// <param name="sReturn">返回信息</param>
        /// <returns>成功或失败</returns>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            // The header is read first. When no row matches, the method returns false with a
            // not-found message before the sub-table query runs, and omodel and DetailColl keep
            // whatever an earlier call loaded.
            try
            {
                //获取当前单据所有信息
                DataSet ds = oCn.RunProcReturn("Select * from Kf_ICStockBillMain Where HInterID=" + lngBillKey.ToString(), "Kf_ICStockBillMain");
                if (ds.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                // Fields are copied from the single header row. Columns read through
                // ToString().Trim() turn a DBNull value into an empty string. Audit columns such
                // as HCheckDate and HMakeDate are kept in omodel as text in the current culture's
                // format, not as DateTime values.
                omodel.HYear = ClsPub.isLong(ds.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(ds.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = ClsPub.isLong(ds.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(ds.Tables[0].Rows[0]["HDate"]);
                omodel.HBillNo = ds.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(ds.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = ds.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HBackDate = ds.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = ds.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = ds.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = ds.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HMaker = ds.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = ds.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = ds.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = ds.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCloseDate = ds.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = ds.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HCloseType = ClsPub.isBool(ds.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = ds.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = ds.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                omodel.HSupID = ClsPub.isLong(ds.Tables[0].Rows[0]["HSupID"]);
                omodel.HWHID = ClsPub.isLong(ds.Tables[0].Rows[0]["HWHID"]);
                omodel.HSCWHID = ClsPub.isLong(ds.Tables[0].Rows[0]["HSCWHID"]);
                omodel.HEmpID = ClsPub.isLong(ds.Tables[0].Rows[0]["HEmpID"]);
                omodel.HManagerID = ClsPub.isLong(ds.Tables[0].Rows[0]["HManagerID"]);
                omodel.HSecManagerID = ClsPub.isLong(ds.Tables[0].Rows[0]["HSecManagerID"]);
                omodel.HKeeperID = ClsPub.isLong(ds.Tables[0].Rows[0]["HKeeperID"]);
                omodel.HDeptID = ClsPub.isLong(ds.Tables[0].Rows[0]["HDeptID"]);
                omodel.HExplanation = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HExplanation"]);
                omodel.HInnerBillNo = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HInnerBillNo"]);
                omodel.HRedBlueFlag = ClsPub.isBool(ds.Tables[0].Rows[0]["HRedBlueFlag"]);

                //获取当前单据子表所有信息
                DataSet ds1 = oCn.RunProcReturn("Select * from Kf_ICStockBillSub Where HInterID=" + lngBillKey.ToString(), "Kf_ICStockBillSub");
                // The list is cleared before filling so lines from a previously shown bill never
                // mix with this one. If the bill has no detail rows, the list stays empty and the
                // call still succeeds.
                DetailColl.Clear();
                for (int i = 0; i < ds1.Tables[0].Rows.Count; i++)
                {
                    // Each sub-table row gets its own new object, filled field by field, including
                    // the HSource, HPOOrder and HSeOrder reference columns.
                    ClsKf_InceptEntInBillSub ochild = new ClsKf_InceptEntInBillSub();
                    ochild.HInterID = ClsPub.isLong(ds1.Tables[0].Rows[i]["HInterID"]);
                    ochild.HEntryID = ClsPub.isLong(ds1.Tables[0].Rows[i]["HEntryID"]);
                    ochild.HSourceInterID = ClsPub.isLong(ds1.Tables[0].Rows[i]["HSourceInterID"]);
                    ochild.HSourceEntryID = ClsPub.isLong(ds1.Tables[0].Rows[i]["HSourceEntryID"]);
                    ochild.HSourceBillType = ds1.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    ochild.HSourceBillNo = ds1.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    ochild.HRelationQty = ClsPub.isDoule(ds1.Tables[0].Rows[i]["HRelationQty"]);
                    ochild.HRelationMoney = ClsPub.isDoule(ds1.Tables[0].Rows[i]["HRelationMoney"]);
                    ochild.HCloseMan = ClsPub.isStrNull(ds1.Tables[0].Rows[i]["HCloseMan"]);
                    ochild.HCloseType = ClsPub.isBool(ds1.Tables[0].Rows[i]["HCloseType"]);
                    ochild.HEntryCloseDate = ClsPub.isDate(ds1.Tables[0].Rows[i]["HEntryCloseDate"]);
                    ochild.HRemark = ds1.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    ochild.HMaterID = ClsPub.isLong(ds1.Tables[0].Rows[i]["HMaterID"]);
                    ochild.HPropertyID = ClsPub.isLong(ds1.Tables[0].Rows[i]["HPropertyID"]);
                    ochild.HSecUnitID = ClsPub.isLong(ds1.Tables[0].Rows[i]["HSecUnitID"]);
                    // HSecUnitRate is read as a single-precision value, while quantities, prices
                    // and amounts go through ClsPub.isDoule.
                    ochild.HSecUnitRate = ClsPub.isSingle(ds1.Tables[0].Rows[i]["HSecUnitRate"]);
                    ochild.HUnitID = ClsPub.isLong(ds1.Tables[0].Rows[i]["HUnitID"]);
                    ochild.HQtyMust = ClsPub.isDoule(ds1.Tables[0].Rows[i]["HQtyMust"]);
                    ochild.HQty = ClsPub.isDoule(ds1.Tables[0].Rows[i]["HQty"]);
                    ochild.HPrice = ClsPub.isDoule(ds1.Tables[0].Rows[i]["HPrice"]);
                    ochild.HMoney = ClsPub.isDoule(ds1.Tables[0].Rows[i]["HMoney"]);
                    ochild.HWHID = ClsPub.isLong(ds1.Tables[0].Rows[i]["HWHID"]);
                    ochild.HSCWHID = ClsPub.isLong(ds1.Tables[0].Rows[i]["HSCWHID"]);
                    ochild.HSPID = ClsPub.isLong(ds1.Tables[0].Rows[i]["HSPID"]);
                    ochild.HSCSPID = ClsPub.isLong(ds1.Tables[0].Rows[i]["HSCSPID"]);
                    ochild.HSPGroupID = ClsPub.isLong(ds1.Tables[0].Rows[i]["HSPGroupID"]);
                    ochild.HBatchNo = ClsPub.isStrNull(ds1.Tables[0].Rows[i]["HBatchNo"]);
                    ochild.HPOOrderInterID = ClsPub.isLong(ds1.Tables[0].Rows[i]["HPOOrderInterID"]);
                    ochild.HPOOrderEntryID = ClsPub.isLong(ds1.Tables[0].Rows[i]["HPOOrderEntryID"]);
                    ochild.HPOOrderBillNo = ClsPub.isStrNull(ds1.Tables[0].Rows[i]["HPOOrderBillNo"]);
                    ochild.HSeOrderInterID = ClsPub.isLong(ds1.Tables[0].Rows[i]["HSeOrderInterID"]);
                    ochild.HSeOrderEntryID = ClsPub.isLong(ds1.Tables[0].Rows[i]["HSeOrderEntryID"]);
                    ochild.HSeOrderBillNo = ClsPub.isStrNull(ds1.Tables[0].Rows[i]["HSeOrderBillNo"]); 




                    DetailColl.Add(ochild);
                }
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception e)
            {
                // The message is stored in sReturn before the exception is rethrown. A caller that
                // catches the exception can still read the text through its ref argument; no
                // return value is produced in that case.
                sReturn = e.Message;
                throw (e);
            }
        }
        #endregion

    }
}
