/*
 * Loads and deletes a rework process plan bill stored in a header table and a detail table, on top
 * of the shared bill base class. The constructor sets the inherited table keys and bill type
 * values for these two tables. ShowBill fills omodel from the header row and rebuilds DetailColl
 * from the detail rows with the same HInterID. AddNewRelation, DeleteRelation and DeleteBill each
 * pass the bill key to a stored procedure that changes the linked quantity on the source process
 * plan detail rows. DeleteBill runs the reversal and both deletes inside one transaction.
 */
using System;
using System.Data;
using Pub_Class;
using System.Windows.Forms;
using System.Collections.Generic;
using Model;

namespace DAL
{
    /// <summary>
    /// State is per instance: each successful ShowBill overwrites omodel and DetailColl, so one
    /// instance describes one bill at a time.
    /// </summary>
    public class ClsSc_ProcessBackPlan : DBUtility.ClsXt_BaseBill
    {
        /// <summary>
        /// Header of the last bill loaded. ShowBill assigns into this same object field by field
        /// rather than replacing it.
        /// </summary>
        public Model.ClsSc_ProcessBackPlanMain omodel = new Model.ClsSc_ProcessBackPlanMain();
        /// <summary>
        /// Detail rows of the loaded bill, kept in the order the detail query returned them.
        /// ShowBill clears and refills this list.
        /// </summary>
        public List<Model.ClsSc_ProcessBackPlanSub> DetailColl = new List<ClsSc_ProcessBackPlanSub>();

