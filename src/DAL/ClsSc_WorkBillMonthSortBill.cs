/*
 * Stores and loads a planning bill made of main rows and detail rows in the
 * Sc_WorkBillMonthSortBillMain and Sc_WorkBillMonthSortBillSub tables, grouped under a shared
 * HRelationInterID. AddBill writes whatever MainColl and DetailColl hold, and the Show methods
 * refill those same two lists from views. A Show call therefore replaces the data a later AddBill
 * would write. The other methods run single stored procedures or updates and return a flag or a
 * number. Every statement is built as SQL text by concatenation, and quoted text values go through
 * SqlText so that embedded quotes are doubled.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Pub_Class;
using DBUtility;
using SQLHelper;
using System.Collections;  //为arraylist+++++
using System.IO;//这里为输入输出数据引用
using System.Collections.Generic;
using Model;
namespace DAL
{
    /// <summary>
    /// Each database call here casts oCn to ClsSqlHelper; oCn and the Mvar... key fields are not
    /// declared in this class. The main and detail lists are public and are shared by the writing
    /// and reading methods.
    /// </summary>
    public class ClsSc_WorkBillMonthSortBill : ClsXt_BaseBill
    {
        /// <summary>
        /// AddBill has a parameter with the same name that hides this field, so the
        /// HRelationInterID column written by AddBill comes from that parameter and not from this
        /// field.
        /// </summary>
        public Int64 HRelationInterID;

        public Model.ClsSc_WorkBillMonthSortBillMain omodel = new Model.ClsSc_WorkBillMonthSortBillMain();
        /// <summary>
        /// One entry per main row. Each Show method clears this list and refills it, and AddBill
        /// inserts one Sc_WorkBillMonthSortBillMain row per entry, in list order.
        /// </summary>
        public List<Model.ClsSc_WorkBillMonthSortBillMain> MainColl = new List<Model.ClsSc_WorkBillMonthSortBillMain>();
        /// <summary>
        /// Holds the detail rows of all main rows in one flat list. The owning main row is known
        /// only by each entry's HInterID, not by position, and AddBill relies on that when several
        /// main rows are present.
        /// </summary>
        public List<Model.ClsSc_WorkBillMonthSortBillSub> DetailColl = new List<Model.ClsSc_WorkBillMonthSortBillSub>();
        public List<Model.ClsSc_WorkBillMonthSortBillMain> MainICMOColl = new List<Model.ClsSc_WorkBillMonthSortBillMain>();
        public ClsSc_WorkBillMonthSortBill()
            : base()//继承
        {

            // The sub item key names the one detail table this class writes and reads. Sub2 to
            // Sub4 are left empty because no further detail tables are used.
            this.MvarItemKeySub = "Sc_WorkBillMonthSortBillSub";
            this.MvarItemKeySub2 = "";
            this.MvarItemKeySub3 = "";
            this.MvarItemKeySub4 = "";
            this.MvarItemKey = "Sc_WorkBillMonthSortBillMain";
            this.MvarReportTitle = "主生产计划预测";
            // BillType and HBillSubType are written as text into HBillType and HBillSubType of
            // each main row that AddBill inserts. The sub type is a single space, so that space is
            // what gets stored.
            this.BillType = "3703";
            this.HBillSubType = " ";

        }
        ~ClsSc_WorkBillMonthSortBill()
        {

            this.DetailColl = null;
        }
        #region"公共函数"
        public override bool ModifyBill(long lngBillKey, ref string sReturn)
        {

            try
            {
                return true;


            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                ((ClsSqlHelper)oCn).RollBack();
                throw ex;
            }
        }
        #endregion
        #region"新增单据"
        /// <summary>
        /// Inserts every entry of MainColl, each followed by its detail rows, inside one
        /// transaction. Every row is stamped with the HRelationInterID parameter, and sDeptID is
        /// not read. On success it returns true with a success message. On any error the
        /// transaction is rolled back and the exception is rethrown, so callers see an exception
        /// rather than a false result.
        /// </summary>
        public bool AddBill(long sDeptID, long HRelationInterID, ref string sReturn)
        {
            try
            {
                // BeginTran runs before the loop and Commit runs after it, so a failure on any row
                // discards all rows inserted earlier in the same call.
                Int64 lngBillKey = 0;
                ((ClsSqlHelper)oCn).BeginTran();
                // Numbers are written with ToString, booleans as 1 or 0, and dates with
                // ToShortDateString, which follows the current culture's short pattern. Text such
                // as bill numbers and remarks goes through SqlText inside quotes. HMaker is the
                // current user and HMakeDate is the server's getdate(). The main's own HInterID is
                // written as given, so it must already be set and unique.
                foreach (Model.ClsSc_WorkBillMonthSortBillMain omain in this.MainColl)
                {
                    ((ClsSqlHelper)oCn).RunProc("Insert Into Sc_WorkBillMonthSortBillMain   (HBillType,HBillSubType,HInterID,HBillNo,HDate,HMaker,HMakeDate,HYear,HPeriod,HRemark,"
                        + "HICMOStatus,HDeptID,HDeptNumber,HMaterID,HMaterNumber,HSourceID,HSourceNumber,HUnitID,HUnitNumber,HWorkerID,HWorkerNumber,"
                        + "HGroupID,HGroupNumber,HYX,HWorkQty,HWorkTimes,HReadyQty,HPlanBeginDate,HPlanEndDate,HLastBeginDate,HLastEndDate,HPlanQty,"
                        + "HProcID,HProdTimes,HRelationQty,HKTQ,HOrderNeedQty,HReadyTimes,HSourceInterID,HSourceEntryID,HSourceBillNo,HSourceBillType,"
                        + "HICMOInterID,HICMOBillNo,HOrderCommitDate,HProcPlanInterID,HProcPlanEntryID,HProcPlanBillNo,HSeOrderBillNo,HSeOrderInterID,"
                        + "HSeOrderEntryID,HRelationInterID,HSplitPlanQty,HSplitRelationQty,HSplitNO,HLocked,HSourceQty)  values('"
                        + BillType + "','" + HBillSubType + "'," + omain.HInterID.ToString() + ",'" + SqlText(omain.HBillNo) + "','" + omain.HDate + "','" + SqlText(ClsPub.CurUserName) + "',getdate()," + omain.HYear.ToString() + ","
                        + omain.HPeriod.ToString() + ",'" + SqlText(omain.HRemark) + "'," + omain.HICMOStatus.ToString() + "," + omain.HDeptID.ToString() + ",'" + SqlText(omain.HDeptNumber) + "'," + omain.HMaterID.ToString()
                        + ",'" + SqlText(omain.HMaterNumber) + "'," + omain.HSourceID.ToString() + ",'" + SqlText(omain.HSourceNumber) + "'," + omain.HUnitID.ToString() + ",'" + SqlText(omain.HUnitNumber) + "'," + omain.HWorkerID.ToString()
                        + ",'" + SqlText(omain.HWorkerNumber) + "'," + omain.HGroupID.ToString() + ",'" + SqlText(omain.HGroupNumber) + "'," + omain.HYX.ToString() + "," + omain.HWorkQty.ToString() + "," + omain.HWorkTimes.ToString() + ","
                        + omain.HReadyQty.ToString() + ",'" + omain.HPlanBeginDate.ToShortDateString() + "','" + omain.HPlanEndDate.ToShortDateString() + "','" + omain.HLastBeginDate.ToShortDateString() + "','" + omain.HLastEndDate.ToShortDateString() + "',"
                        + omain.HPlanQty.ToString() + "," + omain.HProcID.ToString() + "," + omain.HProdTimes.ToString() + "," + omain.HRelationQty.ToString() + "," + Convert.ToString(omain.HKTQ ? 1 : 0) + ","
                        + omain.HOrderNeedQty.ToString() + "," + omain.HReadyTimes.ToString() + "," + omain.HSourceInterID.ToString() + "," + omain.HSourceEntryID.ToString() + "," + "'" + SqlText(omain.HSourceBillNo) + "','" + SqlText(omain.HSourceBillType) + "',"
                        + omain.HICMOInterID.ToString() + ",'" + SqlText(omain.HICMOBillNo) + "','" + omain.HOrderCommitDate.ToShortDateString() + "'," + omain.HProcPlanInterID.ToString() + "," + omain.HProcPlanEntryID.ToString() + ",'" + SqlText(omain.HProcPlanBillNo) + "','"
                        + SqlText(omain.HSeOrderBillNo) + "'," + omain.HSeOrderInterID.ToString() + "," + omain.HSeOrderEntryID.ToString() + "," + HRelationInterID.ToString() + "," + omain.HSplitPlanQty.ToString() + "," + omain.HSplitRelationQty.ToString() + ",'"
                        + SqlText(omain.HSplitNO) + "'," + Convert.ToString(omain.HLocked ? 1 : 0) + "," + omain.HSourceQty.ToString() + ") ");

                    lngBillKey = omain.HInterID;
                    // The whole DetailColl is scanned again for each main row. With m main rows
                    // and d details, that is m×d checks in total.
                    foreach (Model.ClsSc_WorkBillMonthSortBillSub oSub in this.DetailColl)
                    {
                        // With one main row, every detail is inserted under that main's HInterID
                        // whatever its own HInterID holds. With two mains, 500 and 501, a detail
                        // with HInterID 501 is skipped for 500 and inserted only under 501. A
                        // detail matching neither is not inserted.
                        if (this.MainColl.Count > 1 && oSub.HInterID != omain.HInterID)
                            continue;
                        ((ClsSqlHelper)oCn).RunProc("Insert into Sc_WorkBillMonthSortBillSub  (HInterID,HEntryID,HLocked,HMasterDate,HDate,HQty,"
                           + "HTimes,HUseTimes,HStatusTag,HiForeColor,HiBackColor,HRemark,HRelationInterID,HBTimes,HETimes) values(" + omain.HInterID.ToString() + "," + oSub.HEntryID.ToString() + "," + Convert.ToString(oSub.HLocked ? 1 : 0) + ",'"
                           + oSub.HMasterDate.ToShortDateString() + "','" + oSub.HDate.ToShortDateString() + "'," + oSub.HQty.ToString() + "," + oSub.HTimes.ToString() + "," + oSub.HUseTimes.ToString() + ","
                           + oSub.HStatusTag.ToString() + "," + oSub.HiForeColor.ToString() + "," + oSub.HiBackColor.ToString() + ",'" + SqlText(oSub.HRemark) + "'," + HRelationInterID.ToString() + ",'" + ClsPub.isDate(oSub.HBTimes) + "','" + ClsPub.isDate(oSub.HETimes) + "') ");
                    }
                }
                // This is reached only when every insert succeeded, so the success message and the
                // Commit apply to the whole set.
                sReturn = "新增单据成功！";
                ((ClsSqlHelper)oCn).Commit();
                return true;

            }
            catch (Exception ex)
            {
                // sReturn is filled before the rethrow so that a caller catching the exception can
                // still read the message.
                sReturn = ex.Message;
                ((ClsSqlHelper)oCn).RollBack();
                throw ex;
            }
        }
        #endregion

        #region"显示单据"
        /// <summary>
        /// Loads every undeleted main row of one plan, where lngBillKey is matched against
        /// HRelationInterID, not HInterID. Detail rows are loaded only for locked mains. It returns
        /// false with a message when nothing is found or when any step throws. Because errors are
        /// caught, the lists can be left partly filled after a failure part way through.
        /// </summary>
        public override bool ShowBill(Int64 lngBillKey, ref string sReturn)
        {
            try
            {

                // HDeleteMan='' limits the result to rows not marked deleted. A row whose
                // HDeleteMan is NULL would fail this test and not be returned.
                System.Data.DataSet ds = ((ClsSqlHelper)oCn).RunProcReturn("Select * from h_v_Sc_WorkBillMonthSortBillMain Where HDeleteMan='' and HRelationInterID=" + lngBillKey.ToString(), "Sc_WorkBillMonthSortBillMain");
                // An empty result leaves MainColl and DetailColl untouched, because the Clear
                // calls come after this check.
                if (ds.Tables[0].Rows.Count == 0)
                {

                    sReturn = "单据未找到！";
                    return false;
                }
                // Both lists are cleared only once rows exist, so a successful call always
                // replaces, and never appends to, the previous contents.
                this.MainColl.Clear();
                this.DetailColl.Clear();
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    // Audit text columns (maker, checker, closer and so on) are read with
                    // ToString().Trim(). Most other text columns use ClsPub.isStrNull, and
                    // numeric, date and flag columns use the matching ClsPub converters.
                    Model.ClsSc_WorkBillMonthSortBillMain oMain = new Model.ClsSc_WorkBillMonthSortBillMain();
                    oMain.HInterID = ClsPub.isLong(ds.Tables[0].Rows[i]["HInterID"]);
                    oMain.HBillNo = ds.Tables[0].Rows[i]["HBillNo"].ToString().Trim();
                    oMain.HDate = ClsPub.isDate(ds.Tables[0].Rows[i]["HDate"]);
                    oMain.HYear = ClsPub.isLong(ds.Tables[0].Rows[i]["HYear"]);
                    oMain.HPeriod = ClsPub.isLong(ds.Tables[0].Rows[i]["HPeriod"]);
                    oMain.HCheckItemNowID = ClsPub.isLong(ds.Tables[0].Rows[i]["HCheckItemNowID"]);
                    oMain.HCheckItemNextID = ClsPub.isLong(ds.Tables[0].Rows[i]["HCheckItemNextID"]);
                    oMain.HCheckFlowID = ClsPub.isLong(ds.Tables[0].Rows[i]["HCheckFlowID"]);
                    oMain.HRemark = ds.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    oMain.HBillStatus = ClsPub.isInt(ds.Tables[0].Rows[i]["HBillStatus"]);
                    oMain.HBillType = ClsPub.isStrNull(ds.Tables[0].Rows[i]["HBillType"]);
                    oMain.HBillSubType = ClsPub.isStrNull(ds.Tables[0].Rows[i]["HBillSubType"]);
                    oMain.HMaker = ds.Tables[0].Rows[i]["HMaker"].ToString().Trim();
                    oMain.HMakeDate = ds.Tables[0].Rows[i]["HMakeDate"].ToString().Trim();
                    oMain.HUpDateDate = ds.Tables[0].Rows[i]["HUpDateDate"].ToString().Trim();
                    oMain.HUpDater = ds.Tables[0].Rows[i]["HUpDater"].ToString().Trim();
                    oMain.HBackDate = ds.Tables[0].Rows[i]["HBackDate"].ToString().Trim();
                    oMain.HBacker = ds.Tables[0].Rows[i]["HBacker"].ToString().Trim();
                    oMain.HCheckDate = ds.Tables[0].Rows[i]["HCheckDate"].ToString().Trim();
                    oMain.HChecker = ds.Tables[0].Rows[i]["HChecker"].ToString().Trim();
                    oMain.HCloseDate = ds.Tables[0].Rows[i]["HCloseDate"].ToString().Trim();
                    oMain.HCloseMan = ds.Tables[0].Rows[i]["HCloseMan"].ToString().Trim();
                    oMain.HDeleteDate = ds.Tables[0].Rows[i]["HDeleteDate"].ToString().Trim();
                    oMain.HDeleteMan = ds.Tables[0].Rows[i]["HDeleteMan"].ToString().Trim();

                    oMain.HICMOStatus = ClsPub.isLong(ds.Tables[0].Rows[i]["HICMOStatus"]);
                    oMain.HDeptID = ClsPub.isLong(ds.Tables[0].Rows[i]["HDeptID"]);
                    oMain.HDeptNumber = ClsPub.isStrNull(ds.Tables[0].Rows[i]["HDeptNumber"]);
                    oMain.HMaterID = ClsPub.isLong(ds.Tables[0].Rows[i]["HMaterID"]);
                    oMain.HMaterNumber = ClsPub.isStrNull(ds.Tables[0].Rows[i]["HMaterNumber"]);
                    oMain.HSourceID = ClsPub.isLong(ds.Tables[0].Rows[i]["HSourceID"]);
                    oMain.HSourceNumber = ClsPub.isStrNull(ds.Tables[0].Rows[i]["HSourceNumber"]);
                    oMain.HUnitID = ClsPub.isLong(ds.Tables[0].Rows[i]["HUnitID"]);
                    oMain.HUnitNumber = ClsPub.isStrNull(ds.Tables[0].Rows[i]["HUnitNumber"]);
                    oMain.HWorkerID = ClsPub.isLong(ds.Tables[0].Rows[i]["HWorkerID"]);
                    oMain.HWorkerNumber = ClsPub.isStrNull(ds.Tables[0].Rows[i]["HWorkerNumber"]);
                    oMain.HGroupID = ClsPub.isLong(ds.Tables[0].Rows[i]["HGroupID"]);
                    oMain.HGroupNumber = ClsPub.isStrNull(ds.Tables[0].Rows[i]["HGroupNumber"]);
                    oMain.HYX = ClsPub.isLong(ds.Tables[0].Rows[i]["HYX"]);
                    // HSourceQty is loaded here but not by ShowBillByICMO, so a main row loaded
                    // through that method keeps the model's default for it.
                    oMain.HSourceQty = ClsPub.isDoule(ds.Tables[0].Rows[i]["HSourceQty"]);
                    oMain.HWorkQty = ClsPub.isDoule(ds.Tables[0].Rows[i]["HWorkQty"]);
                    oMain.HWorkTimes = ClsPub.isDoule(ds.Tables[0].Rows[i]["HWorkTimes"]);
                    oMain.HReadyQty = ClsPub.isDoule(ds.Tables[0].Rows[i]["HReadyQty"]);
                    oMain.HPlanBeginDate = ClsPub.isDate(ds.Tables[0].Rows[i]["HPlanBeginDate"]);
                    oMain.HPlanEndDate = ClsPub.isDate(ds.Tables[0].Rows[i]["HPlanEndDate"]);
                    oMain.HLastBeginDate = ClsPub.isDate(ds.Tables[0].Rows[i]["HLastBeginDate"]);
                    oMain.HLastEndDate = ClsPub.isDate(ds.Tables[0].Rows[i]["HLastEndDate"]);
                    oMain.HPlanQty = ClsPub.isDoule(ds.Tables[0].Rows[i]["HPlanQty"]);
                    oMain.HProcID = ClsPub.isLong(ds.Tables[0].Rows[i]["HProcID"]);
                    oMain.HProdTimes = ClsPub.isDoule(ds.Tables[0].Rows[i]["HProdTimes"]);
                    oMain.HRelationQty = ClsPub.isDoule(ds.Tables[0].Rows[i]["HRelationQty"]);
                    oMain.HKTQ = ClsPub.isBool(ds.Tables[0].Rows[i]["HKTQ"]);
                    oMain.HReadyTimes = ClsPub.isDoule(ds.Tables[0].Rows[i]["HReadyTimes"]);
                    oMain.HOrderNeedQty = ClsPub.isDoule(ds.Tables[0].Rows[i]["HOrderNeedQty"]);
                    oMain.HSourceInterID = ClsPub.isLong(ds.Tables[0].Rows[i]["HSourceInterID"]);
                    oMain.HSourceEntryID = ClsPub.isLong(ds.Tables[0].Rows[i]["HSourceEntryID"]);
                    oMain.HSourceBillNo = ClsPub.isStrNull(ds.Tables[0].Rows[i]["HSourceBillNo"]);
                    oMain.HSourceBillType = ClsPub.isStrNull(ds.Tables[0].Rows[i]["HSourceBillType"]);
                    oMain.HICMOInterID = ClsPub.isLong(ds.Tables[0].Rows[i]["HICMOInterID"]);
                    oMain.HICMOBillNo = ClsPub.isStrNull(ds.Tables[0].Rows[i]["HICMOBillNo"]);
                    oMain.HOrderCommitDate = ClsPub.isDate(ds.Tables[0].Rows[i]["HOrderCommitDate"]);
                    oMain.HProcPlanInterID = ClsPub.isLong(ds.Tables[0].Rows[i]["HProcPlanInterID"]);
                    oMain.HProcPlanEntryID = ClsPub.isLong(ds.Tables[0].Rows[i]["HProcPlanEntryID"]);
                    oMain.HProcPlanBillNo = ClsPub.isStrNull(ds.Tables[0].Rows[i]["HProcPlanBillNo"]);
                    oMain.HSeOrderBillNo = ClsPub.isStrNull(ds.Tables[0].Rows[i]["HSeOrderBillNo"]);
                    oMain.HSeOrderInterID = ClsPub.isLong(ds.Tables[0].Rows[i]["HSeOrderInterID"]);
                    oMain.HSeOrderEntryID = ClsPub.isLong(ds.Tables[0].Rows[i]["HSeOrderEntryID"]);
                    oMain.HRelationInterID = ClsPub.isLong(ds.Tables[0].Rows[i]["HRelationInterID"]);
                    oMain.HSplitPlanQty = ClsPub.isDoule(ds.Tables[0].Rows[i]["HSplitPlanQty"]);
                    oMain.HSplitRelationQty = ClsPub.isDoule(ds.Tables[0].Rows[i]["HSplitRelationQty"]);
                    oMain.HSplitNO = ClsPub.isStrNull(ds.Tables[0].Rows[i]["HSplitNO"]);
                    oMain.HLocked = ClsPub.isBool(ds.Tables[0].Rows[i]["HLocked"]);
                    // Only locked main rows bring their detail rows with them. An unlocked main
                    // row appears in MainColl with no entries in DetailColl.
                    if (oMain.HLocked)
                    {
                        // One extra query runs per locked main row. With 30 locked rows that is 31
                        // queries in total, counting the main query.
                        System.Data.DataSet dsSub = ((ClsSqlHelper)oCn).RunProcReturn("Select * from Sc_WorkBillMonthSortBillSub Where HInterID=" + oMain.HInterID.ToString(), "Sc_WorkBillMonthSortBillSub");

                        for (int z = 0; z < dsSub.Tables[0].Rows.Count; z++)
                        {
                            Model.ClsSc_WorkBillMonthSortBillSub oSub = new Model.ClsSc_WorkBillMonthSortBillSub();
                            oSub.HInterID = ClsPub.isLong(dsSub.Tables[0].Rows[z]["HInterID"]);
                            oSub.HEntryID = ClsPub.isLong(dsSub.Tables[0].Rows[z]["HEntryID"]);
                            oSub.HCloseMan = ClsPub.isStrNull(dsSub.Tables[0].Rows[z]["HCloseMan"]);
                            oSub.HCloseType = ClsPub.isBool(dsSub.Tables[0].Rows[z]["HCloseType"]);
                            oSub.HRemark = dsSub.Tables[0].Rows[z]["HRemark"].ToString().Trim();
                            oSub.HLocked = ClsPub.isBool(dsSub.Tables[0].Rows[z]["HLocked"]);
                            oSub.HMasterDate = ClsPub.isDate(dsSub.Tables[0].Rows[z]["HMasterDate"]);
                            oSub.HDate = ClsPub.isDate(dsSub.Tables[0].Rows[z]["HDate"]);
                            // HQty, HTimes, HUseTimes, HStatusTag and both colour fields are all
                            // read through isLong.
                            oSub.HQty = ClsPub.isLong(dsSub.Tables[0].Rows[z]["HQty"]);
                            oSub.HTimes = ClsPub.isLong(dsSub.Tables[0].Rows[z]["HTimes"]);
                            oSub.HUseTimes = ClsPub.isLong(dsSub.Tables[0].Rows[z]["HUseTimes"]);
                            oSub.HStatusTag = ClsPub.isLong(dsSub.Tables[0].Rows[z]["HStatusTag"]);
                            oSub.HiForeColor = ClsPub.isLong(dsSub.Tables[0].Rows[z]["HiForeColor"]);
                            oSub.HiBackColor = ClsPub.isLong(dsSub.Tables[0].Rows[z]["HiBackColor"]);
                            oSub.HRelationInterID = ClsPub.isLong(dsSub.Tables[0].Rows[z]["HRelationInterID"]);

                            // Details are appended in the order the query returns them, after any
                            // details added for earlier main rows.
                            this.DetailColl.Add(oSub);

                        }

                    }
                    // The main row is added after its details, so MainColl keeps the order of the
                    // view's rows.
                    this.MainColl.Add(oMain);
                }


                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ex)
            {
                // Unlike AddBill and ShowBillByICMO, this method swallows the exception and
                // reports it only through sReturn and a false result.
                sReturn = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Same loading as ShowBill, but it reads the h_v_Sc_WorkBillMonthSortBillMain_ICMO view
        /// and does not load HSourceQty. Any exception is rethrown after its message is copied to
        /// sReturn, so a false result here means only that no rows were found.
        /// </summary>
        public bool ShowBillByICMO(Int64 lngBillKey, ref string sReturn)
        {
            try
            {
                // The plan is still selected by HRelationInterID and HDeleteMan=''. Only the
                // source view differs from ShowBill.
                System.Data.DataSet ds = ((ClsSqlHelper)oCn).RunProcReturn("Select * from h_v_Sc_WorkBillMonthSortBillMain_ICMO Where HDeleteMan='' and HRelationInterID=" + lngBillKey.ToString(), "h_v_Sc_WorkBillMonthSortBillMain_ICMO");
                if (ds.Tables[0].Rows.Count == 0)
                {

                    sReturn = "单据未找到！";
                    return false;
                }
                // As in ShowBill, the lists are cleared only after the not-found check has passed.
                this.MainColl.Clear();
                this.DetailColl.Clear();
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    Model.ClsSc_WorkBillMonthSortBillMain oMain = new Model.ClsSc_WorkBillMonthSortBillMain();
                    oMain.HInterID = ClsPub.isLong(ds.Tables[0].Rows[i]["HInterID"]);
                    oMain.HBillNo = ds.Tables[0].Rows[i]["HBillNo"].ToString().Trim();
                    oMain.HDate = ClsPub.isDate(ds.Tables[0].Rows[i]["HDate"]);
                    oMain.HYear = ClsPub.isLong(ds.Tables[0].Rows[i]["HYear"]);
                    oMain.HPeriod = ClsPub.isLong(ds.Tables[0].Rows[i]["HPeriod"]);
                    oMain.HCheckItemNowID = ClsPub.isLong(ds.Tables[0].Rows[i]["HCheckItemNowID"]);
                    oMain.HCheckItemNextID = ClsPub.isLong(ds.Tables[0].Rows[i]["HCheckItemNextID"]);
                    oMain.HCheckFlowID = ClsPub.isLong(ds.Tables[0].Rows[i]["HCheckFlowID"]);
                    oMain.HRemark = ds.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    oMain.HBillStatus = ClsPub.isInt(ds.Tables[0].Rows[i]["HBillStatus"]);
                    oMain.HBillType = ClsPub.isStrNull(ds.Tables[0].Rows[i]["HBillType"]);
                    oMain.HBillSubType = ClsPub.isStrNull(ds.Tables[0].Rows[i]["HBillSubType"]);
                    oMain.HMaker = ds.Tables[0].Rows[i]["HMaker"].ToString().Trim();
                    oMain.HMakeDate = ds.Tables[0].Rows[i]["HMakeDate"].ToString().Trim();
                    oMain.HUpDateDate = ds.Tables[0].Rows[i]["HUpDateDate"].ToString().Trim();
                    oMain.HUpDater = ds.Tables[0].Rows[i]["HUpDater"].ToString().Trim();
                    oMain.HBackDate = ds.Tables[0].Rows[i]["HBackDate"].ToString().Trim();
                    oMain.HBacker = ds.Tables[0].Rows[i]["HBacker"].ToString().Trim();
                    oMain.HCheckDate = ds.Tables[0].Rows[i]["HCheckDate"].ToString().Trim();
                    oMain.HChecker = ds.Tables[0].Rows[i]["HChecker"].ToString().Trim();
                    oMain.HCloseDate = ds.Tables[0].Rows[i]["HCloseDate"].ToString().Trim();
                    oMain.HCloseMan = ds.Tables[0].Rows[i]["HCloseMan"].ToString().Trim();
                    oMain.HDeleteDate = ds.Tables[0].Rows[i]["HDeleteDate"].ToString().Trim();
                    oMain.HDeleteMan = ds.Tables[0].Rows[i]["HDeleteMan"].ToString().Trim();
                    // From here on the mapping matches ShowBill column for column, apart from
                    // HSourceQty.
                    oMain.HICMOStatus = ClsPub.isLong(ds.Tables[0].Rows[i]["HICMOStatus"]);
                    oMain.HDeptID = ClsPub.isLong(ds.Tables[0].Rows[i]["HDeptID"]);
                    oMain.HDeptNumber = ClsPub.isStrNull(ds.Tables[0].Rows[i]["HDeptNumber"]);
                    oMain.HMaterID = ClsPub.isLong(ds.Tables[0].Rows[i]["HMaterID"]);
                    oMain.HMaterNumber = ClsPub.isStrNull(ds.Tables[0].Rows[i]["HMaterNumber"]);
                    oMain.HSourceID = ClsPub.isLong(ds.Tables[0].Rows[i]["HSourceID"]);
                    oMain.HSourceNumber = ClsPub.isStrNull(ds.Tables[0].Rows[i]["HSourceNumber"]);
                    oMain.HUnitID = ClsPub.isLong(ds.Tables[0].Rows[i]["HUnitID"]);
                    oMain.HUnitNumber = ClsPub.isStrNull(ds.Tables[0].Rows[i]["HUnitNumber"]);
                    oMain.HWorkerID = ClsPub.isLong(ds.Tables[0].Rows[i]["HWorkerID"]);
                    oMain.HWorkerNumber = ClsPub.isStrNull(ds.Tables[0].Rows[i]["HWorkerNumber"]);
                    oMain.HGroupID = ClsPub.isLong(ds.Tables[0].Rows[i]["HGroupID"]);
                    oMain.HGroupNumber = ClsPub.isStrNull(ds.Tables[0].Rows[i]["HGroupNumber"]);
                    oMain.HYX = ClsPub.isLong(ds.Tables[0].Rows[i]["HYX"]);
                    oMain.HWorkQty = ClsPub.isDoule(ds.Tables[0].Rows[i]["HWorkQty"]);
                    oMain.HWorkTimes = ClsPub.isDoule(ds.Tables[0].Rows[i]["HWorkTimes"]);
                    oMain.HReadyQty = ClsPub.isDoule(ds.Tables[0].Rows[i]["HReadyQty"]);
                    oMain.HPlanBeginDate = ClsPub.isDate(ds.Tables[0].Rows[i]["HPlanBeginDate"]);
                    oMain.HPlanEndDate = ClsPub.isDate(ds.Tables[0].Rows[i]["HPlanEndDate"]);
                    oMain.HLastBeginDate = ClsPub.isDate(ds.Tables[0].Rows[i]["HLastBeginDate"]);
                    oMain.HLastEndDate = ClsPub.isDate(ds.Tables[0].Rows[i]["HLastEndDate"]);
                    oMain.HPlanQty = ClsPub.isDoule(ds.Tables[0].Rows[i]["HPlanQty"]);
                    oMain.HProcID = ClsPub.isLong(ds.Tables[0].Rows[i]["HProcID"]);
                    oMain.HProdTimes = ClsPub.isDoule(ds.Tables[0].Rows[i]["HProdTimes"]);
                    oMain.HRelationQty = ClsPub.isDoule(ds.Tables[0].Rows[i]["HRelationQty"]);
                    oMain.HKTQ = ClsPub.isBool(ds.Tables[0].Rows[i]["HKTQ"]);
                    oMain.HReadyTimes = ClsPub.isDoule(ds.Tables[0].Rows[i]["HReadyTimes"]);
                    oMain.HOrderNeedQty = ClsPub.isDoule(ds.Tables[0].Rows[i]["HOrderNeedQty"]);
                    oMain.HSourceInterID = ClsPub.isLong(ds.Tables[0].Rows[i]["HSourceInterID"]);
                    oMain.HSourceEntryID = ClsPub.isLong(ds.Tables[0].Rows[i]["HSourceEntryID"]);
                    oMain.HSourceBillNo = ClsPub.isStrNull(ds.Tables[0].Rows[i]["HSourceBillNo"]);
                    oMain.HSourceBillType = ClsPub.isStrNull(ds.Tables[0].Rows[i]["HSourceBillType"]);
                    oMain.HICMOInterID = ClsPub.isLong(ds.Tables[0].Rows[i]["HICMOInterID"]);
                    oMain.HICMOBillNo = ClsPub.isStrNull(ds.Tables[0].Rows[i]["HICMOBillNo"]);
                    oMain.HOrderCommitDate = ClsPub.isDate(ds.Tables[0].Rows[i]["HOrderCommitDate"]);
                    oMain.HProcPlanInterID = ClsPub.isLong(ds.Tables[0].Rows[i]["HProcPlanInterID"]);
                    oMain.HProcPlanEntryID = ClsPub.isLong(ds.Tables[0].Rows[i]["HProcPlanEntryID"]);
                    oMain.HProcPlanBillNo = ClsPub.isStrNull(ds.Tables[0].Rows[i]["HProcPlanBillNo"]);
                    oMain.HSeOrderBillNo = ClsPub.isStrNull(ds.Tables[0].Rows[i]["HSeOrderBillNo"]);
                    oMain.HSeOrderInterID = ClsPub.isLong(ds.Tables[0].Rows[i]["HSeOrderInterID"]);
                    oMain.HSeOrderEntryID = ClsPub.isLong(ds.Tables[0].Rows[i]["HSeOrderEntryID"]);
                    oMain.HRelationInterID = ClsPub.isLong(ds.Tables[0].Rows[i]["HRelationInterID"]);
                    oMain.HSplitPlanQty = ClsPub.isDoule(ds.Tables[0].Rows[i]["HSplitPlanQty"]);
                    oMain.HSplitRelationQty = ClsPub.isDoule(ds.Tables[0].Rows[i]["HSplitRelationQty"]);
                    oMain.HSplitNO = ClsPub.isStrNull(ds.Tables[0].Rows[i]["HSplitNO"]);
                    oMain.HLocked = ClsPub.isBool(ds.Tables[0].Rows[i]["HLocked"]);
                    // Detail rows are again loaded only for locked main rows, one query per locked
                    // row.
                    if (oMain.HLocked)
                    {
                        System.Data.DataSet dsSub = ((ClsSqlHelper)oCn).RunProcReturn("Select * from Sc_WorkBillMonthSortBillSub Where HInterID=" + oMain.HInterID.ToString(), "Sc_WorkBillMonthSortBillSub");

                        for (int z = 0; z < dsSub.Tables[0].Rows.Count; z++)
                        {
                            Model.ClsSc_WorkBillMonthSortBillSub oSub = new Model.ClsSc_WorkBillMonthSortBillSub();
                            oSub.HInterID = ClsPub.isLong(dsSub.Tables[0].Rows[z]["HInterID"]);
                            oSub.HEntryID = ClsPub.isLong(dsSub.Tables[0].Rows[z]["HEntryID"]);
                            oSub.HCloseMan = ClsPub.isStrNull(dsSub.Tables[0].Rows[z]["HCloseMan"]);
                            oSub.HCloseType = ClsPub.isBool(dsSub.Tables[0].Rows[z]["HCloseType"]);
                            oSub.HRemark = dsSub.Tables[0].Rows[z]["HRemark"].ToString().Trim();
                            oSub.HLocked = ClsPub.isBool(dsSub.Tables[0].Rows[z]["HLocked"]);
                            oSub.HMasterDate = ClsPub.isDate(dsSub.Tables[0].Rows[z]["HMasterDate"]);
                            oSub.HDate = ClsPub.isDate(dsSub.Tables[0].Rows[z]["HDate"]);
                            oSub.HQty = ClsPub.isLong(dsSub.Tables[0].Rows[z]["HQty"]);
                            oSub.HTimes = ClsPub.isLong(dsSub.Tables[0].Rows[z]["HTimes"]);
                            oSub.HUseTimes = ClsPub.isLong(dsSub.Tables[0].Rows[z]["HUseTimes"]);
                            oSub.HStatusTag = ClsPub.isLong(dsSub.Tables[0].Rows[z]["HStatusTag"]);
                            oSub.HiForeColor = ClsPub.isLong(dsSub.Tables[0].Rows[z]["HiForeColor"]);
                            oSub.HiBackColor = ClsPub.isLong(dsSub.Tables[0].Rows[z]["HiBackColor"]);
                            oSub.HRelationInterID = ClsPub.isLong(dsSub.Tables[0].Rows[z]["HRelationInterID"]);

                            this.DetailColl.Add(oSub);

                        }

                    }
                    this.MainColl.Add(oMain);
                }


                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                // Rethrowing means a caller must catch exceptions here, while ShowBill reports the
                // same kind of failure by returning false.
                throw ex;
            }

        }

        /// <summary>
        /// Loads a lighter form of the plan: only the columns named in the select list reach each
        /// main model, and the other properties keep their defaults. It also reads HHangUp and
        /// Horderlev, and detail rows with their HBTimes and HETimes, for locked mains. Errors
        /// return false with the message in sReturn.
        /// </summary>
        public bool ShowBillByProc(Int64 lngBillKey, ref string sReturn)
        {
            // DISTINCT over the listed columns merges view rows that agree on all of them. If the
            // view returns the same main row twice, for example through a join, only one copy is
            // loaded.
            try
            {
                //显示当前机器的成品计划
                System.Data.DataSet ds = ((ClsSqlHelper)oCn).RunProcReturn("Select distinct hinterid,hicmointerid,hicmobillno,hmaterid,hunitid,hplanqty,hprodtimes,HYX,hreadyqty,"
                    + "hplanbegindate,hplanenddate,hlastbegindate,hlastenddate,horderneedqty ,hseorderbillno,HOrderCommitDate,"
                    + "HSourceBillNo,HSourceBillType,HLocked,HRemark,HHangUp,Horderlev from h_v_Sc_WorkBillMonthSortBillMain Where HDeleteMan='' and HRelationInterID="
                    + lngBillKey.ToString(), "Sc_WorkBillMonthSortBillMain");
                if (ds.Tables[0].Rows.Count == 0)
                {

                    sReturn = "单据未找到！";
                    return false;
                }
                this.MainColl.Clear();
                this.DetailColl.Clear();
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    Model.ClsSc_WorkBillMonthSortBillMain oMain = new Model.ClsSc_WorkBillMonthSortBillMain();

                    // Department, worker, group, source IDs, audit fields and the split quantities
                    // are not set here, so code that reads them after this call gets model
                    // defaults.
                    oMain.HInterID = ClsPub.isLong(ds.Tables[0].Rows[i]["HInterID"]);
                    oMain.HRemark = ds.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    oMain.HMaterID = ClsPub.isLong(ds.Tables[0].Rows[i]["HMaterID"]);
                    oMain.HUnitID = ClsPub.isLong(ds.Tables[0].Rows[i]["HUnitID"]);
                    oMain.HYX = ClsPub.isLong(ds.Tables[0].Rows[i]["HYX"]);
                    oMain.HReadyQty = ClsPub.isDoule(ds.Tables[0].Rows[i]["HReadyQty"]);
                    oMain.HPlanBeginDate = ClsPub.isDate(ds.Tables[0].Rows[i]["HPlanBeginDate"]);
                    oMain.HPlanEndDate = ClsPub.isDate(ds.Tables[0].Rows[i]["HPlanEndDate"]);
                    oMain.HLastBeginDate = ClsPub.isDate(ds.Tables[0].Rows[i]["HLastBeginDate"]);
                    oMain.HLastEndDate = ClsPub.isDate(ds.Tables[0].Rows[i]["HLastEndDate"]);
                    oMain.HPlanQty = ClsPub.isDoule(ds.Tables[0].Rows[i]["HPlanQty"]);
                    oMain.HProdTimes = ClsPub.isDoule(ds.Tables[0].Rows[i]["HProdTimes"]);
                    oMain.HOrderNeedQty = ClsPub.isDoule(ds.Tables[0].Rows[i]["HOrderNeedQty"]);
                    oMain.HSourceBillNo = ClsPub.isStrNull(ds.Tables[0].Rows[i]["HSourceBillNo"]);
                    oMain.HSourceBillType = ClsPub.isStrNull(ds.Tables[0].Rows[i]["HSourceBillType"]);
                    oMain.HICMOBillNo = ClsPub.isStrNull(ds.Tables[0].Rows[i]["HICMOBillNo"]);
                    oMain.HICMOInterID = ClsPub.isLong(ds.Tables[0].Rows[i]["HICMOInterID"]);
                    oMain.HOrderCommitDate = ClsPub.isDate(ds.Tables[0].Rows[i]["HOrderCommitDate"]);
                    oMain.HSeOrderBillNo = ClsPub.isStrNull(ds.Tables[0].Rows[i]["HSeOrderBillNo"]);
                    oMain.HLocked = ClsPub.isBool(ds.Tables[0].Rows[i]["HLocked"]);

                    // HHangUp and Horderlev are filled only by ShowBillByProc and
                    // ShowBillByProc_t. The other Show methods leave them at their defaults.
                    oMain.HHangUp = ClsPub.isBool(ds.Tables[0].Rows[i]["HHangUp"]);

                    oMain.Horderlev = ClsPub.isStrNull(ds.Tables[0].Rows[i]["Horderlev"]);
                    // The same lock rule as ShowBill applies: unlocked mains get no detail rows.
                    if (oMain.HLocked)
                    {
                        System.Data.DataSet dsSub = ((ClsSqlHelper)oCn).RunProcReturn("Select * from Sc_WorkBillMonthSortBillSub Where HInterID=" + oMain.HInterID.ToString(), "Sc_WorkBillMonthSortBillSub");

                        for (int z = 0; z < dsSub.Tables[0].Rows.Count; z++)
                        {
                            Model.ClsSc_WorkBillMonthSortBillSub oSub = new Model.ClsSc_WorkBillMonthSortBillSub();
                            oSub.HInterID = ClsPub.isLong(dsSub.Tables[0].Rows[z]["HInterID"]);
                            oSub.HEntryID = ClsPub.isLong(dsSub.Tables[0].Rows[z]["HEntryID"]);
                            oSub.HCloseMan = ClsPub.isStrNull(dsSub.Tables[0].Rows[z]["HCloseMan"]);
                            oSub.HCloseType = ClsPub.isBool(dsSub.Tables[0].Rows[z]["HCloseType"]);
                            oSub.HRemark = dsSub.Tables[0].Rows[z]["HRemark"].ToString().Trim();
                            oSub.HLocked = ClsPub.isBool(dsSub.Tables[0].Rows[z]["HLocked"]);
                            oSub.HMasterDate = ClsPub.isDate(dsSub.Tables[0].Rows[z]["HMasterDate"]);
                            oSub.HDate = ClsPub.isDate(dsSub.Tables[0].Rows[z]["HDate"]);

                            // The start and end times of each detail row are loaded here but not
                            // by ShowBill or ShowBillByICMO.
                            oSub.HBTimes = ClsPub.isDate(dsSub.Tables[0].Rows[z]["HBTimes"]);
                            oSub.HETimes = ClsPub.isDate(dsSub.Tables[0].Rows[z]["HETimes"]);

                            oSub.HQty = ClsPub.isLong(dsSub.Tables[0].Rows[z]["HQty"]);
                            oSub.HTimes = ClsPub.isLong(dsSub.Tables[0].Rows[z]["HTimes"]);
                            oSub.HUseTimes = ClsPub.isLong(dsSub.Tables[0].Rows[z]["HUseTimes"]);
                            oSub.HStatusTag = ClsPub.isLong(dsSub.Tables[0].Rows[z]["HStatusTag"]);
                            oSub.HiForeColor = ClsPub.isLong(dsSub.Tables[0].Rows[z]["HiForeColor"]);
                            oSub.HiBackColor = ClsPub.isLong(dsSub.Tables[0].Rows[z]["HiBackColor"]);
                            oSub.HRelationInterID = ClsPub.isLong(dsSub.Tables[0].Rows[z]["HRelationInterID"]);

                            this.DetailColl.Add(oSub);

                        }

                    }
                    this.MainColl.Add(oMain);
                }


                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ex)
            {
                // Errors are swallowed and reported through sReturn, the same as in ShowBill.
                sReturn = ex.Message;
                return false;
            }

        }
        /// <summary>
        /// Differs from ShowBillByProc in two ways. It drops DISTINCT, so duplicate view rows
        /// produce duplicate main entries. It loads detail rows for every main row, locked or not,
        /// ordered by HMakeDate.
        /// </summary>
        public bool ShowBillByProc_t(Int64 lngBillKey, ref string sReturn)
        {
            // The select list matches ShowBillByProc's, so the same properties are set and the
            // rest keep model defaults.
            try
            {
                //显示当前机器的成品计划
                System.Data.DataSet ds = ((ClsSqlHelper)oCn).RunProcReturn("Select  HinterID,hicmointerid,hicmobillno,hmaterid,hunitid,hplanqty,hprodtimes,HYX,hreadyqty,"
                    + "hplanbegindate,hplanenddate,hlastbegindate,hlastenddate,horderneedqty ,hseorderbillno,HOrderCommitDate,"
                    + "HSourceBillNo,HSourceBillType,HLocked,HRemark,HHangUp,Horderlev from h_v_Sc_WorkBillMonthSortBillMain Where"
                    + " HDeleteMan='' and HRelationInterID=" + lngBillKey.ToString(), "Sc_WorkBillMonthSortBillMain");
                if (ds.Tables[0].Rows.Count == 0)
                {

                    sReturn = "单据未找到！";
                    return false;
                }
                this.MainColl.Clear();
                this.DetailColl.Clear();
                for (int i = 0; i < ds.Tables[0].Rows.Count; i++)
                {
                    Model.ClsSc_WorkBillMonthSortBillMain oMain = new Model.ClsSc_WorkBillMonthSortBillMain();
                    oMain.HInterID = ClsPub.isLong(ds.Tables[0].Rows[i]["HInterID"]);
                    oMain.HRemark = ds.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    oMain.HMaterID = ClsPub.isLong(ds.Tables[0].Rows[i]["HMaterID"]);
                    oMain.HUnitID = ClsPub.isLong(ds.Tables[0].Rows[i]["HUnitID"]);
                    oMain.HYX = ClsPub.isLong(ds.Tables[0].Rows[i]["HYX"]);
                    oMain.HReadyQty = ClsPub.isDoule(ds.Tables[0].Rows[i]["HReadyQty"]);
                    oMain.HPlanBeginDate = ClsPub.isDate(ds.Tables[0].Rows[i]["HPlanBeginDate"]);
                    oMain.HPlanEndDate = ClsPub.isDate(ds.Tables[0].Rows[i]["HPlanEndDate"]);
                    oMain.HLastBeginDate = ClsPub.isDate(ds.Tables[0].Rows[i]["HLastBeginDate"]);
                    oMain.HLastEndDate = ClsPub.isDate(ds.Tables[0].Rows[i]["HLastEndDate"]);
                    oMain.HPlanQty = ClsPub.isDoule(ds.Tables[0].Rows[i]["HPlanQty"]);
                    oMain.HProdTimes = ClsPub.isDoule(ds.Tables[0].Rows[i]["HProdTimes"]);
                    oMain.HOrderNeedQty = ClsPub.isDoule(ds.Tables[0].Rows[i]["HOrderNeedQty"]);
                    oMain.HSourceBillNo = ClsPub.isStrNull(ds.Tables[0].Rows[i]["HSourceBillNo"]);
                    oMain.HSourceBillType = ClsPub.isStrNull(ds.Tables[0].Rows[i]["HSourceBillType"]);
                    oMain.HICMOBillNo = ClsPub.isStrNull(ds.Tables[0].Rows[i]["HICMOBillNo"]);
                    oMain.HICMOInterID = ClsPub.isLong(ds.Tables[0].Rows[i]["HICMOInterID"]);
                    oMain.HOrderCommitDate = ClsPub.isDate(ds.Tables[0].Rows[i]["HOrderCommitDate"]);
                    oMain.HSeOrderBillNo = ClsPub.isStrNull(ds.Tables[0].Rows[i]["HSeOrderBillNo"]);
                    oMain.HLocked = ClsPub.isBool(ds.Tables[0].Rows[i]["HLocked"]);

                    oMain.HHangUp = ClsPub.isBool(ds.Tables[0].Rows[i]["HHangUp"]);

                    oMain.Horderlev = ClsPub.isStrNull(ds.Tables[0].Rows[i]["Horderlev"]);
                    // There is no HLocked check here, so each main row costs one detail query.
                    // ORDER BY HMakeDate makes each main's details arrive oldest first, which is
                    // the order they are appended to DetailColl.
                    System.Data.DataSet dsSub = ((ClsSqlHelper)oCn).RunProcReturn("Select * from Sc_WorkBillMonthSortBillSub Where HInterID=" + oMain.HInterID.ToString() + " order by HMakeDate", "Sc_WorkBillMonthSortBillSub");
                    for (int z = 0; z < dsSub.Tables[0].Rows.Count; z++)
                    {
                        Model.ClsSc_WorkBillMonthSortBillSub oSub = new Model.ClsSc_WorkBillMonthSortBillSub();
                        oSub.HInterID = ClsPub.isLong(dsSub.Tables[0].Rows[z]["HInterID"]);
                        oSub.HEntryID = ClsPub.isLong(dsSub.Tables[0].Rows[z]["HEntryID"]);
                        oSub.HCloseMan = ClsPub.isStrNull(dsSub.Tables[0].Rows[z]["HCloseMan"]);
                        oSub.HCloseType = ClsPub.isBool(dsSub.Tables[0].Rows[z]["HCloseType"]);
                        oSub.HRemark = dsSub.Tables[0].Rows[z]["HRemark"].ToString().Trim();
                        oSub.HLocked = ClsPub.isBool(dsSub.Tables[0].Rows[z]["HLocked"]);
                        oSub.HMasterDate = ClsPub.isDate(dsSub.Tables[0].Rows[z]["HMasterDate"]);
                        oSub.HDate = ClsPub.isDate(dsSub.Tables[0].Rows[z]["HDate"]);

                        oSub.HBTimes = ClsPub.isDate(dsSub.Tables[0].Rows[z]["HBTimes"]);
                        oSub.HETimes = ClsPub.isDate(dsSub.Tables[0].Rows[z]["HETimes"]);

                        oSub.HQty = ClsPub.isLong(dsSub.Tables[0].Rows[z]["HQty"]);
                        oSub.HTimes = ClsPub.isLong(dsSub.Tables[0].Rows[z]["HTimes"]);
                        oSub.HUseTimes = ClsPub.isLong(dsSub.Tables[0].Rows[z]["HUseTimes"]);
                        oSub.HStatusTag = ClsPub.isLong(dsSub.Tables[0].Rows[z]["HStatusTag"]);
                        oSub.HiForeColor = ClsPub.isLong(dsSub.Tables[0].Rows[z]["HiForeColor"]);
                        oSub.HiBackColor = ClsPub.isLong(dsSub.Tables[0].Rows[z]["HiBackColor"]);
                        oSub.HRelationInterID = ClsPub.isLong(dsSub.Tables[0].Rows[z]["HRelationInterID"]);

                        this.DetailColl.Add(oSub);

                    }
                    this.MainColl.Add(oMain);
                }


                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                return false;
            }

        }
        #endregion
        #region"删除当前部门当前计划的所有相关单据数据"
        /// <summary>
        /// Passes the current user name and the department ID to h_p_Sc_DeleteWorkAutoBillList, and
        /// discards the result set the call returns.
        /// </summary>
        public bool DeleteBillUnlock(Int64 sDeptID)
        {

            try
            {

                //删除这张单据

                ((ClsSqlHelper)oCn).RunProcReturn("exec h_p_Sc_DeleteWorkAutoBillList" + "  '" + SqlText(ClsPub.CurUserName) + "'," + sDeptID.ToString(), "h_p_Sc_DeleteWorkAutoBillList");
                // true only means the call raised no exception; it says nothing about how many
                // rows the procedure changed.
                return true;
            }
            catch (Exception)
            {
                // Every exception is mapped to false and its message is dropped, so the caller
                // cannot tell why the call failed.
                return false;
            }

        }
        #endregion
        #region "得到某一部门的最新计划"
        /// <summary>
        /// Returns the highest HRelationInterID among the department's undeleted main rows, which
        /// the Show methods then accept as their key. For a department with plans 12 and 15 it
        /// returns 15.
        /// </summary>
        public Int64 GetRelationInterIDByDept(Int64 sDeptID)
        {
            try
            {
                // isnull(max(...),0) turns "no rows" into a single row holding 0, so 0 is the
                // answer for a department with no plan.
                System.Data.DataSet ds = ((ClsSqlHelper)oCn).RunProcReturn("Select isnull(max(HRelationInterID),0) HRelationInterID  from Sc_WorkBillMonthSortBillMain Where HDeptID=" + sDeptID + "  and Hdeleteman='' ", "Sc_WorkBillMonthSortBillMain");
                // An aggregate query returns one row even when no rows match, so this guard only
                // covers an unexpected empty table.
                if (ds.Tables[0].Rows.Count == 0)
                    return 0;
                return ClsPub.isLong(ds.Tables[0].Rows[0]["HRelationInterID"]);
            }
            catch (Exception)
            {
                // A failed query also returns 0, so callers see the same value for an error and
                // for a department without a plan.
                return 0;
            }

        }
        /// <summary>
        /// Same as GetRelationInterIDByDept, but it counts only rows whose HMaker equals the
        /// current user name, so another user's newer plan for the same department is ignored.
        /// </summary>
        public Int64 GetRelationInterIDByDeptUser(Int64 sDeptID)
        {
            try
            {
                System.Data.DataSet ds = ((ClsSqlHelper)oCn).RunProcReturn("Select isnull(max(HRelationInterID),0) HRelationInterID  from Sc_WorkBillMonthSortBillMain Where HDeptID=" + sDeptID + " and HMaker='" + SqlText(ClsPub.CurUserName) + "' and Hdeleteman='' ", "Sc_WorkBillMonthSortBillMain");
                if (ds.Tables[0].Rows.Count == 0)
                    return 0;
                return ClsPub.isLong(ds.Tables[0].Rows[0]["HRelationInterID"]);
            }
            catch (Exception)
            {
                return 0;
            }

        }

        #endregion
        #region"得到源单关联订单总数量"
        /// <summary>
        /// Runs h_p_Sc_SetSourceStockInQty for one ICMO and source and copies RelationQty and
        /// SplitRelationQty from the first returned row into the ref arguments. Both are set to 0
        /// and false is returned when no row comes back or any exception occurs, so zero quantities
        /// with false cover both cases.
        /// </summary>
        public Boolean GetSourceRelationQty(Int64 ICMOInterID, Int64 sSourceID, ref float RelationQty, ref float SplitRelationQty)
        {
            //备料单
            try
            {
                System.Data.DataSet ds = ((ClsSqlHelper)oCn).RunProcReturn("exec h_p_Sc_SetSourceStockInQty " + ICMOInterID.ToString() + "," + sSourceID.ToString(), "xt_xtgnb");
                if (ds.Tables[0].Rows.Count == 0)
                {
                    RelationQty = 0;
                    SplitRelationQty = 0;
                    return false;
                }

                // Only the first row is read; any further rows the procedure returns are ignored.
                RelationQty = ClsPub.isSingle(ds.Tables[0].Rows[0]["RelationQty"]);
                SplitRelationQty = ClsPub.isSingle(ds.Tables[0].Rows[0]["SplitRelationQty"]);
                return true;


            }
            catch (Exception)
            {
                RelationQty = 0;
                SplitRelationQty = 0;
                return false;
            }

        }
        /// <summary>
        /// Returns HWorkQty from the first row produced by h_p_Sc_SetSourceWorkQty for the given
        /// material, process and source. It returns 0 both when no row comes back and when the call
        /// throws.
        /// </summary>
        public float GetSourceWorkQty(Int64 sMaterID,Int64 sProcID, Int64 sSourceID)
        {
            //计划工作令
            try
            {
                System.Data.DataSet ds = ((ClsSqlHelper)oCn).RunProcReturn("exec h_p_Sc_SetSourceWorkQty "+sMaterID.ToString()+"," + sProcID.ToString()+","+ sSourceID.ToString(), "xt_xtgnb");
                if (ds.Tables[0].Rows.Count == 0)
                {
                    
                    return 0;
                }
                return ClsPub.isSingle(ds.Tables[0].Rows[0]["HWorkQty"]);
                
            }
            catch (Exception)
            {
                return 0;
            }

        }
        /// <summary>
        /// The value of IsNew is not read. Calling this overload with either true or false runs
        /// h_p_Sc_SetSourceWorkQty_New, and its empty and error results are 0, as in the other
        /// overload.
        /// </summary>
        public float GetSourceWorkQty(Int64 sMaterID, Int64 sProcID, Int64 sSourceID, bool IsNew)
        {
            //计划工作令
            try
            {
                System.Data.DataSet ds = ((ClsSqlHelper)oCn).RunProcReturn("exec h_p_Sc_SetSourceWorkQty_New " + sMaterID.ToString() + "," + sProcID.ToString() + "," + sSourceID.ToString(), "xt_xtgnb");
                if (ds.Tables[0].Rows.Count == 0)
                {

                    return 0;
                }
                return ClsPub.isSingle(ds.Tables[0].Rows[0]["HWorkQty"]);

            }
            catch (Exception)
            {
                return 0;
            }

        }

        #endregion
        #region"设置工作令状态为物料已就绪"
        /// <summary>
        /// Passes the source IDs, the date, the status and the current user to
        /// h_p_Sc_SetICMOStatus_ReadyMater inside its own transaction. It returns true on success.
        /// On failure it rolls back, puts the message in sReturn and returns false.
        /// </summary>
        public Boolean Sub_SetStatusByInfo(Int64 lSourceID, Int64 lSourceInterID, DateTime dDate,Int64 HStatus, ref string sReturn)
        {
            // The date is sent as ToShortDateString text, so the database parses whatever short
            // date pattern the client machine's culture produces.
            try
            {
                ((ClsSqlHelper)oCn).BeginTran();
                ((ClsSqlHelper)oCn).RunProc("exec h_p_Sc_SetICMOStatus_ReadyMater " + lSourceID.ToString() + "," + lSourceInterID.ToString() + ",'" + dDate.ToShortDateString() + "'," + HStatus.ToString() + ",'" + SqlText(ClsPub.CurUserName) + "'");
                ((ClsSqlHelper)oCn).Commit();
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                ((ClsSqlHelper)oCn).RollBack();
                return false;
            }
        }
        #endregion
        #region"设置工作令状态为可开工"
        /// <summary>
        /// Same flow as Sub_SetStatusByInfo, but it calls h_p_Sc_SetICMOStatus_ReadyStart. The
        /// arguments are in the same order: source ID, source inter ID, date text, status and user.
        /// </summary>
        public Boolean Sub_SetStartByInfo(Int64 lSourceID, Int64 lSourceInterID, DateTime dDate, Int64 HStatus, ref string sReturn)
        {
            try
            {
                ((ClsSqlHelper)oCn).BeginTran();
                ((ClsSqlHelper)oCn).RunProc("exec h_p_Sc_SetICMOStatus_ReadyStart " + lSourceID.ToString() + "," + lSourceInterID.ToString() + ",'" + dDate.ToShortDateString() + "'," + HStatus.ToString() +",'" + SqlText(ClsPub.CurUserName) + "'");
                ((ClsSqlHelper)oCn).Commit();
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                ((ClsSqlHelper)oCn).RollBack();
                return false;
            }
        }
        #endregion
        #region"订单挂起与取消挂起"
        /// <summary>
        /// Marks every main row of one ICMO as hung up. It returns false when no main row
        /// references that ICMO or when any error occurs. The check and the update run as two
        /// separate statements with no transaction between them.
        /// </summary>
        public bool SetICMOBill_HangUp(Int64 HICMOInterID)
        {
            try
            {
                // This existence check has no HDeleteMan filter, so rows marked deleted count as
                // well, and the update below also sets HHangUp on them.
                System.Data.DataSet ds = ((ClsSqlHelper)oCn).RunProcReturn("Select  * from Sc_WorkBillMonthSortBillMain Where "
                    + " hicmointerid=" + HICMOInterID.ToString(), "Sc_WorkBillMonthSortBillMain");
                if (ds.Tables[0].Rows.Count == 0)
                {
                   
                    return false;
                }
                ((ClsSqlHelper)oCn).RunProcReturn("update Sc_WorkBillMonthSortBillMain set HHangUp=1 Where "
                    + " hicmointerid=" + HICMOInterID.ToString(), "Sc_WorkBillMonthSortBillMain");

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        /// <summary>
        /// Clears HHangUp on every main row of one ICMO, but only when at least one of those rows
        /// is currently hung up. Otherwise it returns false without updating anything.
        /// </summary>
        public bool SetICMOBill_UnHangUp(Int64 HICMOInterID)
        {
            try
            {
                // Filtering on HHangUp=1 makes a repeated call return false, because after the
                // first call no row of that ICMO matches.
                System.Data.DataSet ds = ((ClsSqlHelper)oCn).RunProcReturn("Select  * from Sc_WorkBillMonthSortBillMain Where HHangUp=1 and"
                    + " hicmointerid=" + HICMOInterID.ToString(), "Sc_WorkBillMonthSortBillMain");

                if (ds.Tables[0].Rows.Count == 0)
                {

                    return false;
                }
                ((ClsSqlHelper)oCn).RunProcReturn("update Sc_WorkBillMonthSortBillMain set HHangUp=0 Where "
                    + " hicmointerid=" + HICMOInterID.ToString(), "Sc_WorkBillMonthSortBillMain");

                return true;
            }
            catch (Exception)
            {
                return false;
            }
        }
        #endregion 
        #region"SQL文本处理"
        /// <summary>
        /// Doubles each single quote and maps null to "", so a value can sit inside '...' in the
        /// generated SQL. For example, O'Neil becomes O''Neil and is stored as O'Neil.
        /// </summary>
        private static string SqlText(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }
        #endregion
    }
}
