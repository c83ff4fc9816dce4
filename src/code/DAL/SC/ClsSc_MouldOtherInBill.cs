/*
 * Loads and saves mould other-inbound bills: one header row in Sc_MouldStockBillMain with its
 * detail rows in Sc_MouldStockBillSub, both keyed by HInterID, using the oCn object of the
 * ClsXt_BaseBill base class. The constructor fixes the table keys, the report title and the two
 * bill type codes that the base class and the insert rely on. ShowBill reads one header into
 * omodel and rebuilds DetailColl from the matching detail rows. AddBill_PDA goes the other way: it
 * writes the header from omodel inside one transaction, after calling the
 * h_p_Sc_MouldOtherInBillSub_Insert procedure. Both methods report a message through sReturn and
 * rethrow any exception after recording its message.
 */
using System;
using DBUtility;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Pub_Class;
using Model;
using System.Windows.Forms;

namespace DAL
{
    public class ClsSc_MouldOtherInBill : ClsXt_BaseBill
    {
        /// <summary>
        /// Sets the table names that the base class keys on, the report title and both bill type
        /// codes. AddBill_PDA writes BillType and HBillSubType verbatim into every new header, so
        /// changing them changes the type under which new bills are stored.
        /// </summary>
        public ClsSc_MouldOtherInBill()
        {
            MvarItemKeySub = "Sc_MouldStockBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";

            MvarItemKey = "Sc_MouldStockBillMain";
            MvarReportTitle = "模具其他入库单";
            BillType = "3827";
            HBillSubType = "3827";
        }

        /// <summary>
        /// The finalizer only drops this class's own DetailColl list; the hidden base class field
        /// of the same name is not touched.
        /// </summary>
        ~ClsSc_MouldOtherInBill()
        {
            DetailColl = null;
        }
        /// <summary>
        /// Holds the header of the bill that was last loaded or is about to be saved. ShowBill
        /// overwrites its fields and AddBill_PDA only reads them, so the caller must fill it,
        /// including HInterID, before calling AddBill_PDA.
        /// </summary>
        public ClsSc_MouldStockBillMain omodel = new ClsSc_MouldStockBillMain();

        /// <summary>
        /// The new modifier hides the base class DetailColl behind a list typed to this bill's
        /// detail rows. Code that holds the object as ClsXt_BaseBill reaches the base field, not
        /// this list.
        /// </summary>
        public new List<ClsSc_MouldStockBillSub> DetailColl = new List<ClsSc_MouldStockBillSub>();

        /// <summary>
        /// Doubles every single quote so that a value can sit inside a quoted SQL literal: O'Brien
        /// becomes O''Brien. Null stays null, and C# concatenation turns null into an empty string,
        /// so the column then receives ''.
        /// </summary>
        private static string SqlText(string sValue)
        {
            return sValue == null ? null : sValue.Replace("'", "''");
        }