        /// <summary>
        /// Only the first detail key is given a table name, and the other three are empty strings.
        /// BillType and HBillSubType carry the same code.
        /// </summary>
        public ClsSc_ProcessBackPlan()
        {
            MvarItemKeySub = "Sc_ProcessBackPlanSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Sc_ProcessBackPlanMain";
            MvarReportTitle = "返工工序";
            BillType = "3718";
            HBillSubType = "3718";
        }
        ~ClsSc_ProcessBackPlan()
        {
            DetailColl = null;
        }
        /// <summary>
        /// 源工序计划单明细的关联数量加上本单数量
        /// </summary>
        public override void AddNewRelation(ref string sReturn, long lngBillKey)
        {
            // The call is built as exec, then the procedure name, then the numeric key; for
            // example, key 1024 gives "exec h_p_Sc_ProcessPlanUpdateToPlan 1024". sReturn is not
            // written here.
            oCn.RunProc("exec " + "h_p_Sc_ProcessPlanUpdateToPlan" + " " + lngBillKey);
        }
        /// <summary>
        /// 源工序计划单明细的关联数量减回本单数量
        /// </summary>
        public override void DeleteRelation(ref string sReturn, long lngBillKey)
        {
            // Same pattern as AddNewRelation but with the delete procedure. DeleteBill makes this
            // same call inside its own transaction.
            oCn.RunProc("exec " + "h_p_Sc_ProcessPlanUpdateToPlanDelete" + " " + lngBillKey);
        }
        /// <summary>
        /// 删除单据
        /// </summary>
        /// <param name="lngBillKey"></param>
        /// <param name="sReturn"></param>
        /// <returns></returns>
        public virtual bool DeleteBill(Int64 lngBillKey, ref string sReturn)
        {
            // Returns true or throws, and never returns false. On any failure sReturn gets the
            // message, the transaction is rolled back and the exception is raised again.
            try
            {
                oCn.BeginTran();
                // The reversal runs first, while the header and detail rows for lngBillKey still
                // exist. It is inside the same transaction as the deletes that follow.
                oCn.RunProc("exec " + "h_p_Sc_ProcessPlanUpdateToPlanDelete" + " " + lngBillKey);
                // The inherited helpers remove the header first and then the detail rows.
                DeleteBillMain(lngBillKey);
                DeleteBillSub(lngBillKey);

                // The success text is set before Commit. If Commit throws, the catch replaces it
                // with the error message.
                sReturn = "删除单据成功！";
                oCn.Commit();
                return true;
            }
            catch (Exception Ex)
            {
                sReturn = Ex.Message;
                oCn.RollBack();
                throw Ex;
            }
        }
        /// <summary>
        /// Returns false only when no header row has this HInterID, and in that case omodel and
        /// DetailColl keep their previous contents. Any database or conversion error sets sReturn
        /// and is rethrown.
        /// </summary>
        public override bool ShowBill(Int64 lngBillKey, ref string sReturn)
        {
            try
            {
                DataSet RsTemp;
                RsTemp = new DataSet();
                // The header query and the detail query both match on HInterID, so the detail rows
                // belong to the header loaded here.
                RsTemp = oCn.RunProcReturn("Select * from " + "Sc_ProcessBackPlanMain" + " Where HInterID=" + lngBillKey, "Sc_ProcessBackPlanMain");
                if (RsTemp.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                // Columns read through the ClsPub helpers are converted to the model's numeric,
                // date or boolean types. Columns read with ToString().Trim() stay text, so a NULL
                // in one of them becomes an empty string.
                omodel.HYear = Pub_Class.ClsPub.isLong(RsTemp.Tables[0].Rows[0]["HYear"]);      //会计年
                omodel.HPeriod = Pub_Class.ClsPub.isLong(RsTemp.Tables[0].Rows[0]["HPeriod"]);      //期间
                omodel.HBillType = Pub_Class.ClsPub.isStrNull(RsTemp.Tables[0].Rows[0]["HBillType"]);      //单据类型
                omodel.HBillSubType = Pub_Class.ClsPub.isStrNull(RsTemp.Tables[0].Rows[0]["HBillSubType"]);      //单据子类型
                omodel.HInterID = Pub_Class.ClsPub.isLong(RsTemp.Tables[0].Rows[0]["HInterID"]);      //单据主键
                omodel.HDate = Pub_Class.ClsPub.isDate(RsTemp.Tables[0].Rows[0]["HDate"]);      //单据日期
                omodel.HBillNo = RsTemp.Tables[0].Rows[0]["HBillNo"].ToString().Trim();  //单据号码
                omodel.HBillStatus = Pub_Class.ClsPub.isInt(RsTemp.Tables[0].Rows[0]["HBillStatus"]);      //单据状态
                omodel.HCheckItemNowID = Pub_Class.ClsPub.isLong(RsTemp.Tables[0].Rows[0]["HCheckItemNowID"]);      //当前审核级次
                omodel.HCheckItemNextID = Pub_Class.ClsPub.isLong(RsTemp.Tables[0].Rows[0]["HCheckItemNextID"]);      //下一审核级次
                omodel.HCheckFlowID = Pub_Class.ClsPub.isLong(RsTemp.Tables[0].Rows[0]["HCheckFlowID"]);      //审核流程
                omodel.HRemark = RsTemp.Tables[0].Rows[0]["HRemark"].ToString().Trim();  //备注
                // HBackDate and HBacker stay strings, as do the check, make, update, close and
                // delete dates.
                omodel.HBackDate = RsTemp.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = RsTemp.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = RsTemp.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();  //审核日期
                omodel.HChecker = RsTemp.Tables[0].Rows[0]["HChecker"].ToString().Trim();  //审核人
                omodel.HMaker = RsTemp.Tables[0].Rows[0]["HMaker"].ToString().Trim();  //制单人
                omodel.HMakeDate = RsTemp.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();  //制单日期
                omodel.HUpDateDate = RsTemp.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();  //修改日期
                omodel.HUpDater = RsTemp.Tables[0].Rows[0]["HUpDater"].ToString().Trim();  //修改人
                omodel.HCloseDate = RsTemp.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();  //结案日期
                omodel.HCloseMan = RsTemp.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();  //结案人
                omodel.HCloseType = Pub_Class.ClsPub.isBool(RsTemp.Tables[0].Rows[0]["HCloseType"]);      //关闭方式
                omodel.HDeleteDate = RsTemp.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();  //取消日期
                omodel.HDeleteMan = RsTemp.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();  //取消人

                omodel.HICMOInterID = Pub_Class.ClsPub.isLong(RsTemp.Tables[0].Rows[0]["HICMOInterID"]);//生产任务单内码
                omodel.HICMOBillNo = Pub_Class.ClsPub.isStrNull(RsTemp.Tables[0].Rows[0]["HICMOBillNo"]);//生产任务单号
                omodel.HMaterID = Pub_Class.ClsPub.isLong(RsTemp.Tables[0].Rows[0]["HMaterID"]);//生产产品内码
                omodel.HMaterNumber = Pub_Class.ClsPub.isStrNull(RsTemp.Tables[0].Rows[0]["HMaterNumber"]);//生产产品
                omodel.HUnitID = Pub_Class.ClsPub.isLong(RsTemp.Tables[0].Rows[0]["HUnitID"]);//单位内码
                omodel.HUnitNumber = Pub_Class.ClsPub.isStrNull(RsTemp.Tables[0].Rows[0]["HUnitNumber"]);//单位
                omodel.HPlanQty = Pub_Class.ClsPub.isDoule(RsTemp.Tables[0].Rows[0]["HPlanQty"]);//产品数量
                omodel.HPlanBeginDate = Pub_Class.ClsPub.isDate(RsTemp.Tables[0].Rows[0]["HPlanBeginDate"]);//投料日期
                omodel.HPlanEndDate = Pub_Class.ClsPub.isDate(RsTemp.Tables[0].Rows[0]["HPlanEndDate"]);//交货日期
                omodel.HExplanation = Pub_Class.ClsPub.isStrNull(RsTemp.Tables[0].Rows[0]["HExplanation"]);//摘要
                 omodel.HInnerBillNo = Pub_Class.ClsPub.isStrNull(RsTemp.Tables[0].Rows[0]["HInnerBillNo"]);
               
                // The DataSet variable is reused for the detail query. If this query fails, omodel
                // already holds the new header while DetailColl still holds the old rows.
                RsTemp = oCn.RunProcReturn("Select * from " + "Sc_ProcessBackPlanSub" + " Where HInterID=" + lngBillKey, "Sc_ProcessBackPlanSub");

                DetailColl.Clear();
                // The query has no ORDER BY, so rows are added in whatever order it returns them.
                // A header with no detail rows leaves DetailColl empty and still counts as
                // success.
                for (int i = 0; i < RsTemp.Tables[0].Rows.Count; i++)
                {
                    Model.ClsSc_ProcessBackPlanSub oDetail = new Model.ClsSc_ProcessBackPlanSub();
                    oDetail.HInterID = Pub_Class.ClsPub.isLong(RsTemp.Tables[0].Rows[i]["HInterID"]);//单据主键
                    oDetail.HEntryID = Pub_Class.ClsPub.isLong(RsTemp.Tables[0].Rows[i]["HEntryID"]);//单据分录
                    oDetail.HSourceInterID = Pub_Class.ClsPub.isLong(RsTemp.Tables[0].Rows[i]["HSourceInterID"]);//源单主键
                    oDetail.HSourceEntryID = Pub_Class.ClsPub.isLong(RsTemp.Tables[0].Rows[i]["HSourceEntryID"]);//源单分录
                    oDetail.HSourceBillType = RsTemp.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();  //源单类型
                    oDetail.HSourceBillNo = RsTemp.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();  //源单编号
                    oDetail.HRelationQty = Pub_Class.ClsPub.isDoule(RsTemp.Tables[0].Rows[i]["HRelationQty"]);//关联数量
                    oDetail.HRelationMoney = Pub_Class.ClsPub.isDoule(RsTemp.Tables[0].Rows[i]["HRelationMoney"]);//关联金额
                    oDetail.HCloseMan = Pub_Class.ClsPub.isStrNull(RsTemp.Tables[0].Rows[i]["HCloseMan"]);//关闭人
                    oDetail.HCloseType = Pub_Class.ClsPub.isBool(RsTemp.Tables[0].Rows[i]["HCloseType"]);//关闭类型
                    oDetail.HEntryCloseDate = Pub_Class.ClsPub.isDate(RsTemp.Tables[0].Rows[i]["HEntryCloseDate"]);//关闭日期
                    oDetail.HRemark = RsTemp.Tables[0].Rows[i]["HRemark"].ToString().Trim();  //备注
                    oDetail.HBillNo = Pub_Class.ClsPub.isStrNull(RsTemp.Tables[0].Rows[i]["HBillNo"]);//单据编号
                    oDetail.HMaterID = Pub_Class.ClsPub.isLong(RsTemp.Tables[0].Rows[i]["HMaterID"]);//生产产品内码
                    oDetail.HProcNo = Pub_Class.ClsPub.isLong(RsTemp.Tables[0].Rows[i]["HProcNo"]);//工序序号
                    oDetail.HProcID = Pub_Class.ClsPub.isLong(RsTemp.Tables[0].Rows[i]["HProcID"]);//工序内码
                    oDetail.HProcNumber = Pub_Class.ClsPub.isStrNull(RsTemp.Tables[0].Rows[i]["HProcNumber"]);//工序
                    oDetail.HWorkRemark = Pub_Class.ClsPub.isStrNull(RsTemp.Tables[0].Rows[i]["HWorkRemark"]);//工序描述
                    oDetail.HCenterID = Pub_Class.ClsPub.isLong(RsTemp.Tables[0].Rows[i]["HCenterID"]);//工作中心内码
                    oDetail.HDeptID = Pub_Class.ClsPub.isLong(RsTemp.Tables[0].Rows[i]["HDeptID"]);//车间内码
                    oDetail.HDeptNumber = Pub_Class.ClsPub.isStrNull(RsTemp.Tables[0].Rows[i]["HDeptNumber"]);//车间
                    oDetail.HGroupID = Pub_Class.ClsPub.isLong(RsTemp.Tables[0].Rows[i]["HGroupID"]);//班组内码
                    oDetail.HGroupNumber = Pub_Class.ClsPub.isStrNull(RsTemp.Tables[0].Rows[i]["HGroupNumber"]);//班组
                    oDetail.HWorkerID = Pub_Class.ClsPub.isLong(RsTemp.Tables[0].Rows[i]["HWorkerID"]);//操作工内码
                    oDetail.HWorkerNumber = Pub_Class.ClsPub.isStrNull(RsTemp.Tables[0].Rows[i]["HWorkerNumber"]);//操作工
                    oDetail.HSourceID = Pub_Class.ClsPub.isLong(RsTemp.Tables[0].Rows[i]["HSourceID"]);//物料来源
                    oDetail.HQty = Pub_Class.ClsPub.isDoule(RsTemp.Tables[0].Rows[i]["HQty"]);//数量
                    oDetail.HTimeUnit = Pub_Class.ClsPub.isStrNull(RsTemp.Tables[0].Rows[i]["HTimeUnit"]);//时间单位
                    oDetail.HPlanWorkTimes = Pub_Class.ClsPub.isDoule(RsTemp.Tables[0].Rows[i]["HPlanWorkTimes"]);//计划工时
                    oDetail.HPlanBeginDate = Pub_Class.ClsPub.isDate(RsTemp.Tables[0].Rows[i]["HPlanBeginDate"]);//计划开工日期
                    oDetail.HPlanEndDate = Pub_Class.ClsPub.isDate(RsTemp.Tables[0].Rows[i]["HPlanEndDate"]);//计划完工日期
                    oDetail.HICMOInterID = Pub_Class.ClsPub.isLong(RsTemp.Tables[0].Rows[i]["HICMOInterID"]);//生产任务单内码
                    oDetail.HICMOBillNo = Pub_Class.ClsPub.isStrNull(RsTemp.Tables[0].Rows[i]["HICMOBillNo"]);//生产任务单号
                    oDetail.HSeOrderInterID = Pub_Class.ClsPub.isLong(RsTemp.Tables[0].Rows[i]["HSeOrderInterID"]);//销售订单内码
                    oDetail.HSeOrderEntryID = Pub_Class.ClsPub.isLong(RsTemp.Tables[0].Rows[i]["HSeOrderEntryID"]);//销售订单分录内码
                    oDetail.HSeOrderBillNo = Pub_Class.ClsPub.isStrNull(RsTemp.Tables[0].Rows[i]["HSeOrderBillNo"]);//销售订单号

                    DetailColl.Add(oDetail);
                }
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception Ex)
            {
                sReturn = Ex.Message;
                throw Ex;
            }
        }
    }
}
