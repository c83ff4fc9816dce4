/*
 * Loads a mould return bill of type 3803 from the mould stock bill tables. ShowBill reads the
 * header row with the given HInterID into omodel, then reads every detail row with that HInterID
 * into DetailColl. A missing header returns false with a not-found message in sReturn, and success
 * sets a success message. On an exception, sReturn gets the exception message before the exception
 * is rethrown.
 */
using System;
using System.Data;
using System.Collections.Generic;
using SQLHelper;
using DBUtility;
using Pub_Class;
using Model;

namespace DAL
{
    //模具退库单
    public class ClsSc_MouldProdBackBill : ClsXt_BaseBill
    {
        /// <summary>
        /// Header holder reused across ShowBill calls. Its fields are overwritten in place rather
        /// than the object being replaced, so a caller holding it sees the newly shown bill.
        /// </summary>
        public ClsSc_MouldProdBackBillMain omodel = new ClsSc_MouldProdBackBillMain();
        /// <summary>
        /// Detail lines of the last bill shown. Each ShowBill that finds a header clears and
        /// refills it.
        /// </summary>
        public List<ClsSc_MouldProdBackBillSub> DetailColl = new List<ClsSc_MouldProdBackBillSub>();

        public ClsSc_MouldProdBackBill()
        {
            // Header and details live in the mould stock bill tables; the three extra sub-table
            // keys are empty strings.
            MvarItemKeySub = "Sc_MouldStockBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Sc_MouldStockBillMain";
            MvarReportTitle = "模具退库单";
            // BillType and HBillSubType are both 3803, but ShowBill filters only by HInterID, not
            // by type.
            BillType = "3803";
            HBillSubType = "3803";
        }

