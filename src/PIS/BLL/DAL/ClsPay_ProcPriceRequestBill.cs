/*
 * Loads and checks one bill whose header row is in Pay_ProcPriceRequestBillMain and whose lines
 * are in Pay_ProcPriceRequestBillSub, both keyed by HInterID. ShowBill fills the shared omodel
 * header and the DetailColl line list from the database, so callers read those two members after
 * it returns true. CheckBill writes the current user and the server date into the header, then
 * passes the bill key to the stored procedure h_p_Gy_ProcPrice_Update. Both methods use the
 * inherited oCn connection and report a message through sReturn. On an exception they copy its
 * message into sReturn and rethrow.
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
    /// Bill class that inherits the oCn connection and the MvarItemKey, BillType and related
    /// fields, which its constructor sets, from ClsXt_BaseBill.
    /// </summary>
    public class ClsPay_ProcPriceRequestBill : ClsXt_BaseBill
    {
        /// <summary>
        /// Header of the bill last loaded by ShowBill; the same instance is overwritten field by
        /// field on each call rather than replaced.
        /// </summary>
        public ClsPay_ProcPriceRequestBillMain omodel = new ClsPay_ProcPriceRequestBillMain();
        /// <summary>
        /// Lines of the bill last loaded by ShowBill, one entry per detail row in the order the
        /// query returned them; emptied and refilled on each load that finds a header.
        /// </summary>
        public List<ClsPay_ProcPriceRequestBillSub> DetailColl = new List<ClsPay_ProcPriceRequestBillSub>();

        public ClsPay_ProcPriceRequestBill()
            : base()
        {

            // Only one detail table is named; the three extra sub keys stay empty.
            MvarItemKeySub = "Pay_ProcPriceRequestBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Pay_ProcPriceRequestBillMain";

            // Report title and bill codes carried in the base class fields; BillType and
            // HBillSubType hold the same code.
            MvarReportTitle = "定额申请表";
            this.BillType = "2219";
            this.HBillSubType = "2219";
        }

        ~ClsPay_ProcPriceRequestBill()
        {
            DetailColl = null;
        }

        #region 显示计件申请单

        /// <summary>
        /// Reads the header row whose HInterID equals lngBillKey, then every detail row with that
        /// key, converting each column through the ClsPub helpers into omodel and DetailColl. When
        /// no header row exists it returns false with a not-found message and leaves omodel and
        /// DetailColl as they were. Otherwise it returns true with a success message.
        /// </summary>
        public override bool ShowBill(Int64 lngBillKey, ref string sReturn)
        {
            try
            {
                DataSet oDataSet = (DataSet)oCn.RunProcReturn("Select * from Pay_ProcPriceRequestBillMain Where HInterID=" + lngBillKey.ToString(), "Pay_ProcPriceRequestBillMain");
                if (oDataSet.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }

                // Only the first row of the header result is used.
                omodel.HYear = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(oDataSet.Tables[0].Rows[0]["HDate"]);
                // Bill number, remark and the audit columns such as HCheckDate or HMakeDate are
                // taken with ToString and Trim, so those dates arrive as text, while HDate goes
                // through ClsPub.isDate.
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

                omodel.HDeptID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HDeptID"]);
                omodel.HExplanation = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HExplanation"]);
                omodel.HInnerBillNo = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HInnerBillNo"]);


                // The detail query runs after omodel has been overwritten, and DetailColl is
                // cleared only once this query returns, so an exception here leaves the new header
                // paired with the previous bill's lines.
                DataSet oDataSet1 = (DataSet)oCn.RunProcReturn("Select * from Pay_ProcPriceRequestBillSub Where HInterID=" + lngBillKey.ToString(), "Pay_ProcPriceRequestBillSub");

                DetailColl.Clear();
                // The Int64 counter is cast back to Int32 for each row index, because
                // DataRowCollection is indexed by int.
                for (Int64 i = 0; i < oDataSet1.Tables[0].Rows.Count; i++)
                {
                    ClsPay_ProcPriceRequestBillSub oclsSub1 = new ClsPay_ProcPriceRequestBillSub();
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
                    oclsSub1.HProcID = ClsPub.isLong(oDataSet1.Tables[0].Rows[(Int32)i]["HProcID"]);
                    oclsSub1.HOldPrice = ClsPub.isDoule(oDataSet1.Tables[0].Rows[(Int32)i]["HOldPrice"]);
                    oclsSub1.HOldFixPrice = ClsPub.isDoule(oDataSet1.Tables[0].Rows[(Int32)i]["HOldFixPrice"]);
                    oclsSub1.HPrice = ClsPub.isDoule(oDataSet1.Tables[0].Rows[(Int32)i]["HPrice"]);
                    oclsSub1.HFixPrice = ClsPub.isDoule(oDataSet1.Tables[0].Rows[(Int32)i]["HFixPrice"]);
                    oclsSub1.HBeginDate = ClsPub.isDate(oDataSet1.Tables[0].Rows[(Int32)i]["HBeginDate"]);
                    oclsSub1.HEndDate = ClsPub.isDate(oDataSet1.Tables[0].Rows[(Int32)i]["HEndDate"]);
                    oclsSub1.HCostFlag = ClsPub.isBool(oDataSet1.Tables[0].Rows[(Int32)i]["HCostFlag"]);
                    oclsSub1.HSourceID = ClsPub.isLong(oDataSet1.Tables[0].Rows[(Int32)i]["HSourceID"]);

                    DetailColl.Add(oclsSub1);
                }

                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                // The message is stored in sReturn before rethrowing, so a caller that catches the
                // exception can still read it through the ref parameter.
                throw ex;
            }
        }
        #endregion

       
        /// <summary>
        /// Writes the current user name into HChecker and the server date into HCheckDate, with
        /// single quotes doubled so each value stays one SQL literal, then runs
        /// h_p_Gy_ProcPrice_Update with the bill key. The two statements are not in a transaction,
        /// so if the procedure fails, the checker and date already written remain. No status or
        /// existing checker is tested before the update. On success sReturn is set to an empty
        /// string.
        /// </summary>
        public bool CheckBill(Int64 lngBillKey, ref string sReturn)
        {
            try
            {

                string sName = ClsPub.CurUserName;
                string sDate = ClsPub.GetServerDate(-1);
                oCn.RunProc(" Update Pay_ProcPriceRequestBillMain set HChecker='" + (sName ?? "").Replace("'", "''") + "',HCheckDate='" + (sDate ?? "").Replace("'", "''") + "' Where HInterID=" + lngBillKey.ToString());

                //工序定额更新
                oCn.RunProc("exec h_p_Gy_ProcPrice_Update " + lngBillKey.ToString());
                sReturn = "";
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                throw ex;
            }
        }
    }

}
