/*
 * Handles a process-plan change bill. ShowBill reads one header row from Sc_ProcessPlanChangeMain
 * into omodel and its detail rows from Sc_ProcessPlanChangeSub into DetailColl. ChangeBill marks a
 * stored bill as changed and runs the Sc_ProcessPlanChange_update procedure. Both methods write to
 * the same omodel instance, so whichever ran last decides what its fields hold. Database work goes
 * through the base class's oCn connection, and ChangeBill wraps its two statements in one
 * transaction that is committed only after both succeed.
 */
using SQLHelper;
using System;
using System.Collections.Generic;

using DBUtility;
using Model;
using Pub_Class;
using System.Data;
using System.Windows.Forms;

namespace DAL
{
    public class ClsSc_ProcessPlanChange : ClsXt_BaseBill
    {
        /// <summary>
        /// Header fields of the bill. ShowBill fills each listed field from the database row, and
        /// ChangeBill overwrites the type, status, check and close fields in memory.
        /// </summary>
        public Model.ClsSc_ProcessPlanChangeMain omodel = new Model.ClsSc_ProcessPlanChangeMain();  //模型，需要的参考模型

        /// <summary>
        /// Detail lines in the order the query returns them. ShowBill clears and refills this list,
        /// so it holds only the lines of the last bill shown.
        /// </summary>
        public List<Model.ClsSc_ProcessPlanChangeSub> DetailColl = new List<Model.ClsSc_ProcessPlanChangeSub>();

        /// <summary>
        /// Tells the base class which tables this bill uses: one main table and one detail table.
        /// The second to fourth detail keys stay empty.
        /// </summary>
        public ClsSc_ProcessPlanChange()
            : base()
        {
            MvarItemKeySub = "Sc_ProcessPlanChangeSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Sc_ProcessPlanChangeMain";
            MvarReportTitle = "工序计划变更单";
            BillType = "3716";

        }

        /// <summary>
        /// Drops the reference to the detail list when the object is finalized.
        /// </summary>
        ~ClsSc_ProcessPlanChange()
        {
            DetailColl = null;
        }

