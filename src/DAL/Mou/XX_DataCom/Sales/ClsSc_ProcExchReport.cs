/*
 * Reads one bill of type 3773 from its header table and detail table and copies every column into
 * in-memory models. Both tables are matched on the same HInterID value. The constructor sets the
 * table names, title and bill type on the base bill class. ShowBill first fills the public omodel
 * from the single header row, then rebuilds DetailColl with one detail model per matching detail
 * row. Callers should read omodel and DetailColl only after ShowBill returns true, because both
 * fields live on the instance and keep their contents between calls.
 */
#region 命名空间

using System;
using System.Data;
using Pub_Class;
using System.Collections.Generic;
using DBUtility;
using Model;

#endregion


namespace DAL
{   
    /// <summary>
    /// 工序流转卡汇报单数据访问层 
    ///</summary>
    public class ClsSc_ProcExchReport : ClsXt_BaseBill
    {
        #region ==构造函数==
        /// <summary>
        /// 构造函数
        /// </summary>
        public ClsSc_ProcExchReport()
        {
            // MvarItemKeySub and MvarItemKey name the same detail and header tables that ShowBill
            // queries with literal SQL, so renaming a table means changing both this constructor
            // and the two queries.
            MvarItemKeySub = "Sc_ProcExchReportSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Sc_ProcExchReportMain";
            MvarReportTitle = "工序流转卡汇报单";
            // The bill type and the bill subtype get the same code here.
            this.BillType = "3773";
            this.HBillSubType = "3773";
        }
        /// <summary>
        /// This is the header model that ShowBill fills. It is never replaced, only overwritten
        /// field by field, so it still holds the previous bill's values when a later ShowBill call
        /// fails or finds nothing.
        /// </summary>
        public Model.ClsSc_ProcExchReportMain omodel = new Model.ClsSc_ProcExchReportMain();
        /// <summary>
        /// This list holds the detail lines of the bill last loaded by ShowBill, in the order the
        /// detail query returned them. ShowBill empties it before each reload, so repeated calls do
        /// not pile up lines.
        /// </summary>
        public List<Model.ClsSc_ProcExchReportSub> DetailColl = new List<Model.ClsSc_ProcExchReportSub>();


        /// <summary>
        /// The finalizer only drops the reference to the detail list; it frees no database or other
        /// resource.
        /// </summary>
        ~ClsSc_ProcExchReport()
        {
            DetailColl = null;
        }
        #endregion

        #region ==方法==