        /// <summary>
        /// The finalizer only drops the reference to the detail list.
        /// </summary>
        ~ClsSc_MouldProdBackBill()
        {
            DetailColl = null;
        }

        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                DataSet ds, ds1;
                // For lngBillKey 1001 this runs Select * from Sc_MouldStockBillMain Where
                // HInterID=1001. The table name is written literally here rather than taken from
                // MvarItemKey.
                ds = oCn.RunProcReturn("Select * from Sc_MouldStockBillMain Where HInterID=" + lngBillKey.ToString(), "Sc_MouldStockBillMain");
                if (ds.Tables[0].Rows.Count == 0)
                {
                    // Returns before touching omodel or DetailColl, so both keep whatever an
                    // earlier call loaded.
                    sReturn = "单据未找到！";
                    return false;
                }
                // Numeric and flag columns go through ClsPub converters, and HDate goes through
                // isDate. Audit date columns such as HMakeDate and HCheckDate are stored as
                // trimmed strings.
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
                // The detail query uses the same key, e.g. Where HInterID=1001, and runs only
                // after the header was found.
                ds1 = oCn.RunProcReturn("Select * from Sc_MouldStockBillSub Where HInterID=" + lngBillKey.ToString(), "Sc_MouldStockBillSub");
                // Clearing here, after the header was found, keeps lines from an earlier bill out
                // of this one. A header with no detail rows leaves the list empty.
                DetailColl.Clear();
                for (int i = 0; i < ds1.Tables[0].Rows.Count; i++)
                {
                    // One new object is built per row and added in the order the query returns
                    // rows. The query has no ORDER BY, so HEntryID order is not imposed.
                    ClsSc_MouldProdBackBillSub m_x = new ClsSc_MouldProdBackBillSub();
                    m_x.HInterID = ClsPub.isLong(ds1.Tables[0].Rows[i]["HInterID"]);
                    m_x.HEntryID = ClsPub.isLong(ds1.Tables[0].Rows[i]["HEntryID"]);
                    m_x.HSourceInterID = ClsPub.isLong(ds1.Tables[0].Rows[i]["HSourceInterID"]);
                    m_x.HSourceEntryID = ClsPub.isLong(ds1.Tables[0].Rows[i]["HSourceEntryID"]);
                    m_x.HSourceBillType = ds1.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    m_x.HSourceBillNo = ds1.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    // Quantity and money columns use ClsPub.isDoule; HSecUnitRate alone uses
                    // isSingle.
                    m_x.HRelationQty = ClsPub.isDoule(ds1.Tables[0].Rows[i]["HRelationQty"]);
                    m_x.HRelationMoney = ClsPub.isDoule(ds1.Tables[0].Rows[i]["HRelationMoney"]);
                    m_x.HCloseMan = ClsPub.isStrNull(ds1.Tables[0].Rows[i]["HCloseMan"]);
                    m_x.HCloseType = ClsPub.isBool(ds1.Tables[0].Rows[i]["HCloseType"]);
                    m_x.HEntryCloseDate = ClsPub.isDate(ds1.Tables[0].Rows[i]["HEntryCloseDate"]);
                    m_x.HRemark = ds1.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    m_x.HMaterID = ClsPub.isLong(ds1.Tables[0].Rows[i]["HMaterID"]);
                    m_x.HPropertyID = ClsPub.isLong(ds1.Tables[0].Rows[i]["HPropertyID"]);
                    m_x.HSecUnitID = ClsPub.isLong(ds1.Tables[0].Rows[i]["HSecUnitID"]);
                    m_x.HSecUnitRate = ClsPub.isSingle(ds1.Tables[0].Rows[i]["HSecUnitRate"]);
                    m_x.HUnitID = ClsPub.isLong(ds1.Tables[0].Rows[i]["HUnitID"]);
                    m_x.HQtyMust = ClsPub.isDoule(ds1.Tables[0].Rows[i]["HQtyMust"]);
                    m_x.HQty = ClsPub.isDoule(ds1.Tables[0].Rows[i]["HQty"]);
                    m_x.HPrice = ClsPub.isDoule(ds1.Tables[0].Rows[i]["HPrice"]);
                    m_x.HMoney = ClsPub.isDoule(ds1.Tables[0].Rows[i]["HMoney"]);
                    m_x.HWHID = ClsPub.isLong(ds1.Tables[0].Rows[i]["HWHID"]);
                    m_x.HSCWHID = ClsPub.isLong(ds1.Tables[0].Rows[i]["HSCWHID"]);
                    m_x.HSPID = ClsPub.isLong(ds1.Tables[0].Rows[i]["HSPID"]);
                    m_x.HSCSPID = ClsPub.isLong(ds1.Tables[0].Rows[i]["HSCSPID"]);
                    m_x.HSPGroupID = ClsPub.isLong(ds1.Tables[0].Rows[i]["HSPGroupID"]);

                    // The life figures are read as numbers. Batch, dimensions, hardness, models
                    // and HBackFlag are read as strings.
                    m_x.HBatchNo = ClsPub.isStrNull(ds1.Tables[0].Rows[i]["HBatchNo"]);
                    m_x.HDesignLife = ClsPub.isDoule(ds1.Tables[0].Rows[i]["HDesignLife"]);
                    m_x.HLeaveLife = ClsPub.isDoule(ds1.Tables[0].Rows[i]["HLeaveLife"]);
                    m_x.HUseLife = ClsPub.isDoule(ds1.Tables[0].Rows[i]["HUseLife"]);
                    m_x.HNewModel = ClsPub.isStrNull(ds1.Tables[0].Rows[i]["HNewModel"]);
                    m_x.HWallThickness = ClsPub.isStrNull(ds1.Tables[0].Rows[i]["HWallThickness"]);
                    m_x.HHardness = ClsPub.isStrNull(ds1.Tables[0].Rows[i]["HHardness"]);
                    m_x.HLastProdModel = ClsPub.isStrNull(ds1.Tables[0].Rows[i]["HLastProdModel"]);
                    m_x.HDiameter = ClsPub.isStrNull(ds1.Tables[0].Rows[i]["HDiameter"]);
                    m_x.HBackFlag = ClsPub.isStrNull(ds1.Tables[0].Rows[i]["HBackFlag"]);
                    DetailColl.Add(m_x);                   
                }              
                // In this method, sReturn is set on the not-found, success and exception paths,
                // each with its own message.
                sReturn = "显示单据成功！";
                return true;
            }
            catch (System.Exception ex)
            {
                // sReturn is a ref parameter, so a caller that catches the rethrown exception can
                // still read the message.
                sReturn = ex.Message;
                throw ex;
            }
        }
    }
}