        //显示一张单据
        public override bool ShowBill(Int64 lngBillKey, ref string sReturn)
        {
            try
            {
                // Only the first matching header row is used. When there is none, the method
                // returns false with a not-found message and leaves omodel and DetailColl holding
                // whatever an earlier call put there.
                DataSet ds = oCn.RunProcReturn("Select * from Sc_MouldStockBillMain Where HInterID=" + lngBillKey.ToString(), "Sc_MouldStockBillMain");
                if (ds.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                omodel.HYear = ClsPub.isLong(ds.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(ds.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(ds.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = ClsPub.isLong(ds.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(ds.Tables[0].Rows[0]["HDate"]);
                // Columns read with ToString().Trim() become an empty string when the database
                // value is null, because DBNull converts to "". The ClsPub helpers apply their own
                // conversion rules instead.
                omodel.HBillNo = ds.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(ds.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(ds.Tables[0].Rows[0]["HCheckFlowID"]);

                omodel.HRemark = ds.Tables[0].Rows[0]["HRemark"].ToString().Trim();

                // The audit dates are kept as trimmed strings, not parsed, so their text format is
                // whatever the database value's ToString produces.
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

                // Detail rows are matched on the same HInterID as the header. The query has no
                // ORDER BY, so DetailColl follows whatever order the database returns.
                DataSet dsSub = oCn.RunProcReturn("Select * from Sc_MouldStockBillSub Where HInterID=" + lngBillKey.ToString(), "Sc_MouldStockBillSub");
                // Clearing first keeps a second ShowBill on the same object from appending the
                // previous bill's rows. A header with no detail rows leaves the list empty.
                DetailColl.Clear();
                for (int i = 0; i < dsSub.Tables[0].Rows.Count; i++)
                {
                    ClsSc_MouldStockBillSub omodelDetail = new ClsSc_MouldStockBillSub();
                    omodelDetail.HInterID = ClsPub.isLong(dsSub.Tables[0].Rows[i]["HInterID"]);
                    omodelDetail.HEntryID = ClsPub.isLong(dsSub.Tables[0].Rows[i]["HEntryID"]);
                    omodelDetail.HSourceInterID = ClsPub.isLong(dsSub.Tables[0].Rows[i]["HSourceInterID"]);
                    omodelDetail.HSourceEntryID = ClsPub.isLong(dsSub.Tables[0].Rows[i]["HSourceEntryID"]);
                    omodelDetail.HSourceBillType = dsSub.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    omodelDetail.HSourceBillNo = dsSub.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    omodelDetail.HRelationQty = ClsPub.isDoule(dsSub.Tables[0].Rows[i]["HRelationQty"]);
                    omodelDetail.HRelationMoney = ClsPub.isDoule(dsSub.Tables[0].Rows[i]["HRelationMoney"]);
                    omodelDetail.HCloseMan = ClsPub.isStrNull(dsSub.Tables[0].Rows[i]["HCloseMan"]);
                    omodelDetail.HCloseType = ClsPub.isBool(dsSub.Tables[0].Rows[i]["HCloseType"]);
                    omodelDetail.HEntryCloseDate = ClsPub.isDate(dsSub.Tables[0].Rows[i]["HEntryCloseDate"]);
                    omodelDetail.HRemark = dsSub.Tables[0].Rows[i]["HRemark"].ToString().Trim();

                    omodelDetail.HMaterID = ClsPub.isLong(dsSub.Tables[0].Rows[i]["HMaterID"]);
                    omodelDetail.HPropertyID = ClsPub.isLong(dsSub.Tables[0].Rows[i]["HPropertyID"]);
                    omodelDetail.HSecUnitID = ClsPub.isLong(dsSub.Tables[0].Rows[i]["HSecUnitID"]);
                    omodelDetail.HSecUnitRate = ClsPub.isSingle(dsSub.Tables[0].Rows[i]["HSecUnitRate"]);
                    omodelDetail.HUnitID = ClsPub.isLong(dsSub.Tables[0].Rows[i]["HUnitID"]);
                    omodelDetail.HQtyMust = ClsPub.isDoule(dsSub.Tables[0].Rows[i]["HQtyMust"]);
                    omodelDetail.HQty = ClsPub.isDoule(dsSub.Tables[0].Rows[i]["HQty"]);
                    omodelDetail.HPrice = ClsPub.isSingle(dsSub.Tables[0].Rows[i]["HPrice"]);
                    omodelDetail.HMoney = ClsPub.isSingle(dsSub.Tables[0].Rows[i]["HMoney"]);
                    omodelDetail.HWHID = ClsPub.isLong(dsSub.Tables[0].Rows[i]["HWHID"]);
                    omodelDetail.HSCWHID = ClsPub.isLong(dsSub.Tables[0].Rows[i]["HSCWHID"]);
                    omodelDetail.HSPID = ClsPub.isLong(dsSub.Tables[0].Rows[i]["HSPID"]);
                    omodelDetail.HSCSPID = ClsPub.isLong(dsSub.Tables[0].Rows[i]["HSCSPID"]);
                    omodelDetail.HSPGroupID = ClsPub.isLong(dsSub.Tables[0].Rows[i]["HSPGroupID"]);
                    omodelDetail.HBatchNo = ClsPub.isStrNull(dsSub.Tables[0].Rows[i]["HBatchNo"]);

                    // Each life value and mould attribute is copied as is; nothing here recomputes
                    // HLeaveLife from HDesignLife and HUseLife.
                    omodelDetail.HDesignLife = ClsPub.isSingle(dsSub.Tables[0].Rows[i]["HDesignLife"]);
                    omodelDetail.HLeaveLife = ClsPub.isSingle(dsSub.Tables[0].Rows[i]["HLeaveLife"]);
                    omodelDetail.HUseLife = ClsPub.isSingle(dsSub.Tables[0].Rows[i]["HUseLife"]);
                    omodelDetail.HUseLifeQty = ClsPub.isDoule(dsSub.Tables[0].Rows[i]["HUseLifeQty"]);
                    omodelDetail.HNewLifeQty = ClsPub.isSingle(dsSub.Tables[0].Rows[i]["HNewLifeQty"]);
                    omodelDetail.HNewModel = ClsPub.isStrNull(dsSub.Tables[0].Rows[i]["HNewModel"]);
                    omodelDetail.HWallThickness = ClsPub.isStrNull(dsSub.Tables[0].Rows[i]["HWallThickness"]);
                    omodelDetail.HHardness = ClsPub.isStrNull(dsSub.Tables[0].Rows[i]["HHardness"]);
                    omodelDetail.HLastProdModel = ClsPub.isStrNull(dsSub.Tables[0].Rows[i]["HLastProdModel"]);
                    omodelDetail.HDiameter = ClsPub.isStrNull(dsSub.Tables[0].Rows[i]["HDiameter"]);
                    omodelDetail.HBackFlag = ClsPub.isStrNull(dsSub.Tables[0].Rows[i]["HBackFlag"]);
                    omodelDetail.HNowModel = ClsPub.isStrNull(dsSub.Tables[0].Rows[i]["HNowModel"]);
                    omodelDetail.HNowLife = ClsPub.isSingle(dsSub.Tables[0].Rows[i]["HNowLife"]);
                    omodelDetail.HMouldType = ClsPub.isLong(dsSub.Tables[0].Rows[i]["HMouldType"]);
                    omodelDetail.HInitModel = ClsPub.isStrNull(dsSub.Tables[0].Rows[i]["HInitModel"]);
                    omodelDetail.HInitDesignLife = ClsPub.isSingle(dsSub.Tables[0].Rows[i]["HInitDesignLife"]);
                    omodelDetail.HLifeUnitID = ClsPub.isLong(dsSub.Tables[0].Rows[i]["HLifeUnitID"]);

                    DetailColl.Add(omodelDetail);
                }

                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ex)
            {
                // The message is stored before rethrowing, so a caller that catches the exception
                // still finds the text in sReturn.
                sReturn = ex.Message;
                throw ex;
            }
        }

        //手机新增
        public bool AddBill_PDA(ref string sReturn)
        {
            // The delete, the procedure call and the insert run in one transaction, so they either
            // all commit or all roll back together.
            try
            {
                oCn.BeginTran();
                // Removing any header with the same HInterID lets a resubmitted bill replace its
                // earlier header instead of adding a second one. Only the main table is cleared
                // here.
                oCn.RunProc("Delete From Sc_MouldStockBillMain  where HInterID=" + omodel.HInterID.ToString());

                // HInterID is passed as a bare number and the bill number as a quoted, escaped
                // string. The call runs after the delete and before the insert, so inside the
                // transaction the bill has no header row at that moment.
                oCn.RunProc("EXEC h_p_Sc_MouldOtherInBillSub_Insert " + omodel.HInterID.ToString() + ",'" + SqlText(omodel.HBillNo) + "'");

                // HDate and HMakeDate come from the server's getdate() rather than omodel.HDate,
                // and HMaker is the current user name. Columns left out of the list, such as
                // HBillStatus and the check-flow fields, get whatever defaults the table defines.
                // Numeric IDs are concatenated unquoted; for example, HSupID 12 and HWHID 3 appear
                // as 12,3 in the values list.
                oCn.RunProc("Insert Into Sc_MouldStockBillMain " +
                      " (HBillType,HBillSubType,HInterID,HBillNo,HDate,HYear,HPeriod,HRemark,HMaker,HMakeDate,HSupID,HWHID,HSCWHID,HEmpID,HManagerID,HSecManagerID,HKeeperID,HDeptID,HExplanation,HInnerBillNo,HRedBlueFlag) " +
                        " values('" + BillType + "','" + HBillSubType + "'," + omodel.HInterID.ToString() + ",'" + SqlText(omodel.HBillNo) + "',getdate(), " + omodel.HYear.ToString() + "," + omodel.HPeriod.ToString() + ",'" + SqlText(omodel.HRemark) + "','" + SqlText(ClsPub.CurUserName) + "',getdate(), " +
                        omodel.HSupID.ToString() + "," + omodel.HWHID.ToString() + "," + omodel.HSCWHID.ToString() + "," + omodel.HEmpID.ToString() + "," + omodel.HManagerID.ToString() + "," + omodel.HSecManagerID.ToString() + ", " + omodel.HKeeperID + "," + omodel.HDeptID + ",'" + SqlText(omodel.HExplanation) + "','" + SqlText(omodel.HInnerBillNo) + "'," + ClsPub.BoolToString(omodel.HRedBlueFlag) + ") ");

                // sReturn is set before Commit; if Commit throws, the catch block replaces it with
                // the exception message.
                sReturn = "新增单据成功！";
                oCn.Commit();
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                // Rolling back before rethrowing also undoes the delete and the procedure call, so
                // a failed insert does not leave the earlier header removed.
                oCn.RollBack();
                throw ex;
            }
        }
    }
}
