/*
 * Loads, saves and looks up mould stock bills. ShowBill reads one header row and its detail rows
 * into omodel and DetailColl. AddBill_PDA writes omodel back as a header row inside one
 * transaction. Two lookups return a summed use-life for a material and the detail values behind a
 * barcode. All SQL runs through the inherited oCn connection cast to ClsSqlHelper, with text
 * values passed through SqlText before they are quoted. omodel and DetailColl are shared state:
 * ShowBill overwrites both, AddBill_PDA reads omodel but not DetailColl, so a caller must fill
 * omodel before saving.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Windows.Forms;
using System.Collections.Generic;
using Pub_Class;
using Model;
using SQLHelper;

namespace DAL
{
    /// <summary>
    /// Bill object for the Sc_MouldStockBillMain / Sc_MouldStockBillSub table pair, built on the
    /// shared base bill class.
    /// </summary>
    public class ClsSc_MouldOtherOutBill : DBUtility.ClsXt_BaseBill
    {
        /// <summary>
        /// Header of the bill currently loaded or about to be saved; ShowBill replaces its fields
        /// and AddBill_PDA reads them.
        /// </summary>
        public ClsSc_MouldStockBillMain omodel = new ClsSc_MouldStockBillMain();
        /// <summary>
        /// Detail rows of the loaded bill, rebuilt from scratch on every ShowBill call.
        /// </summary>
        public List<ClsSc_MouldStockBillSub> DetailColl = new List<ClsSc_MouldStockBillSub>();

        #region 构造函数_析构函数
        public ClsSc_MouldOtherOutBill()
        {
            // Sets the inherited table keys to the stock-bill header and detail tables; the three
            // extra detail keys stay empty because this bill uses a single detail table.
            MvarItemKeySub = "Sc_MouldStockBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Sc_MouldStockBillMain";
            MvarReportTitle = "模具其他出库单";
            // BillType and HBillSubType are written into every header row that AddBill_PDA
            // inserts, so they must be set before saving.
            BillType = "3828";
            HBillSubType = "3828";
        }
        /// <summary>
        /// Finalizer only drops the reference to the detail list.
        /// </summary>
        ~ClsSc_MouldOtherOutBill()
        {
            DetailColl = null;
        }
        #endregion 构造函数_析构函数

        /// <summary>
        /// Doubles each single quote so the value can sit inside a '...' SQL literal, e.g. it's
        /// becomes it''s; null becomes an empty string.
        /// </summary>
        private static string SqlText(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        #region show单据
        /// <summary>
        /// Looks up the header by HInterID and returns false with a message if none exists;
        /// otherwise it copies row 0 into omodel and reloads DetailColl. On any exception sReturn
        /// gets the message and the exception is rethrown, so the caller sees both.
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                DataSet oData = ((ClsSqlHelper)oCn).RunProcReturn("Select * from Sc_MouldStockBillMain Where HInterID=" + lngBillKey.ToString(), "Sc_MouldStockBillMain");
                // No header row means no such bill; omodel and DetailColl are left unchanged in
                // this case.
                if (oData.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }

                // Only the first returned row is read. Numeric and flag columns go through the
                // ClsPub converters, while most date and user columns are kept as trimmed text.
                omodel.HYear = ClsPub.isLong(oData.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(oData.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(oData.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(oData.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = ClsPub.isLong(oData.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(oData.Tables[0].Rows[0]["HDate"]);
                omodel.HBillNo = oData.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(oData.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = ClsPub.isLong(oData.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(oData.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(oData.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = oData.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HBackDate = oData.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = oData.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = oData.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = oData.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HMaker = oData.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = oData.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = oData.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = oData.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCloseDate = oData.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = oData.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HCloseType = ClsPub.isBool(oData.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = oData.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = oData.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();

                // Fields specific to the stock bill: supplier, the two warehouses, the staff IDs,
                // department, explanation, inner bill number and the red/blue flag.
                omodel.HSupID = ClsPub.isLong(oData.Tables[0].Rows[0]["HSupID"]);
                omodel.HWHID = ClsPub.isLong(oData.Tables[0].Rows[0]["HWHID"]);
                omodel.HSCWHID = ClsPub.isLong(oData.Tables[0].Rows[0]["HSCWHID"]);
                omodel.HEmpID = ClsPub.isLong(oData.Tables[0].Rows[0]["HEmpID"]);
                omodel.HManagerID = ClsPub.isLong(oData.Tables[0].Rows[0]["HManagerID"]);
                omodel.HSecManagerID = ClsPub.isLong(oData.Tables[0].Rows[0]["HSecManagerID"]);
                omodel.HKeeperID = ClsPub.isLong(oData.Tables[0].Rows[0]["HKeeperID"]);
                omodel.HDeptID = ClsPub.isLong(oData.Tables[0].Rows[0]["HDeptID"]);
                omodel.HExplanation = ClsPub.isStrNull(oData.Tables[0].Rows[0]["HExplanation"]);
                omodel.HInnerBillNo = ClsPub.isStrNull(oData.Tables[0].Rows[0]["HInnerBillNo"]);
                omodel.HRedBlueFlag = ClsPub.isBool(oData.Tables[0].Rows[0]["HRedBlueFlag"]);

                // Details are matched on the same HInterID. There is no ORDER BY, so entry order
                // is whatever the server returns.
                DataSet oData1 = ((ClsSqlHelper)oCn).RunProcReturn("Select * from Sc_MouldStockBillSub Where HInterID=" + lngBillKey.ToString(), "Sc_MouldStockBillSub");
                // Clearing first ensures that rows from a previously shown bill are not mixed into
                // this one.
                DetailColl.Clear();
                for (int i = 0; i < oData1.Tables[0].Rows.Count; i++)
                {
                    ClsSc_MouldStockBillSub oSub = new ClsSc_MouldStockBillSub();

                    oSub.HInterID = ClsPub.isLong(oData1.Tables[0].Rows[i]["HInterID"]);
                    oSub.HEntryID = ClsPub.isLong(oData1.Tables[0].Rows[i]["HEntryID"]);
                    oSub.HSourceInterID = ClsPub.isLong(oData1.Tables[0].Rows[i]["HSourceInterID"]);
                    oSub.HSourceEntryID = ClsPub.isLong(oData1.Tables[0].Rows[i]["HSourceEntryID"]);
                    oSub.HSourceBillType = oData1.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    oSub.HSourceBillNo = oData1.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    oSub.HRelationQty = ClsPub.isDoule(oData1.Tables[0].Rows[i]["HRelationQty"]);
                    oSub.HRelationMoney = ClsPub.isDoule(oData1.Tables[0].Rows[i]["HRelationMoney"]);
                    oSub.HCloseMan = ClsPub.isStrNull(oData1.Tables[0].Rows[i]["HCloseMan"]);
                    oSub.HCloseType = ClsPub.isBool(oData1.Tables[0].Rows[i]["HCloseType"]);
                    oSub.HEntryCloseDate = ClsPub.isDate(oData1.Tables[0].Rows[i]["HEntryCloseDate"]);
                    oSub.HRemark = oData1.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    oSub.HMaterID = ClsPub.isLong(oData1.Tables[0].Rows[i]["HMaterID"]);
                    oSub.HPropertyID = ClsPub.isLong(oData1.Tables[0].Rows[i]["HPropertyID"]);
                    oSub.HSecUnitID = ClsPub.isLong(oData1.Tables[0].Rows[i]["HSecUnitID"]);
                    // Rate, price, money and life values are read as single precision through
                    // isSingle, while quantities use isDoule.
                    oSub.HSecUnitRate = ClsPub.isSingle(oData1.Tables[0].Rows[i]["HSecUnitRate"]);
                    oSub.HUnitID = ClsPub.isLong(oData1.Tables[0].Rows[i]["HUnitID"]);
                    oSub.HQtyMust = ClsPub.isDoule(oData1.Tables[0].Rows[i]["HQtyMust"]);
                    oSub.HQty = ClsPub.isDoule(oData1.Tables[0].Rows[i]["HQty"]);
                    oSub.HPrice = ClsPub.isSingle(oData1.Tables[0].Rows[i]["HPrice"]);
                    oSub.HMoney = ClsPub.isSingle(oData1.Tables[0].Rows[i]["HMoney"]);
                    oSub.HWHID = ClsPub.isLong(oData1.Tables[0].Rows[i]["HWHID"]);
                    oSub.HSCWHID = ClsPub.isLong(oData1.Tables[0].Rows[i]["HSCWHID"]);
                    oSub.HSPID = ClsPub.isLong(oData1.Tables[0].Rows[i]["HSPID"]);
                    oSub.HSCSPID = ClsPub.isLong(oData1.Tables[0].Rows[i]["HSCSPID"]);
                    oSub.HSPGroupID = ClsPub.isLong(oData1.Tables[0].Rows[i]["HSPGroupID"]);
                    oSub.HBatchNo = ClsPub.isStrNull(oData1.Tables[0].Rows[i]["HBatchNo"]);
                    oSub.HDesignLife = ClsPub.isSingle(oData1.Tables[0].Rows[i]["HDesignLife"]);
                    oSub.HLeaveLife = ClsPub.isSingle(oData1.Tables[0].Rows[i]["HLeaveLife"]);
                    oSub.HUseLife = ClsPub.isSingle(oData1.Tables[0].Rows[i]["HUseLife"]);
                    oSub.HMouldType = ClsPub.isLong(oData1.Tables[0].Rows[i]["HMouldType"]);
                    oSub.HInitModel = ClsPub.isStrNull(oData1.Tables[0].Rows[i]["HInitModel"]);
                    oSub.HInitDesignLife = ClsPub.isSingle(oData1.Tables[0].Rows[i]["HInitDesignLife"]);
                    oSub.HLifeUnitID = ClsPub.isLong(oData1.Tables[0].Rows[i]["HLifeUnitID"]);
                    oSub.HNowModel = ClsPub.isStrNull(oData1.Tables[0].Rows[i]["HNowModel"]);
                    oSub.HNowLife = ClsPub.isSingle(oData1.Tables[0].Rows[i]["HNowLife"]);
                    DetailColl.Add(oSub);
                }
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                throw ex;
            }
        }
        #endregion show单据

        #region 【取值数据】：模具使用寿命
        /// <summary>
        /// Sums HUseLIfe over every detail row in Sc_MouldStockBillSub whose HMaterID matches,
        /// regardless of bill or bill type. For example, rows of 100 and 250 give 350. Any
        /// exception returns -1, which lets callers tell a failure apart from a real total.
        /// </summary>
        public long Add1(long HMould)
        {
            try
            {
                DataSet oData1 = ((ClsSqlHelper)oCn).RunProcReturn("Select sum(HUseLIfe) as sHUseLife from Sc_MouldStockBillSub Where HMaterID=" + HMould.ToString(), "Sc_MouldStockBillSub");
                if (oData1.Tables[0].Rows.Count == 0)
                {
                    return 0;
                }
                return ClsPub.isLong(oData1.Tables[0].Rows[0]["sHUseLife"]);
            }
            catch (Exception)
            {
                return -1;
            }
        }
        #endregion 【取值数据】：模具使用寿命

        #region 模具出库_非pda使用
        /// <summary>
        /// Runs three steps in one transaction: delete the header with omodel.HInterID, execute
        /// h_p_Sc_MouldOtherOutBillSub_Insert with that ID and bill number, then insert a fresh
        /// header row. The commit happens only if all three succeed; otherwise the work is rolled
        /// back and the exception is rethrown. Deleting first means saving an existing HInterID
        /// replaces its header row rather than adding a second one.
        /// </summary>
        public bool AddBill_PDA(ref string sReturn)
        {
            try
            {

                ((ClsSqlHelper)oCn).BeginTran();
                ((ClsSqlHelper)oCn).RunProc("Delete From Sc_MouldStockBillMain  where HInterID=" + omodel.HInterID.ToString());
                ((ClsSqlHelper)oCn).RunProc("EXEC h_p_Sc_MouldOtherOutBillSub_Insert " + omodel.HInterID.ToString() + ",'" + SqlText(omodel.HBillNo) + "'");

                ((ClsSqlHelper)oCn).RunProc("Insert Into Sc_MouldStockBillMain   " +
                    "(HBillType,HBillSubType,HInterID,HBillNo,HDate,HYear,HPeriod,HRemark,HMaker,HMakeDate," +
                    "HSupID, " +
                    "HWHID, " +
                    "HSCWHID, " +
                    "HEmpID, " +
                    "HManagerID, " +
                    "HSecManagerID, " +
                    "HKeeperID, " +
                    "HDeptID, " +
                    "HExplanation, " +
                    "HInnerBillNo, " +
                    "HRedBlueFlag) " +
                    " values('" + SqlText(BillType) + "','" + SqlText(HBillSubType) + "'," + omodel.HInterID.ToString() + ",'" + SqlText(omodel.HBillNo) + "',getdate(), " + omodel.HYear.ToString() + "," +
                    omodel.HPeriod.ToString() + ",'" + SqlText(omodel.HRemark) + "','" + SqlText(ClsPub.CurUserName) + "',getdate(), " +
                    "" + omodel.HSupID + ", " +
                    "" + omodel.HWHID + ", " +
                    "" + omodel.HSCWHID + ", " +
                    "" + omodel.HEmpID + ", " +
                    "" + omodel.HManagerID + ", " +
                    "" + omodel.HSecManagerID + ", " +
                    "" + omodel.HKeeperID + ", " +
                    "" + omodel.HDeptID + ", " +
                    "'" + SqlText(omodel.HExplanation) + "', " +
                    "'" + SqlText(omodel.HInnerBillNo) + "', " +
                    "" + ClsPub.BoolToString(omodel.HRedBlueFlag) + ") ");

                // HDate and HMakeDate were both set to the server's getdate(), not omodel.HDate.
                // HMaker is the current ClsPub user, and numeric IDs were concatenated unquoted.
                // The message is set before Commit; if Commit throws, the catch overwrites it with
                // the error.
                sReturn = "新增单据成功！";

                ((ClsSqlHelper)oCn).Commit();
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                ((ClsSqlHelper)oCn).RollBack();
                throw ex;
            }
        }
        #endregion 模具出库_非pda使用

        #region 【取值数据】：【pda_串口扫描获取】
        /// <summary>
        /// Runs h_p_Sc_MouldProdOutInfoByBarCode for the barcode and maps its first row into a new
        /// detail object. It returns null when no data set or no row comes back, or when an
        /// exception occurs; in the exception case the error text is appended to
        /// ClsPub.sExeReturnInfo, so callers should check for null and read that field.
        /// </summary>
        public ClsSc_MouldStockBillSub get_MouldProdOutInfoByBarCode(string sBarCode)
        {
            try
            {
                ClsSc_MouldStockBillSub cSub = new ClsSc_MouldStockBillSub();
                DataSet oData = ((ClsSqlHelper)oCn).RunProcReturn("exec h_p_Sc_MouldProdOutInfoByBarCode '" + SqlText(sBarCode) + "'", "xt_xtgnb", ref ClsPub.sExeReturnInfo);
                if ((oData == null) || (oData.Tables[0].Rows.Count == 0))
                {
                    return null;
                }

                // The procedure's HAmount column becomes HMoney. The barcode is stored exactly as
                // passed in, not as read back.
                cSub.HMoney = ClsPub.isSingle(oData.Tables[0].Rows[0]["HAmount"]);
                cSub.HPrice = ClsPub.isSingle(oData.Tables[0].Rows[0]["HPrice"]);
                cSub.HQty = ClsPub.isDoule(oData.Tables[0].Rows[0]["HQty"]);
                cSub.HBarCode = sBarCode;
                cSub.HBatchNo = oData.Tables[0].Rows[0]["HBatchNo"].ToString();
                cSub.HMaterID = ClsPub.isLong(oData.Tables[0].Rows[0]["HMaterID"]);


                return cSub;
            }
            catch (Exception ex)
            {
                ClsPub.sExeReturnInfo = ClsPub.sExeReturnInfo + "根据条码获取相应信息失败！" + ex.Message;
                return null;
            }
        }
        #endregion 【取值数据】：【pda_串口扫描获取】
    }
}
