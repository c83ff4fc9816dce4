/*
 * Reads and writes a mould bill whose header is in Sc_MouldStockBillMain and whose lines are in
 * Sc_MouldStockBillSub, keyed by HInterID, and offers two lookups. ShowBill loads one bill into
 * the shared omodel header and the DetailColl list. AddBill_PDA works the other way: inside one
 * transaction it rewrites the header from omodel, while a stored procedure inserts the lines. Add1
 * totals HUseLIfe over all lines for one HMaterID. get_MouldProdOutInfoByBarCode builds a single
 * detail line from a barcode lookup procedure. Every query goes through the inherited oCn
 * connection.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Collections.Generic;
using Pub_Class;
using SQLHelper;
using Model;
using DBUtility;

namespace DAL
{
    /// <summary>
    /// Bill class that inherits the oCn connection and the MvarItemKey, BillType and related fields
    /// from ClsXt_BaseBill.
    /// </summary>
    public class ClsSc_MouldProdOutBill : ClsXt_BaseBill
    {
        /// <summary>
        /// Header model, filled by ShowBill and read by AddBill_PDA, which needs HInterID, HBillNo,
        /// HDeptID, HKeeperID, HManagerID and HBillerID set beforehand.
        /// </summary>
        public ClsSc_MouldProdOutBillMain omodel = new ClsSc_MouldProdOutBillMain();
        /// <summary>
        /// Lines of the bill last loaded by ShowBill; AddBill_PDA does not read this list, since
        /// its lines come from a stored procedure.
        /// </summary>
        public List<ClsSc_MouldProdOutBillSub> DetailColl = new List<ClsSc_MouldProdOutBillSub>();

        public ClsSc_MouldProdOutBill()
            : base()
        {

            // The item keys name the Sc_MouldStockBill tables, the same tables every query in this
            // class uses, not tables named after the class.
            MvarItemKeySub = "Sc_MouldStockBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Sc_MouldStockBillMain";

            // Report title and bill codes carried in the base class fields; BillType also supplies
            // HBillType when AddBill_PDA inserts a header.
            MvarReportTitle = "模具领用单";
            this.BillType = "3796";
            this.HBillSubType = "3796";
        }

        ~ClsSc_MouldProdOutBill()
        {
            DetailColl = null;
        }

        #region 显示模具领用单

        /// <summary>
        /// Reads the header row whose HInterID equals lngBillKey, then every detail row with that
        /// key, into omodel and DetailColl through the ClsPub converters. When no header row exists
        /// it returns false with a not-found message and changes nothing. Otherwise it returns true
        /// with a success message. Only the first header row is used.
        /// </summary>
        public override bool ShowBill(Int64 lngBillKey, ref string sReturn)
        {
            try
            {
                DataSet oDataSet = (DataSet)oCn.RunProcReturn("Select * from Sc_MouldStockBillMain Where HInterID=" + lngBillKey.ToString(), "Sc_MouldStockBillMain");
                if (oDataSet.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }

                omodel.HYear = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(oDataSet.Tables[0].Rows[0]["HDate"]);
                omodel.HBillNo = oDataSet.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(oDataSet.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = oDataSet.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HBackDate = oDataSet.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = oDataSet.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = oDataSet.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = oDataSet.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HMaker = oDataSet.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = oDataSet.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = oDataSet.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = oDataSet.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCloseDate = oDataSet.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = oDataSet.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HCloseType = ClsPub.isBool(oDataSet.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = oDataSet.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = oDataSet.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();

                omodel.HSupID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HSupID"]);
                omodel.HWHID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HWHID"]);
                omodel.HSCWHID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HSCWHID"]);
                omodel.HEmpID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HEmpID"]);
                omodel.HManagerID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HManagerID"]);
                omodel.HSecManagerID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HSecManagerID"]);
                omodel.HKeeperID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HKeeperID"]);
                omodel.HDeptID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HDeptID"]);
                omodel.HExplanation = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HExplanation"]);
                omodel.HInnerBillNo = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HInnerBillNo"]);
                omodel.HRedBlueFlag = ClsPub.isBool(oDataSet.Tables[0].Rows[0]["HRedBlueFlag"]);


                // The detail query runs after omodel has been overwritten, and DetailColl is
                // cleared only once this query returns, so an exception here leaves the new header
                // paired with the previous bill's lines.
                DataSet oDataSet1 = (DataSet)oCn.RunProcReturn("Select * from Sc_MouldStockBillSub Where HInterID=" + lngBillKey.ToString(), "Sc_MouldStockBillSub");

                DetailColl.Clear();
                // The Int64 counter is cast to Int32 for each row index, because DataRowCollection
                // is indexed by int.
                for (Int64 i = 0; i < oDataSet1.Tables[0].Rows.Count; i++)
                {
                    ClsSc_MouldProdOutBillSub oclsSub1 = new ClsSc_MouldProdOutBillSub();
                    oclsSub1.HInterID = ClsPub.isLong(oDataSet1.Tables[0].Rows[(Int32)i]["HInterID"]);
                    oclsSub1.HEntryID = ClsPub.isLong(oDataSet1.Tables[0].Rows[(Int32)i]["HEntryID"]);
                    oclsSub1.HSourceInterID = ClsPub.isLong(oDataSet1.Tables[0].Rows[(Int32)i]["HSourceInterID"]);
                    oclsSub1.HSourceEntryID = ClsPub.isLong(oDataSet1.Tables[0].Rows[(Int32)i]["HSourceEntryID"]);
                    oclsSub1.HSourceBillType = oDataSet1.Tables[0].Rows[(Int32)i]["HSourceBillType"].ToString().Trim();
                    oclsSub1.HSourceBillNo = oDataSet1.Tables[0].Rows[(Int32)i]["HSourceBillNo"].ToString().Trim();
                    oclsSub1.HRelationQty = ClsPub.isDoule(oDataSet1.Tables[0].Rows[(Int32)i]["HRelationQty"]);
                    oclsSub1.HRelationMoney = ClsPub.isDoule(oDataSet1.Tables[0].Rows[(Int32)i]["HRelationMoney"]);
                    oclsSub1.HCloseMan = ClsPub.isStrNull(oDataSet1.Tables[0].Rows[(Int32)i]["HCloseMan"]);

                    oclsSub1.HCloseType = ClsPub.isBool(oDataSet1.Tables[0].Rows[(Int32)i]["HCloseType"]);
                    oclsSub1.HEntryCloseDate = ClsPub.isDate(oDataSet1.Tables[0].Rows[(Int32)i]["HEntryCloseDate"]);
                    oclsSub1.HRemark = oDataSet1.Tables[0].Rows[(Int32)i]["HRemark"].ToString().Trim();

                    oclsSub1.HMaterID = ClsPub.isLong(oDataSet1.Tables[0].Rows[(Int32)i]["HMaterID"]);
                    oclsSub1.HPropertyID = ClsPub.isLong(oDataSet1.Tables[0].Rows[(Int32)i]["HPropertyID"]);
                    oclsSub1.HSecUnitID = ClsPub.isLong(oDataSet1.Tables[0].Rows[(Int32)i]["HSecUnitID"]);
                    // HSecUnitRate is the only field read as single precision; quantities, prices,
                    // money and the life values are read as double.
                    oclsSub1.HSecUnitRate = ClsPub.isSingle(oDataSet1.Tables[0].Rows[(Int32)i]["HSecUnitRate"]);
                    oclsSub1.HUnitID = ClsPub.isLong(oDataSet1.Tables[0].Rows[(Int32)i]["HUnitID"]);
                    oclsSub1.HQtyMust = ClsPub.isDoule(oDataSet1.Tables[0].Rows[(Int32)i]["HQtyMust"]);
                    oclsSub1.HQty = ClsPub.isDoule(oDataSet1.Tables[0].Rows[(Int32)i]["HQty"]);
                    oclsSub1.HPrice = ClsPub.isDoule(oDataSet1.Tables[0].Rows[(Int32)i]["HPrice"]);
                    oclsSub1.HMoney = ClsPub.isDoule(oDataSet1.Tables[0].Rows[(Int32)i]["HMoney"]);
                    oclsSub1.HWHID = ClsPub.isLong(oDataSet1.Tables[0].Rows[(Int32)i]["HWHID"]);
                    oclsSub1.HSCWHID = ClsPub.isLong(oDataSet1.Tables[0].Rows[(Int32)i]["HSCWHID"]);
                    oclsSub1.HSPID = ClsPub.isLong(oDataSet1.Tables[0].Rows[(Int32)i]["HSPID"]);
                    oclsSub1.HSCSPID = ClsPub.isLong(oDataSet1.Tables[0].Rows[(Int32)i]["HSCSPID"]);
                    oclsSub1.HSPGroupID = ClsPub.isLong(oDataSet1.Tables[0].Rows[(Int32)i]["HSPGroupID"]);
                    oclsSub1.HBatchNo = ClsPub.isStrNull(oDataSet1.Tables[0].Rows[(Int32)i]["HBatchNo"]);
                    // HDesignLife, HLeaveLife and HUseLife are copied as stored; nothing here
                    // computes one from the others.
                    oclsSub1.HDesignLife = ClsPub.isDoule(oDataSet1.Tables[0].Rows[(Int32)i]["HDesignLife"]);
                    oclsSub1.HLeaveLife = ClsPub.isDoule(oDataSet1.Tables[0].Rows[(Int32)i]["HLeaveLife"]);
                    oclsSub1.HUseLife = ClsPub.isDoule(oDataSet1.Tables[0].Rows[(Int32)i]["HUseLife"]);


                    // Two sets of order links, HPOOrder and HSeOrder, each copied as interior ID,
                    // entry ID and bill number.
                    oclsSub1.HPOOrderInterID = ClsPub.isLong(oDataSet1.Tables[0].Rows[(Int32)i]["HPOOrderInterID"]);
                    oclsSub1.HPOOrderEntryID = ClsPub.isLong(oDataSet1.Tables[0].Rows[(Int32)i]["HPOOrderEntryID"]);
                    oclsSub1.HPOOrderBillNo = ClsPub.isStrNull(oDataSet1.Tables[0].Rows[(Int32)i]["HPOOrderBillNo"]);

                    oclsSub1.HSeOrderInterID = ClsPub.isLong(oDataSet1.Tables[0].Rows[(Int32)i]["HSeOrderInterID"]);
                    oclsSub1.HSeOrderEntryID = ClsPub.isLong(oDataSet1.Tables[0].Rows[(Int32)i]["HSeOrderEntryID"]);
                    oclsSub1.HSeOrderBillNo = ClsPub.isStrNull(oDataSet1.Tables[0].Rows[(Int32)i]["HSeOrderBillNo"]);
                    DetailColl.Add(oclsSub1);
                }

                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                // sReturn holds the message before the rethrow, so a caller that catches the
                // exception can still read it.
                throw ex;
            }
        }
        #endregion

        /// <summary>
        /// 根据模具编号查出模具使用寿命
        /// </summary>
        public Int64 Add1(Int64 HMould)
        {
            // Sums HUseLIfe over every detail line whose HMaterID equals HMould, across all bills.
            // An aggregate without GROUP BY returns one row even when no line matches, so in that
            // case the result comes from ClsPub.isLong applied to a NULL sum rather than from the
            // zero branch. Any exception returns -1, which callers can tell apart from a real
            // total.
            try
            {
                DataSet dt = (DataSet)oCn.RunProcReturn("Select sum(HUseLIfe) as sHUseLife from Sc_MouldStockBillSub Where HMaterID=" + HMould.ToString(), "Sc_MouldStockBillSub");
                if (dt.Tables[0].Rows.Count == 0)
                {
                    return 0;
                }
                return ClsPub.isLong(dt.Tables[0].Rows[0]["sHUseLife"]);
            }
            catch (Exception)
            {
                return -1;
            }
        }

        #region 根据单据主表添加单据
        /// <summary>
        /// Rebuilds the bill for omodel.HInterID in one transaction. It deletes the old header row,
        /// runs h_p_Sc_MouldProdOutBillSub_Insert with the interior ID and bill number, and inserts
        /// a new header row from omodel. On any error it rolls back, stores the message in sReturn
        /// and rethrows, so no partial delete or insert remains.
        /// </summary>
        public bool AddBill_PDA(ref string sReturn)
        {
            try
            {
                // Single quotes are doubled so the bill number stays one SQL literal in both the
                // procedure call and the INSERT; a null bill number becomes an empty string.
                string sBillNo = (omodel.HBillNo ?? "").Replace("'", "''");
                oCn.BeginTran();
                //删除模具领用单主表
                oCn.RunProc("Delete From Sc_MouldStockBillMain  where HInterID=" + omodel.HInterID.ToString());
                // The line procedure runs between the delete and the insert, so no header row
                // exists for this HInterID while it runs.
                oCn.RunProc("EXEC h_p_Sc_MouldProdOutBillSub_Insert " + omodel.HInterID.ToString() + ",'" + sBillNo + "'");

                // Only these eight columns are written; other omodel header fields such as HSupID,
                // HWHID or HExplanation are not set here. HDate is the database server's current
                // date cut by convert style 120 to yyyy-mm-dd, not omodel.HDate.
                oCn.RunProc("INSERT INTO Sc_MouldStockBillMain (HInterID,HBillNo,HBillType,HDate "
                   + " ,HDeptID "
                   + " ,HKeeperID,HManagerID,HBillerID "
                   + " )  VALUES (" +
                    omodel.HInterID.ToString() + ",'" + sBillNo + "',"
                   + "'" + BillType + "'"
                   + ",convert(varchar(10),getdate(),120)," + omodel.HDeptID.ToString()
                   + "," + omodel.HKeeperID.ToString() + "," + omodel.HManagerID.ToString() + "," + omodel.HBillerID.ToString() + ""
                   + ")");

                sReturn = "新增单据成功！";
                oCn.Commit();
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                oCn.RollBack();
                throw ex;
            }
        }
        #endregion

        //根据条码 获取跟条码绑定在一起的信息
        public ClsSc_MouldProdOutBillSub get_MouldProdOutInfoByBarCode(string sBarCode)
        {
            try
            {
                // Calls h_p_Sc_MouldProdOutInfoByBarCode with the quote-escaped barcode and copies
                // the first result row into a new detail line. HAmount becomes HMoney, and
                // HBarCode is the barcode passed in rather than a returned value. It returns null
                // when the dataset is null or has no rows. On an exception it appends a fixed
                // failure text and the message to the shared ClsPub.sExeReturnInfo and also
                // returns null, so only that text tells a failure from a missing barcode.
                ClsSc_MouldProdOutBillSub onewsub = new ClsSc_MouldProdOutBillSub();

                DataSet oDataSet = (DataSet)oCn.RunProcReturn("exec h_p_Sc_MouldProdOutInfoByBarCode '" + (sBarCode ?? "").Replace("'", "''") + "'", "xt_xtgnb", ref ClsPub.sExeReturnInfo);
                if (oDataSet == null || oDataSet.Tables[0].Rows.Count == 0)
                {
                    return null;
                }
                else
                {
                    onewsub.HMoney = ClsPub.isDoule(oDataSet.Tables[0].Rows[0]["HAmount"]);
                    onewsub.HPrice = ClsPub.isDoule(oDataSet.Tables[0].Rows[0]["HPrice"]);
                    onewsub.HQty = ClsPub.isDoule(oDataSet.Tables[0].Rows[0]["HQty"]);
                    onewsub.HBarCode = sBarCode;
                    onewsub.HBatchNo = oDataSet.Tables[0].Rows[0]["HBatchNo"].ToString();
                    onewsub.HMaterID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HMaterID"]);
                    return onewsub;
                }

            }
            catch (Exception ex)
            {
                ClsPub.sExeReturnInfo = ClsPub.sExeReturnInfo + "根据条码获取相应信息失败！" + ex.Message;
                return null;
            }
        }


    }
}