        /// <summary>
        /// 显示单据(用于单据维护)
        /// </summary>
        /// <param name="lngBillKey">单据内码</param>
        /// <param name="sReturn">反馈信息</param>
        /// <returns></returns>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            // If anything fails inside this block, the exception message is copied into sReturn
            // and the exception is thrown again, so callers must catch it as well as check the
            // bool result.
            try
            {
                // The key is a long, so the WHERE clause can only contain a number. The header row
                // is then read from the first table of the returned DataSet.
                DataSet dsMain = oCn.RunProcReturn("Select * from Sc_ProcExchReportMain Where HInterID=" + lngBillKey.ToString(), "Sc_ProcExchReportMain");

                // When no header row matches, the method returns before touching omodel or
                // DetailColl, so both keep what the previous call loaded.
                if (dsMain.Tables[0].Rows.Count == 0) { sReturn = "单据未找到！"; return false; }
                //单据头

                omodel.HInterID = ClsPub.isLong(dsMain.Tables[0].Rows[0]["HInterID"]);
                // Every header value is read from row 0 only. Indexing by column name throws if
                // the table lacks that column, and the catch block then reports and rethrows it.
                omodel.HBillNo = dsMain.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                // The business date goes through ClsPub.isDate, while the audit stamps further
                // down are copied as raw trimmed text.
                omodel.HDate = ClsPub.isDate(dsMain.Tables[0].Rows[0]["HDate"]);
                omodel.HYear = ClsPub.isLong(dsMain.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(dsMain.Tables[0].Rows[0]["HPeriod"]);
                omodel.HCheckItemNowID = ClsPub.isLong(dsMain.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(dsMain.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(dsMain.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = dsMain.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                // HBillStatus is converted with isInt, and the two bill-type columns go through
                // isStrNull rather than ToString.
                omodel.HBillStatus = ClsPub.isInt(dsMain.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HBillType = ClsPub.isStrNull(dsMain.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(dsMain.Tables[0].Rows[0]["HBillSubType"]);
                // These maker, updater, back, check, close and delete stamps are copied as trimmed
                // strings. A database null becomes an empty string through DBNull.ToString().
                omodel.HMaker = dsMain.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = dsMain.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = dsMain.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = dsMain.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HBackDate = dsMain.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = dsMain.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = dsMain.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = dsMain.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HCloseDate = dsMain.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = dsMain.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HDeleteDate = dsMain.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = dsMain.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();

                // These lines copy the production-order link and the department, group, material
                // and unit references, each as an ID plus a trimmed number string.
                omodel.HICMOInterID = ClsPub.isLong(dsMain.Tables[0].Rows[0]["HICMOInterID"]);
                omodel.HICMOBillNo = dsMain.Tables[0].Rows[0]["HICMOBillNo"].ToString().Trim();
                omodel.HDeptID = ClsPub.isLong(dsMain.Tables[0].Rows[0]["HDeptID"]);
                omodel.HDeptNumber = dsMain.Tables[0].Rows[0]["HDeptNumber"].ToString().Trim();
                omodel.HGroupID = ClsPub.isLong(dsMain.Tables[0].Rows[0]["HGroupID"]);
                omodel.HGroupNumber = dsMain.Tables[0].Rows[0]["HGroupNumber"].ToString().Trim();
                omodel.HMaterID = ClsPub.isLong(dsMain.Tables[0].Rows[0]["HMaterID"]);
                omodel.HMaterNumber = dsMain.Tables[0].Rows[0]["HMaterNumber"].ToString().Trim();
                omodel.HUnitID = ClsPub.isLong(dsMain.Tables[0].Rows[0]["HUnitID"]);
                omodel.HUnitNumber = dsMain.Tables[0].Rows[0]["HUnitNumber"].ToString().Trim();
                // The planned and in-stock quantities are read with isDoule, and the summed times
                // with isSingle.
                omodel.HPlanQty = ClsPub.isDoule(dsMain.Tables[0].Rows[0]["HPlanQty"]);
                omodel.HInStockQty = ClsPub.isDoule(dsMain.Tables[0].Rows[0]["HInStockQty"]);
                omodel.HSumTimes = ClsPub.isSingle(dsMain.Tables[0].Rows[0]["HSumTimes"]);
                omodel.HExplanation = dsMain.Tables[0].Rows[0]["HExplanation"].ToString().Trim();
                omodel.HInnerBillNo = dsMain.Tables[0].Rows[0]["HInnerBillNo"].ToString().Trim();
                //单据体
                DataSet dsDetail = oCn.RunProcReturn("Select * from Sc_ProcExchReportSub Where HInterID=" + lngBillKey.ToString(), "Sc_ProcExchReportSub");
                // The list is cleared only after the header has loaded. A failure in the detail
                // query therefore leaves the new header alongside the old detail lines.
                DetailColl.Clear();
                // The loop builds one new detail model per returned row, so zero rows leaves
                // DetailColl empty while the method still reports success.
                for (int iRow = 0; iRow < dsDetail.Tables[0].Rows.Count; iRow++)
                {
                    Model.ClsSc_ProcExchReportSub od = new Model.ClsSc_ProcExchReportSub();

                    // The first block copies the row keys, the source-document link, the related
                    // quantity and money, and the line close fields.
                    od.HInterID = ClsPub.isLong(dsDetail.Tables[0].Rows[iRow]["HInterID"]);
                    od.HBillNo_bak = dsDetail.Tables[0].Rows[iRow]["HBillNo_bak"].ToString().Trim();
                    od.HEntryID = ClsPub.isLong(dsDetail.Tables[0].Rows[iRow]["HEntryID"]);
                    od.HSourceInterID = ClsPub.isLong(dsDetail.Tables[0].Rows[iRow]["HSourceInterID"]);
                    od.HSourceEntryID = ClsPub.isLong(dsDetail.Tables[0].Rows[iRow]["HSourceEntryID"]);
                    od.HSourceBillType = dsDetail.Tables[0].Rows[iRow]["HSourceBillType"].ToString().Trim();
                    od.HSourceBillNo = dsDetail.Tables[0].Rows[iRow]["HSourceBillNo"].ToString().Trim();
                    od.HRelationQty = ClsPub.isDoule(dsDetail.Tables[0].Rows[iRow]["HRelationQty"]);
                    od.HRelationMoney = ClsPub.isDoule(dsDetail.Tables[0].Rows[iRow]["HRelationMoney"]);
                    od.HCloseMan = ClsPub.isStrNull(dsDetail.Tables[0].Rows[iRow]["HCloseMan"]);
                    od.HCloseType = ClsPub.isBool(dsDetail.Tables[0].Rows[iRow]["HCloseType"]);
                    od.HEntryCloseDate = ClsPub.isDate(dsDetail.Tables[0].Rows[iRow]["HEntryCloseDate"]);
                    od.HRemark = dsDetail.Tables[0].Rows[iRow]["HRemark"].ToString().Trim();

                    // This block copies the process, material and employee references, plus the
                    // actual begin and end dates converted through isDate.
                    od.HProcID = ClsPub.isLong(dsDetail.Tables[0].Rows[iRow]["HProcID"]);
                    od.HProcNumber = dsDetail.Tables[0].Rows[iRow]["HProcNumber"].ToString().Trim();
                    od.HMaterID = ClsPub.isLong(dsDetail.Tables[0].Rows[iRow]["HMaterID"]);
                    od.HMaterNumber = dsDetail.Tables[0].Rows[iRow]["HMaterNumber"].ToString().Trim();
                    od.HEmpID = ClsPub.isLong(dsDetail.Tables[0].Rows[iRow]["HEmpID"]);
                    od.HEmpNumber = dsDetail.Tables[0].Rows[iRow]["HEmpNumber"].ToString().Trim();
                    od.HSourceID = ClsPub.isLong(dsDetail.Tables[0].Rows[iRow]["HSourceID"]);
                    od.HRelBeginDate = ClsPub.isDate(dsDetail.Tables[0].Rows[iRow]["HRelBeginDate"]);
                    od.HRelEndDate = ClsPub.isDate(dsDetail.Tables[0].Rows[iRow]["HRelEndDate"]);

                    // The quantity, defect, waste, price, money, rate, secondary-unit and pay
                    // columns are converted one by one with either isDoule or isSingle. Each
                    // column keeps the converter already used for it.
                    od.HTimes = ClsPub.isSingle(dsDetail.Tables[0].Rows[iRow]["HTimes"]);
                    od.HQty = ClsPub.isDoule(dsDetail.Tables[0].Rows[iRow]["HQty"]);
                    od.HCheckQty = ClsPub.isDoule(dsDetail.Tables[0].Rows[iRow]["HCheckQty"]);
                    od.HBadCount = ClsPub.isSingle(dsDetail.Tables[0].Rows[iRow]["HBadCount"]);
                    od.HWasterQty = ClsPub.isSingle(dsDetail.Tables[0].Rows[iRow]["HWasterQty"]);
                    od.HWasterQty2 = ClsPub.isSingle(dsDetail.Tables[0].Rows[iRow]["HWasterQty2"]);
                    od.HWeight = ClsPub.isDoule(dsDetail.Tables[0].Rows[iRow]["HWeight"]);
                    od.HPrice = ClsPub.isDoule(dsDetail.Tables[0].Rows[iRow]["HPrice"]);
                    od.HMoney = ClsPub.isSingle(dsDetail.Tables[0].Rows[iRow]["HMoney"]);
                    od.HBadPrirce = ClsPub.isSingle(dsDetail.Tables[0].Rows[iRow]["HBadPrirce"]);
                    od.HBadMoney = ClsPub.isSingle(dsDetail.Tables[0].Rows[iRow]["HBadMoney"]);
                    od.HWasterPrice = ClsPub.isSingle(dsDetail.Tables[0].Rows[iRow]["HWasterPrice"]);
                    od.HWasterMoney = ClsPub.isSingle(dsDetail.Tables[0].Rows[iRow]["HWasterMoney"]);
                    od.HQualityRate = ClsPub.isSingle(dsDetail.Tables[0].Rows[iRow]["HQualityRate"]);
                    od.HSecUnitQty1 = ClsPub.isDoule(dsDetail.Tables[0].Rows[iRow]["HSecUnitQty1"]);
                    od.HSecUnitRate1 = ClsPub.isSingle(dsDetail.Tables[0].Rows[iRow]["HSecUnitRate1"]);
                    od.HSecUnitQty2 = ClsPub.isDoule(dsDetail.Tables[0].Rows[iRow]["HSecUnitQty2"]);
                    od.HSecUnitRate2 = ClsPub.isSingle(dsDetail.Tables[0].Rows[iRow]["HSecUnitRate2"]);
                    od.HUsingQty = ClsPub.isSingle(dsDetail.Tables[0].Rows[iRow]["HUsingQty"]);
                    od.HSelfBadCount = ClsPub.isSingle(dsDetail.Tables[0].Rows[iRow]["HSelfBadCount"]);
                    od.HPreBadCount = ClsPub.isSingle(dsDetail.Tables[0].Rows[iRow]["HPreBadCount"]);
                    od.HPayMentQty = ClsPub.isSingle(dsDetail.Tables[0].Rows[iRow]["HPayMentQty"]);
                    od.HOtherDeduct = ClsPub.isSingle(dsDetail.Tables[0].Rows[iRow]["HOtherDeduct"]);
                    od.HRelPay = ClsPub.isSingle(dsDetail.Tables[0].Rows[iRow]["HRelPay"]);

                    // The five spare text columns are copied verbatim after trimming.
                    od.HOtherItem1 = dsDetail.Tables[0].Rows[iRow]["HOtherItem1"].ToString().Trim();
                    od.HOtherItem2 = dsDetail.Tables[0].Rows[iRow]["HOtherItem2"].ToString().Trim();
                    od.HOtherItem3 = dsDetail.Tables[0].Rows[iRow]["HOtherItem3"].ToString().Trim();
                    od.HOtherItem4 = dsDetail.Tables[0].Rows[iRow]["HOtherItem4"].ToString().Trim();
                    od.HOtherItem5 = dsDetail.Tables[0].Rows[iRow]["HOtherItem5"].ToString().Trim();

                    od.HPackType = dsDetail.Tables[0].Rows[iRow]["HPackType"].ToString().Trim();
                    // These lines copy the checker employee and the process-plan source line as an
                    // interior ID, an entry ID and a bill number.
                    od.HCheckEmpID = ClsPub.isLong(dsDetail.Tables[0].Rows[iRow]["HCheckEmpID"]);
                    od.HProcPlanInterID = ClsPub.isLong(dsDetail.Tables[0].Rows[iRow]["HProcPlanInterID"]);
                    od.HProcPlanEntryID = ClsPub.isLong(dsDetail.Tables[0].Rows[iRow]["HProcPlanEntryID"]);
                    od.HProcPlanBillNo = dsDetail.Tables[0].Rows[iRow]["HProcPlanBillNo"].ToString().Trim();

                    // These lines copy links to the production order, the outsourcing order and
                    // the sales order, each stored as an interior ID, an entry ID and a bill
                    // number where one exists.
                    od.HICMOInterID = ClsPub.isLong(dsDetail.Tables[0].Rows[iRow]["HICMOInterID"]);
                    od.HICMOBillNo = dsDetail.Tables[0].Rows[iRow]["HICMOBillNo"].ToString().Trim();
                    od.HWWOrderInterID = ClsPub.isLong(dsDetail.Tables[0].Rows[iRow]["HWWOrderInterID"]);
                    od.HWWOrderEntryID = ClsPub.isLong(dsDetail.Tables[0].Rows[iRow]["HWWOrderEntryID"]);
                    od.HWWOrderBillNo = dsDetail.Tables[0].Rows[iRow]["HWWOrderBillNo"].ToString().Trim();
                    od.HSeOrderInterID = ClsPub.isLong(dsDetail.Tables[0].Rows[iRow]["HSeOrderInterID"]);
                    od.HSeOrderEntryID = ClsPub.isLong(dsDetail.Tables[0].Rows[iRow]["HSeOrderEntryID"]);
                    od.HSeOrderBillNo = dsDetail.Tables[0].Rows[iRow]["HSeOrderBillNo"].ToString().Trim();

                    // This is the link back to the process transfer card line that the report line
                    // refers to.
                    od.HProcExchInterID = ClsPub.isLong(dsDetail.Tables[0].Rows[iRow]["HProcExchInterID"]);
                    od.HProcExchEntryID = ClsPub.isLong(dsDetail.Tables[0].Rows[iRow]["HProcExchEntryID"]);
                    od.HProcExchBillNo = dsDetail.Tables[0].Rows[iRow]["HProcExchBillNo"].ToString().Trim();

                    // Lines are appended in loop order, which is the row order of the detail
                    // DataSet.
                    DetailColl.Add(od);
                }
                // sReturn is set to a success message only after both header and details have
                // loaded.
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception Err)
            {
                // The message is saved before rethrowing, so a caller that catches the exception
                // can still read it from sReturn.
                sReturn = Err.Message;
                throw Err;
            }
        }
        #endregion
    }
}