        /// <summary>
        /// Doubles each single quote so the value can sit inside a quoted SQL literal, e.g. it's
        /// becomes it''s. A null value becomes an empty string.
        /// </summary>
        private static string SqlText(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        public bool DeleteBill2(Int64 lngBillKey, ref String sReturn)
        {
            return true;
        }

        /// <summary>
        /// Applies a stored change bill by closing it and running the update procedure with its
        /// key. It returns false with a message if the bill was already changed, and true with a
        /// success message otherwise.
        /// </summary>
        public bool ChangeBill(Int64 lngBillKey, ref String sReturn)
        {

            try
            {
                // This check runs before the transaction begins. Any row with HCloseType=1 means
                // the bill was already changed, so the method stops with false without writing
                // anything.
                DataSet ods = oCn.RunProcReturn("select top 1 HCloseType from Sc_ProcessPlanChangeMain where HCloseType=1 and Hinterid=" + lngBillKey + "", "Sc_ProcessPlanChangeMain");
                if (ods.Tables[0].Rows.Count > 0)
                {
                    sReturn = "单据已变更,变更失败！";
                    return false;
                }

                // These assignments change only the in-memory model. The database is updated by
                // the statements inside the transaction below.
                omodel.HBillType = BillType;
                omodel.HCheckDate = System.DateTime.Today.ToShortDateString();
                omodel.HBillStatus = 1;
                omodel.HCloseMan = ClsPub.CurUserName;
                omodel.HCloseDate = System.DateTime.Today.ToShortDateString();
                omodel.HCloseType = false;


                //--开始事务
                oCn.BeginTran();
                // Records the current user and today's date as closer and sets HCloseType=1. A
                // second ChangeBill call on the same key then fails at the check above.
                oCn.RunProc("UpDate Sc_ProcessPlanChangeMain set  " + @"HCloseMan='" + SqlText(ClsPub.CurUserName) + "',HCloseDate='" + System.DateTime.Today.ToShortDateString() + "',HCloseType=1,HBillStatus=1 where HInterID=" + lngBillKey + "");
                // Runs the stored procedure with the bill key inside the same transaction. A
                // failure here therefore also rolls back the close flags set on the previous line.
                oCn.RunProc("exec Sc_ProcessPlanChange_update " + lngBillKey +"");

                sReturn = "变更成功！";
                //--提交事务
                oCn.Commit();
                return true;
            }
            catch (Exception ex)
            {
                // On any error the message goes to sReturn, the transaction is rolled back, and
                // the exception is thrown again, so callers receive both the text and the
                // exception.
                sReturn = ex.Message;
                //--回滚事务
                oCn.RollBack();
                throw ex;
            }

        }

        /// <summary>
        /// Loads one bill by its HInterID: the header into omodel and the lines into DetailColl. It
        /// returns false only when no header row exists.
        /// </summary>
        public override Boolean ShowBill(Int64 lngBillKey, ref String sReturn)
        {


            try
            {
                DataSet ods;
                //--取单据头信息
                ods = oCn.RunProcReturn("Select * from Sc_ProcessPlanChangeMain Where HInterID=" + lngBillKey + "", "Sc_ProcessPlanChangeMain");
                // A missing header returns false before DetailColl is touched, so the list keeps
                // whatever an earlier call loaded.
                if (ods.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }

                // Only the first header row is read. Each column goes through the ClsPub converter
                // matching the model field's type.
                omodel.HYear = ClsPub.isLong(ods.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(ods.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = ClsPub.isLong(ods.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(ods.Tables[0].Rows[0]["HDate"]);
                omodel.HBillNo = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HBillNo"]);
                omodel.HBillStatus = ClsPub.isInt(ods.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = ClsPub.isLong(ods.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(ods.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HICMOInterID = ClsPub.isLong(ods.Tables[0].Rows[0]["HICMOInterID"]);
                omodel.HICMOBillNo = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HICMOBillNo"]);
                omodel.HMaterID = ClsPub.isLong(ods.Tables[0].Rows[0]["HMaterID"]);
                omodel.HMaterNumber = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HMaterNumber"]);
                omodel.HUnitID = ClsPub.isLong(ods.Tables[0].Rows[0]["HUnitID"]);
                omodel.HUnitNumber = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HUnitNumber"]);
                omodel.HPlanQty = ClsPub.isDoule(ods.Tables[0].Rows[0]["HPlanQty"]);
                omodel.HPlanBeginDate = ClsPub.isDate(ods.Tables[0].Rows[0]["HPlanBeginDate"]);
                omodel.HPlanEndDate = ClsPub.isDate(ods.Tables[0].Rows[0]["HPlanEndDate"]);
                omodel.HExplanation = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HExplanation"]);
                omodel.HRemark = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HRemark"]);
                omodel.HInnerBillNo = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HInnerBillNo"]);
                omodel.HBacker = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HBacker"]);
                omodel.HBackDate = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HBackDate"]);
                omodel.HChecker = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HChecker"]);
                omodel.HCheckDate = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HCheckDate"]);
                omodel.HMaker = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HMaker"]);
                omodel.HMakeDate = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HMakeDate"]);
                omodel.HUpDater = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HUpDater"]);
                omodel.HUpDateDate = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HUpDateDate"]);
                omodel.HCloseMan = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HCloseMan"]);
                omodel.HCloseDate = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HCloseDate"]);
                omodel.HCloseType = ClsPub.isBool(ods.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteMan = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HDeleteMan"]);
                omodel.HDeleteDate = ClsPub.isStrNull(ods.Tables[0].Rows[0]["HDeleteDate"]);

                //--取单据体信息
                ods = oCn.RunProcReturn("Select * from Sc_ProcessPlanChangeSub Where HInterID=" + lngBillKey + "", "Sc_ProcessPlanChangeSub");
                // Clearing first keeps lines from a previously shown bill out of the list. For
                // example, a bill with 3 detail rows ends with exactly 3 entries, and a bill with
                // none ends with an empty list.
                DetailColl.Clear();
                Model.ClsSc_ProcessPlanChangeSub oSub;//明细
                //--把明细添加到集合中
                for (int i = 0; i < ods.Tables[0].Rows.Count; i++)
                {
                    oSub = new Model.ClsSc_ProcessPlanChangeSub();
                    oSub.HInterID = ClsPub.isLong(ods.Tables[0].Rows[i]["HInterID"]);
                    oSub.HEntryID = ClsPub.isLong(ods.Tables[0].Rows[i]["HEntryID"]);
                    oSub.HBillNo = ClsPub.isStrNull(ods.Tables[0].Rows[i]["HBillNo"]);
                    oSub.HProcNo = ClsPub.isLong(ods.Tables[0].Rows[i]["HProcNo"]);
                    oSub.HProcID = ClsPub.isLong(ods.Tables[0].Rows[i]["HProcID"]);
                    oSub.HProcNumber = ClsPub.isStrNull(ods.Tables[0].Rows[i]["HProcNumber"]);
                    oSub.HWorkRemark = ClsPub.isStrNull(ods.Tables[0].Rows[i]["HWorkRemark"]);
                    oSub.HCenterID = ClsPub.isLong(ods.Tables[0].Rows[i]["HCenterID"]);
                    oSub.HDeptID = ClsPub.isLong(ods.Tables[0].Rows[i]["HDeptID"]);
                    oSub.HDeptNumber = ClsPub.isStrNull(ods.Tables[0].Rows[i]["HDeptNumber"]);
                    oSub.HGroupID = ClsPub.isLong(ods.Tables[0].Rows[i]["HGroupID"]);
                    oSub.HGroupNumber = ClsPub.isStrNull(ods.Tables[0].Rows[i]["HGroupNumber"]);
                    oSub.HWorkerID = ClsPub.isLong(ods.Tables[0].Rows[i]["HWorkerID"]);
                    oSub.HWorkerNumber = ClsPub.isStrNull(ods.Tables[0].Rows[i]["HWorkerNumber"]);
                    oSub.HSourceID = ClsPub.isLong(ods.Tables[0].Rows[i]["HSourceID"]);
                    oSub.HQty = ClsPub.isDoule(ods.Tables[0].Rows[i]["HQty"]);
                    oSub.HTimeUnit = ClsPub.isStrNull(ods.Tables[0].Rows[i]["HTimeUnit"]);
                    oSub.HPlanWorkTimes = ClsPub.isSingle(ods.Tables[0].Rows[i]["HPlanWorkTimes"]);
                    oSub.HPlanBeginDate = ClsPub.isDate(ods.Tables[0].Rows[i]["HPlanBeginDate"]);
                    oSub.HPlanEndDate = ClsPub.isDate(ods.Tables[0].Rows[i]["HPlanEndDate"]);
                    oSub.HICMOInterID = ClsPub.isLong(ods.Tables[0].Rows[i]["HICMOInterID"]);
                    oSub.HICMOBillNo = ClsPub.isStrNull(ods.Tables[0].Rows[i]["HICMOBillNo"]);
                    oSub.HSeOrderInterID = ClsPub.isLong(ods.Tables[0].Rows[i]["HSeOrderInterID"]);
                    oSub.HSeOrderEntryID = ClsPub.isLong(ods.Tables[0].Rows[i]["HSeOrderEntryID"]);
                    oSub.HSeOrderBillNo = ClsPub.isStrNull(ods.Tables[0].Rows[i]["HSeOrderBillNo"]);
                    oSub.HWorkingQty = ClsPub.isDoule(ods.Tables[0].Rows[i]["HWorkingQty"]);
                    oSub.HCloseMan = ClsPub.isStrNull(ods.Tables[0].Rows[i]["HCloseMan"]);
                    oSub.HCloseType = ClsPub.isBool(ods.Tables[0].Rows[i]["HCloseType"]);
                    oSub.HRemark = ClsPub.isStrNull(ods.Tables[0].Rows[i]["HRemark"]);
                    oSub.HSourceInterID = ClsPub.isLong(ods.Tables[0].Rows[i]["HSourceInterID"]);
                    oSub.HSourceEntryID = ClsPub.isLong(ods.Tables[0].Rows[i]["HSourceEntryID"]);
                    oSub.HSourceBillNo = ClsPub.isStrNull(ods.Tables[0].Rows[i]["HSourceBillNo"]);
                    oSub.HSourceBillType = ClsPub.isStrNull(ods.Tables[0].Rows[i]["HSourceBillType"]);
                    oSub.HRelationQty = ClsPub.isDoule(ods.Tables[0].Rows[i]["HRelationQty"]);
                    oSub.HRelationMoney = ClsPub.isDoule(ods.Tables[0].Rows[i]["HRelationMoney"]);
                    oSub.HMaterID = ClsPub.isLong(ods.Tables[0].Rows[i]["HMaterID"]);
                    oSub.HMaterNumber = ClsPub.isStrNull(ods.Tables[0].Rows[i]["HMaterNumber"]);
                    oSub.HUnitID = ClsPub.isLong(ods.Tables[0].Rows[i]["HUnitID"]);
                    oSub.HUnitNumber = ClsPub.isStrNull(ods.Tables[0].Rows[i]["HUnitNumber"]);
                    oSub.HPlanQty = ClsPub.isDoule(ods.Tables[0].Rows[i]["HPlanQty"]);
                    DetailColl.Add(oSub);

                }



                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;

                // No transaction is open here, so unlike ChangeBill the catch only sets sReturn
                // before rethrowing.
                throw ex;
            }

        }
    }

}
