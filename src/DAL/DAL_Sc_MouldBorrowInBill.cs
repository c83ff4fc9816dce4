/*
 * Loads and creates mould borrow-in bills held in Sc_MouldStockBillMain and Sc_MouldStockBillSub,
 * with BillType set to 3829. ShowBill reads one bill's header into omodel and its entry rows into
 * DetailColl, overwriting omodel's fields and replacing the list's contents. AddBill_PDA goes the
 * other way: inside one transaction on the inherited connection oCn it removes any header with the
 * same HInterID, runs the stored procedure h_p_Sc_MouldBorrowInBillSub_Insert, and inserts a fresh
 * header built from omodel. Both methods share omodel, so its HInterID and HBillNo must be set
 * before AddBill_PDA is called.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Pub_Class;
using System.Windows.Forms ;
using DBUtility ;
using Model ;
using SQLHelper;


namespace DAL
{
    /// <summary>
    /// Derives from ClsXt_BaseBill, whose oCn connection and BillType and HBillSubType fields the
    /// methods here use.
    /// </summary>
    public  class ClsSc_MouldBorrowInBill : ClsXt_BaseBill
    {
        #region 生产模具暂借入库单据成员变量
        /// <summary>
        /// Header of the current bill: filled by ShowBill and read by AddBill_PDA.
        /// </summary>
        public ClsSc_MouldStockBillMain omodel = new ClsSc_MouldStockBillMain();
        /// <summary>
        /// ShowBill clears and refills this list, one item per Sc_MouldStockBillSub row.
        /// </summary>
        public List<ClsSc_MouldStockBillSub> DetailColl = new List<ClsSc_MouldStockBillSub>();//单据体集合
        #endregion

        public ClsSc_MouldBorrowInBill()
            : base()
        {
            // The sub key names the entry table that ShowBill reads; the other three sub keys stay
            // empty.
            this.MvarItemKeySub = "Sc_MouldStockBillSub";
            this.MvarItemKeySub2 = "";
            this.MvarItemKeySub3 = "";
            this.MvarItemKeySub4 = "";

            this.MvarItemKey = "Sc_MouldStockBillMain";
            this.MvarReportTitle = "模具暂借入库单";

            // BillType and HBillSubType carry the same code; AddBill_PDA writes both into the new
            // header row.
            this.BillType = "3829";
            this.HBillSubType = "3829";

        }

        ~ClsSc_MouldBorrowInBill()
        {
            DetailColl = null;
        }

        private static string SqlText(string sValue)
        {
            // Doubles single quotes so text stays inside a quoted SQL literal, e.g. it's becomes
            // it''s; null yields an empty string.
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        #region 显示单据的方法的和相关的
        /// <summary>
        /// 显示单据
        /// </summary>

        public override bool ShowBill(Int64 lngBillKey, ref string sReturn)
        {

            try
            {

                // lngBillKey is the header's HInterID; the same key selects the entry rows further
                // down.
                DataSet odsView = oCn.RunProcReturn("Select * from Sc_MouldStockBillMain Where HInterID=" + lngBillKey.ToString(), "Sc_MouldStockBillMain");

                // A missing header returns false with a message instead of throwing, and leaves
                // omodel and DetailColl as they were.
                if (odsView.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }

                // Every field comes from row 0; ClsPub helpers convert the typed columns, while
                // the plain text columns use ToString().Trim(), so a DBNull column yields an empty
                // string.
                this.omodel.HYear = ClsPub.isLong(odsView.Tables[0].Rows[0]["HYear"]);
                this.omodel.HPeriod = ClsPub.isLong(odsView.Tables[0].Rows[0]["HPeriod"]);
                this.omodel.HBillType = ClsPub.isStrNull(odsView.Tables[0].Rows[0]["HBillType"]);
                this.omodel.HBillSubType = ClsPub.isStrNull(odsView.Tables[0].Rows[0]["HBillSubType"]);
                this.omodel.HInterID = ClsPub.isLong(odsView.Tables[0].Rows[0]["HInterID"]);
                this.omodel.HDate = ClsPub.isDate(odsView.Tables[0].Rows[0]["HDate"]);
                this.omodel.HBillNo = odsView.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                this.omodel.HBillStatus = ClsPub.isInt(odsView.Tables[0].Rows[0]["HBillStatus"]);
                this.omodel.HCheckItemNowID = ClsPub.isLong(odsView.Tables[0].Rows[0]["HCheckItemNowID"]);
                this.omodel.HCheckItemNextID = ClsPub.isLong(odsView.Tables[0].Rows[0]["HCheckItemNextID"]);
                this.omodel.HCheckFlowID = ClsPub.isLong(odsView.Tables[0].Rows[0]["HCheckFlowID"]);
                this.omodel.HRemark = odsView.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                // Dates such as HBackDate and HCheckDate are kept as trimmed strings, not
                // converted to dates like HDate.
                this.omodel.HBackDate = odsView.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                this.omodel.HBacker = odsView.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                this.omodel.HCheckDate = odsView.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                this.omodel.HChecker = odsView.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                this.omodel.HMaker = odsView.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                this.omodel.HMakeDate = odsView.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                this.omodel.HUpDateDate = odsView.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                this.omodel.HUpDater = odsView.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                this.omodel.HCloseDate = odsView.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                this.omodel.HCloseMan = odsView.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                this.omodel.HCloseType = ClsPub.isBool(odsView.Tables[0].Rows[0]["HCloseType"]);
                this.omodel.HDeleteDate = odsView.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                this.omodel.HDeleteMan = odsView.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();

                // The remaining header fields follow: numeric ids go through isLong, text through
                // isStrNull and HRedBlueFlag through isBool.
                this.omodel.HSupID = ClsPub.isLong(odsView.Tables[0].Rows[0]["HSupID"]);
                this.omodel.HWHID = ClsPub.isLong(odsView.Tables[0].Rows[0]["HWHID"]);
                this.omodel.HSCWHID = ClsPub.isLong(odsView.Tables[0].Rows[0]["HSCWHID"]);
                this.omodel.HEmpID = ClsPub.isLong(odsView.Tables[0].Rows[0]["HEmpID"]);
                this.omodel.HManagerID = ClsPub.isLong(odsView.Tables[0].Rows[0]["HManagerID"]);
                this.omodel.HSecManagerID = ClsPub.isLong(odsView.Tables[0].Rows[0]["HSecManagerID"]);
                this.omodel.HKeeperID = ClsPub.isLong(odsView.Tables[0].Rows[0]["HKeeperID"]);
                this.omodel.HDeptID = ClsPub.isLong(odsView.Tables[0].Rows[0]["HDeptID"]);
                this.omodel.HExplanation = ClsPub.isStrNull(odsView.Tables[0].Rows[0]["HExplanation"]);
                this.omodel.HInnerBillNo = ClsPub.isStrNull(odsView.Tables[0].Rows[0]["HInnerBillNo"]);
                this.omodel.HRedBlueFlag = ClsPub.isBool(odsView.Tables[0].Rows[0]["HRedBlueFlag"]);

                // No ORDER BY is given, so DetailColl follows the order the database returns the
                // rows in, which need not follow HEntryID.
                DataSet oDs1 = oCn.RunProcReturn("Select * from Sc_MouldStockBillSub Where HInterID=" + lngBillKey.ToString(), "Sc_MouldStockBillSub");

                // Clearing first keeps entries from an earlier ShowBill call from mixing with this
                // bill's rows; with zero entry rows the list ends up empty and the call still
                // succeeds.
                DetailColl.Clear();

                for (int i = 0; i < oDs1.Tables[0].Rows.Count; i++)
                {

                    // A new model per row, so each list item holds its own values.
                    ClsSc_MouldStockBillSub osubModel = new ClsSc_MouldStockBillSub();
                    osubModel.HInterID = ClsPub.isLong(oDs1.Tables[0].Rows[i]["HInterID"]);
                    osubModel.HEntryID = ClsPub.isLong(oDs1.Tables[0].Rows[i]["HEntryID"]);
                    osubModel.HSourceInterID = ClsPub.isLong(oDs1.Tables[0].Rows[i]["HSourceInterID"]);
                    osubModel.HSourceEntryID = ClsPub.isLong(oDs1.Tables[0].Rows[i]["HSourceEntryID"]);
                    osubModel.HSourceBillType = oDs1.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    osubModel.HSourceBillNo = oDs1.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    // Numeric columns use isDoule or isSingle per column; e.g. HQty and
                    // HRelationQty go through isDoule, while HPrice and HMoney go through
                    // isSingle.
                    osubModel.HRelationQty = ClsPub.isDoule(oDs1.Tables[0].Rows[i]["HRelationQty"]);
                    osubModel.HRelationMoney = ClsPub.isDoule(oDs1.Tables[0].Rows[i]["HRelationMoney"]);
                    osubModel.HCloseMan = ClsPub.isStrNull(oDs1.Tables[0].Rows[i]["HCloseMan"]);
                    osubModel.HCloseType = ClsPub.isBool(oDs1.Tables[0].Rows[i]["HCloseType"]);
                    osubModel.HEntryCloseDate = ClsPub.isDate(oDs1.Tables[0].Rows[i]["HEntryCloseDate"]);
                    osubModel.HRemark = oDs1.Tables[0].Rows[i]["HRemark"].ToString().Trim();

                    //模具
                    osubModel.HMaterID = ClsPub.isLong(oDs1.Tables[0].Rows[i]["HMaterID"]);
                    osubModel.HPropertyID = ClsPub.isLong(oDs1.Tables[0].Rows[i]["HPropertyID"]);
                    osubModel.HSecUnitID = ClsPub.isLong(oDs1.Tables[0].Rows[i]["HSecUnitID"]);
                    osubModel.HSecUnitRate = ClsPub.isSingle(oDs1.Tables[0].Rows[i]["HSecUnitRate"]);
                    osubModel.HUnitID = ClsPub.isLong(oDs1.Tables[0].Rows[i]["HUnitID"]);
                    osubModel.HQtyMust = ClsPub.isDoule(oDs1.Tables[0].Rows[i]["HQtyMust"]);
                    osubModel.HQty = ClsPub.isDoule(oDs1.Tables[0].Rows[i]["HQty"]);
                    osubModel.HPrice = ClsPub.isSingle(oDs1.Tables[0].Rows[i]["HPrice"]);
                    osubModel.HMoney = ClsPub.isSingle(oDs1.Tables[0].Rows[i]["HMoney"]);
                    osubModel.HWHID = ClsPub.isLong(oDs1.Tables[0].Rows[i]["HWHID"]);
                    osubModel.HSCWHID = ClsPub.isLong(oDs1.Tables[0].Rows[i]["HSCWHID"]);
                    osubModel.HSPID = ClsPub.isLong(oDs1.Tables[0].Rows[i]["HSPID"]);
                    osubModel.HSCSPID = ClsPub.isLong(oDs1.Tables[0].Rows[i]["HSCSPID"]);
                    osubModel.HSPGroupID = ClsPub.isLong(oDs1.Tables[0].Rows[i]["HSPGroupID"]);
                    osubModel.HBatchNo = ClsPub.isStrNull(oDs1.Tables[0].Rows[i]["HBatchNo"]);
                    osubModel.HDesignLife = ClsPub.isSingle(oDs1.Tables[0].Rows[i]["HDesignLife"]);
                    osubModel.HLeaveLife = ClsPub.isSingle(oDs1.Tables[0].Rows[i]["HLeaveLife"]);
                    osubModel.HUseLife = ClsPub.isSingle(oDs1.Tables[0].Rows[i]["HUseLife"]);
                    osubModel.HUseLifeQty = ClsPub.isDoule(oDs1.Tables[0].Rows[i]["HUseLifeQty"]);
                    osubModel.HNewLifeQty = ClsPub.isSingle(oDs1.Tables[0].Rows[i]["HNewLifeQty"]);
                    osubModel.HNewModel = ClsPub.isStrNull(oDs1.Tables[0].Rows[i]["HNewModel"]);
                    osubModel.HWallThickness = ClsPub.isStrNull(oDs1.Tables[0].Rows[i]["HWallThickness"]);
                    osubModel.HHardness = ClsPub.isStrNull(oDs1.Tables[0].Rows[i]["HHardness"]);
                    osubModel.HLastProdModel = ClsPub.isStrNull(oDs1.Tables[0].Rows[i]["HLastProdModel"]);
                    osubModel.HDiameter = ClsPub.isStrNull(oDs1.Tables[0].Rows[i]["HDiameter"]);
                    osubModel.HBackFlag = ClsPub.isStrNull(oDs1.Tables[0].Rows[i]["HBackFlag"]);
                    osubModel.HNowModel = ClsPub.isStrNull(oDs1.Tables[0].Rows[i]["HNowModel"]);
                    osubModel.HNowLife = ClsPub.isSingle(oDs1.Tables[0].Rows[i]["HNowLife"]);
                    osubModel.HMouldType = ClsPub.isLong(oDs1.Tables[0].Rows[i]["HMouldType"]);
                    osubModel.HInitModel = ClsPub.isStrNull(oDs1.Tables[0].Rows[i]["HInitModel"]);
                    osubModel.HInitDesignLife = ClsPub.isSingle(oDs1.Tables[0].Rows[i]["HInitDesignLife"]);
                    osubModel.HLifeUnitID = ClsPub.isLong(oDs1.Tables[0].Rows[i]["HLifeUnitID"]);
                    DetailColl.Add(osubModel);
                }

                sReturn = "显示单据成功！";
                return true;
            }

            catch (Exception ex)
            {
                // The message is stored in sReturn before rethrowing so a caller that catches can
                // still read it; if the failure hits mid-loop, DetailColl holds only the rows
                // added so far.
                sReturn = ex.Message;
                throw ex;
            }

        }
        #endregion





        #region PDA生成单据的方法

        /// <summary>
        /// Saves the header in omodel as a new bill of this type; HInterID and HBillNo identify it,
        /// and ClsPub.CurUserName is recorded as maker.
        /// </summary>
        public bool AddBill_PDA(ref string sReturn)
        {
            try
            {
                // Delete, procedure call and insert share one transaction, so on failure the
                // rollback below undoes all three together.
                oCn.BeginTran();

                // Removing any header with this HInterID first means a repeated call leaves one
                // header row for this id rather than two.
                oCn.RunProc("Delete From Sc_MouldStockBillMain  where HInterID=" + this.omodel.HInterID.ToString());
                // The procedure is given only the HInterID and the quoted, escaped bill number; it
                // runs before the header insert, inside the same transaction.
                oCn.RunProc("EXEC h_p_Sc_MouldBorrowInBillSub_Insert " + this.omodel.HInterID.ToString() + ",'" + SqlText(this.omodel.HBillNo) + "'");

                // HDate and HMakeDate both take server time from getdate(), so omodel.HDate is not
                // written; BillType and HBillSubType come from the constructor, and HRedBlueFlag
                // is passed through ClsPub.BoolToString.
                oCn.RunProc("Insert Into Sc_MouldStockBillMain   (HBillType,HBillSubType,HInterID,HBillNo,HDate,HYear,HPeriod,HRemark,HMaker,HMakeDate,HSupID,HWHID,HSCWHID,HEmpID,HManagerID,HSecManagerID,HKeeperID,HDeptID,HExplanation,HInnerBillNo,HRedBlueFlag)  values('" + this.BillType + "','" + this.HBillSubType + "'," + this.omodel.HInterID.ToString() + ",'" + SqlText(this.omodel.HBillNo) + "',getdate(), " + this.omodel.HYear.ToString() + "," + this.omodel.HPeriod.ToString() + ",'" + SqlText(this.omodel.HRemark) + "','" + SqlText(ClsPub.CurUserName) + "',getdate(), " + omodel.HSupID + "," + omodel.HWHID + "," + omodel.HSCWHID + "," + omodel.HEmpID + "," + omodel.HManagerID + "," + omodel.HSecManagerID + ", " + omodel.HKeeperID + "," + omodel.HDeptID + ",'" + SqlText(omodel.HExplanation) + "','" + SqlText(omodel.HInnerBillNo) + "'," + ClsPub.BoolToString(omodel.HRedBlueFlag) + ") ");
                

                // sReturn is set before Commit; if Commit throws, the catch below overwrites it
                // with the error message.
                sReturn = "新增单据成功！";
                this.oCn.Commit();
                return true;
            }

            catch (Exception ex)
            {
                sReturn = ex.Message;
                // The message is captured before the rollback, then the exception is rethrown to
                // the caller.
                this.oCn.RollBack();
                throw ex;
            }
        }
        #endregion


    }


}
