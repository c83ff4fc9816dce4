/*
 * Loads one mold repair bill, header plus detail lines, into memory. The constructor names the
 * main table Sb_EquipRepairWorkBillMain and the detail table Sb_EquipRepairWorkBillSub, leaves the
 * other three sub-table keys blank, and sets both bill types to 3793. ShowBill reads the header by
 * HInterID into omodel. It then reads the detail rows with the same HInterID and rebuilds
 * DetailColl from them. Result text goes back through sReturn: a missing header returns false, and
 * on an exception sReturn gets the message and the exception is rethrown.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using DBUtility;
using SQLHelper;
using Pub_Class;
using Model;
namespace DAL
{
	/// <summary>
    /// 数据层：模具维修单
	/// </summary>
	public class ClsSb_EquipRepairWorkBill:ClsXt_BaseBill
	{
        /// <summary>
        /// Holds one entry per detail row of the last bill shown; ShowBill clears and refills it,
        /// so rows from different bills never mix.
        /// </summary>
        public List<Model.ClsSb_EquipRepairWorkBillSub> DetailColl = new List<Model.ClsSb_EquipRepairWorkBillSub>();
        /// <summary>
        /// Created once and overwritten field by field by each successful ShowBill; when a header
        /// is not found it keeps the earlier bill's values.
        /// </summary>
        public Model.ClsSb_EquipRepairWorkBillMain omodel = new Model.ClsSb_EquipRepairWorkBillMain();

        public ClsSb_EquipRepairWorkBill()
        {
            MvarItemKeySub ="Sb_EquipRepairWorkBillSub";
            MvarItemKeySub2 ="";
            MvarItemKeySub3 ="";
            MvarItemKeySub4 ="";

            MvarItemKey = "Sb_EquipRepairWorkBillMain";
            MvarReportTitle = "模具维修单";
            BillType = "3793";
            HBillSubType = "3793";
        }

        ~ClsSb_EquipRepairWorkBill()
        {
            if (DetailColl != null)
            {
                DetailColl = null;
            }
        }

        /// <summary>
        /// 显示单据
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                // lngBillKey is the bill's internal HInterID and is written as a bare number.
                DataSet dtH = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HInterID=" + lngBillKey.ToString(), MvarItemKey);
                // Returns before touching omodel or DetailColl, so both still describe the
                // previously shown bill.
                if (dtH.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！"; 
                    return false;
                }

                #region 表头信息
                //基础信息
                omodel.HYear = ClsPub.isLong(dtH.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(dtH.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(dtH.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(dtH.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = ClsPub.isLong(dtH.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(dtH.Tables[0].Rows[0]["HDate"]);
                // Text columns use ToString().Trim(), which turns DBNull into an empty string and
                // strips padding, e.g. 'AB  ' becomes 'AB'.
                omodel.HBillNo = dtH.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(dtH.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = ClsPub.isLong(dtH.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(dtH.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(dtH.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = dtH.Tables[0].Rows[0]["HRemark"].ToString().Trim();

                //操作相关
                omodel.HBackDate = dtH.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = dtH.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                // Check, make, update, close and delete dates are kept as trimmed strings rather
                // than converted to dates, so an unset date stays an empty string.
                omodel.HCheckDate = dtH.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = dtH.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HMaker = dtH.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = dtH.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = dtH.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = dtH.Tables[0].Rows[0]["HUpDater"].ToString().Trim();


                //行关闭
                omodel.HCloseDate = dtH.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = dtH.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HCloseType = ClsPub.isBool(dtH.Tables[0].Rows[0]["HCloseType"]);

                //删除相关
                omodel.HDeleteDate = dtH.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = dtH.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                #endregion

                #region 单据特殊字段

                // Columns from here on belong to this bill type only: equipment, repair, manager,
                // employee and department IDs, the repair period, cycle unit, planned and actual
                // times, and texts.
                omodel.HEquipID = ClsPub.isLong(dtH.Tables[0].Rows[0]["HEquipID"]);
                omodel.HRepairID = ClsPub.isLong(dtH.Tables[0].Rows[0]["HRepairID"]);
                omodel.HManagerID = ClsPub.isLong(dtH.Tables[0].Rows[0]["HManagerID"]);
                omodel.HEmpID = ClsPub.isLong(dtH.Tables[0].Rows[0]["HEmpID"]);
                omodel.HRepairBeginDate = ClsPub.isDate(dtH.Tables[0].Rows[0]["HRepairBeginDate"]);
                omodel.HRepairEndDate = ClsPub.isDate(dtH.Tables[0].Rows[0]["HRepairEndDate"]);
                omodel.HRepairContent = ClsPub.isStrNull(dtH.Tables[0].Rows[0]["HRepairContent"]);
                omodel.HCycleUnit = ClsPub.isStrNull(dtH.Tables[0].Rows[0]["HCycleUnit"]);
                omodel.HPlanTimes = ClsPub.isSingle(dtH.Tables[0].Rows[0]["HPlanTimes"]);
                omodel.HTimes = ClsPub.isSingle(dtH.Tables[0].Rows[0]["HTimes"]);
                omodel.HDeptID = ClsPub.isLong(dtH.Tables[0].Rows[0]["HDeptID"]);
                omodel.HExplanation = ClsPub.isStrNull(dtH.Tables[0].Rows[0]["HExplanation"]);
                omodel.HInnerBillNo = ClsPub.isStrNull(dtH.Tables[0].Rows[0]["HInnerBillNo"]);
                #endregion

                #region 表身

                // Detail rows share the header's HInterID; a bill with no detail rows leaves
                // DetailColl empty and still returns true.
                DataSet DtS = oCn.RunProcReturn("Select * from " + MvarItemKeySub + " Where HInterID=" + lngBillKey.ToString(), MvarItemKeySub);
                // Cleared before the loop so lines from a previous call are not kept alongside the
                // new ones.
                DetailColl.Clear();

				// Rows are added in the order the query returns them; with no ORDER BY, SQL Server
				// does not guarantee HEntryID order.
				for (int i =0;i <DtS.Tables[0].Rows.Count;i++)
				{
					// Each row gets its own model object, so list entries never share state.
					Model.ClsSb_EquipRepairWorkBillSub omodelSub =new Model.ClsSb_EquipRepairWorkBillSub ();
					omodelSub.HInterID =ClsPub.isLong(DtS.Tables [0].Rows[i]["HInterID"]);
					omodelSub.HEntryID =ClsPub.isLong(DtS.Tables [0].Rows[i]["HEntryID"]);
					omodelSub.HSourceInterID =ClsPub.isLong(DtS.Tables [0].Rows[i]["HSourceInterID"]);
					omodelSub.HSourceEntryID =ClsPub.isLong(DtS.Tables [0].Rows[i]["HSourceEntryID"]);
                    omodelSub.HSourceBillType = DtS.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    omodelSub.HSourceBillNo = DtS.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
					omodelSub.HRelationQty =ClsPub.isDoule (DtS.Tables [0].Rows[i]["HRelationQty"]);
					omodelSub.HRelationMoney =ClsPub.isDoule (DtS.Tables [0].Rows[i]["HRelationMoney"]);
					omodelSub.HCloseMan =ClsPub.isStrNull (DtS.Tables [0].Rows[i]["HCloseMan"]);
					omodelSub.HCloseType =ClsPub.isBool (DtS.Tables [0].Rows[i]["HCloseType"]);
					omodelSub.HEntryCloseDate =ClsPub.isDate (DtS.Tables [0].Rows[i]["HEntryCloseDate"]);
                    omodelSub.HRemark = DtS.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    omodelSub.HRepairExplanation = ClsPub.isStrNull(DtS.Tables[0].Rows[i]["HRepairExplanation"]);
                    omodelSub.HRepairID = ClsPub.isLong(DtS.Tables[0].Rows[i]["HRepairID"]);
                    omodelSub.HEmpID = ClsPub.isLong(DtS.Tables[0].Rows[i]["HEmpID"]);
					DetailColl.Add (omodelSub );
				}
                #endregion

                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ex)
            {
                // sReturn is a ref parameter, so the caller's variable already holds the message
                // when the rethrown exception reaches it.
                sReturn = ex.Message;
                throw ex;
            }
        }

	}
}
