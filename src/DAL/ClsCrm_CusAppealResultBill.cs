/*
 * Loads one customer complaint judgement bill by its internal ID. The header row from
 * Crm_CusAppealResultBillMain goes into omodel, and every matching row from
 * Crm_CusAppealResultBillSub becomes an entry in DetailColl. Both are public fields, so a caller
 * runs ShowBill first and then reads them. The constructor only sets inherited table-name and
 * bill-type fields.
 */
using System;
using System.Collections.Generic;
using Pub_Class;
using SQLHelper;
using Model;
using System.Data;

namespace DAL
{
    /// <summary>
    /// Holds one bill as a header model plus a list of detail models. ShowBill fills both together
    /// from rows that share the same HInterID.
    /// </summary>
    public class ClsCrm_CusAppealResultBill : DBUtility.ClsXt_BaseBill
    {
        //表头
        public ClsCrm_CusAppealResultBillMain omodel = new ClsCrm_CusAppealResultBillMain();
        //表体
        public List<ClsCrm_CusAppealResultBillSub> DetailColl = new List<ClsCrm_CusAppealResultBillSub>();

        /// <summary>
        /// Points the inherited table keys at the main and detail tables read below and leaves the
        /// three extra detail keys empty. BillType and HBillSubType get the same code.
        /// </summary>
        public ClsCrm_CusAppealResultBill()
        {
            MvarItemKeySub = "Crm_CusAppealResultBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Crm_CusAppealResultBillMain";

            MvarReportTitle = "客户投诉判定单";

            BillType = "3033";
            HBillSubType = "3033";
        }
        /// <summary>
        /// Drops the detail list reference when the object is finalized.
        /// </summary>
        ~ClsCrm_CusAppealResultBill()
        {
            DetailColl = null;
        }

        #region 单据操作
       
        /// <summary>   
        /// 显示单据
        /// </summary>   
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            // Any exception is reported twice: its message goes into sReturn and it is then thrown
            // again, so callers must catch it as well as read sReturn.
            try
            {
                // lngBillKey is a long, so the concatenated filter can only hold digits and an
                // optional minus sign.
                DataSet dSet = oCn.RunProcReturn("Select * from Crm_CusAppealResultBillMain Where HInterID=" + lngBillKey.ToString(), "Crm_CusAppealResultBillMain");
                // With no header row the method returns false before touching omodel or
                // DetailColl, so both keep whatever an earlier call loaded.
                if (dSet.Tables[0].Rows.Count == 0)
                { sReturn = "单据未找到！"; return false; }

                // Only row 0 is read, so HInterID is relied on to select a single header.
                omodel.HYear = ClsPub.isLong(dSet.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(dSet.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(dSet.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(dSet.Tables[0].Rows[0]["HBillSubType"]);

                omodel.HInterID = ClsPub.isLong(dSet.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(dSet.Tables[0].Rows[0]["HDate"]);
                // Columns read with ToString().Trim() become an empty string when the database
                // value is DBNull, because DBNull.ToString() returns an empty string. The date and
                // user columns below are kept as text this way rather than parsed.
                omodel.HBillNo =  dSet.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(dSet.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = ClsPub.isLong(dSet.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(dSet.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(dSet.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark =  dSet.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HBackDate =  dSet.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker =  dSet.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate =  dSet.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker =  dSet.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HMaker =  dSet.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate =  dSet.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate =  dSet.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater =  dSet.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCloseDate =  dSet.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan =  dSet.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                // HCloseType is parsed to a bool by ClsPub.isBool, while the close date and the
                // closer stay raw text.
                omodel.HCloseType = ClsPub.isBool(dSet.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate =  dSet.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan =  dSet.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();

                omodel.HManagerID = ClsPub.isLong(dSet.Tables[0].Rows[0]["HManagerID"]);
                omodel.HArtEmpID = ClsPub.isLong(dSet.Tables[0].Rows[0]["HArtEmpID"]);
                omodel.HEmpID = ClsPub.isLong(dSet.Tables[0].Rows[0]["HEmpID"]);
                omodel.HUseTime = ClsPub.isDoule(dSet.Tables[0].Rows[0]["HUseTime"]);
                omodel.HMaterID = ClsPub.isLong(dSet.Tables[0].Rows[0]["HMaterID"]);
                omodel.HUnitID = ClsPub.isLong(dSet.Tables[0].Rows[0]["HUnitID"]);
                omodel.HQty = ClsPub.isDoule(dSet.Tables[0].Rows[0]["HQty"]);
                omodel.HPrice = ClsPub.isDoule(dSet.Tables[0].Rows[0]["HPrice"]);
                omodel.HMoney = ClsPub.isDoule(dSet.Tables[0].Rows[0]["HMoney"]);
                omodel.HLev = ClsPub.isStrNull(dSet.Tables[0].Rows[0]["HLev"]);
                omodel.HWorkedProc = ClsPub.isStrNull(dSet.Tables[0].Rows[0]["HWorkedProc"]);
                omodel.HBatchNo = ClsPub.isStrNull(dSet.Tables[0].Rows[0]["HBatchNo"]);
                omodel.HWorkedResult = ClsPub.isStrNull(dSet.Tables[0].Rows[0]["HWorkedResult"]);
                omodel.HSourceInterID = ClsPub.isLong(dSet.Tables[0].Rows[0]["HSourceInterID"]);
                omodel.HSourceEntryID = ClsPub.isLong(dSet.Tables[0].Rows[0]["HSourceEntryID"]);
                omodel.HSourceBillType = ClsPub.isStrNull(dSet.Tables[0].Rows[0]["HSourceBillType"]);
                omodel.HSourceBillNo = ClsPub.isStrNull(dSet.Tables[0].Rows[0]["HSourceBillNo"]);
                omodel.HRelationQty = ClsPub.isDoule(dSet.Tables[0].Rows[0]["HRelationQty"]);
                omodel.HRelationMoney = ClsPub.isDoule(dSet.Tables[0].Rows[0]["HRelationMoney"]);

                // Details are selected with the same HInterID as the header. Their order is
                // whatever the server returns, because the query has no ORDER BY.
                DataSet dSetSub = oCn.RunProcReturn("Select * from Crm_CusAppealResultBillSub Where HInterID=" + lngBillKey.ToString(), "Crm_CusAppealResultBillSub");
                DetailColl.Clear();//每次更新时首先清除已有明细
                // Zero detail rows is valid and leaves DetailColl empty after the Clear above.
                for (int i = 0; i < dSetSub.Tables[0].Rows.Count; i++)
                {
                    ClsCrm_CusAppealResultBillSub oSubModel = new ClsCrm_CusAppealResultBillSub();
                    oSubModel.HInterID = ClsPub.isLong(dSetSub.Tables[0].Rows[i]["HInterID"]);
                    oSubModel.HEntryID = ClsPub.isLong(dSetSub.Tables[0].Rows[i]["HEntryID"]);
                    oSubModel.HSourceInterID = ClsPub.isLong(dSetSub.Tables[0].Rows[i]["HSourceInterID"]);
                    oSubModel.HSourceEntryID = ClsPub.isLong(dSetSub.Tables[0].Rows[i]["HSourceEntryID"]);
                    oSubModel.HSourceBillType = dSetSub.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    oSubModel.HSourceBillNo = dSetSub.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    oSubModel.HRelationQty = ClsPub.isDoule(dSetSub.Tables[0].Rows[i]["HRelationQty"]);
                    oSubModel.HRelationMoney = ClsPub.isDoule(dSetSub.Tables[0].Rows[i]["HRelationMoney"]);
                    oSubModel.HCloseMan = ClsPub.isStrNull(dSetSub.Tables[0].Rows[i]["HCloseMan"]);
                    oSubModel.HCloseType = ClsPub.isBool(dSetSub.Tables[0].Rows[i]["HCloseType"]);
                    oSubModel.HEntryCloseDate = ClsPub.isDate(dSetSub.Tables[0].Rows[i]["HEntryCloseDate"]);
                    oSubModel.HRemark = dSetSub.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    
                    oSubModel.HBadReasonID = ClsPub.isLong(dSetSub.Tables[0].Rows[i]["HBadReasonID"]);
                    oSubModel.HDeptID = ClsPub.isLong(dSetSub.Tables[0].Rows[i]["HDeptID"]);
                    oSubModel.HGroupID = ClsPub.isLong(dSetSub.Tables[0].Rows[i]["HGroupID"]);
                    oSubModel.HReasonNote = ClsPub.isStrNull(dSetSub.Tables[0].Rows[i]["HReasonNote"]);

                    DetailColl.Add(oSubModel);
                }
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ee)
            {
                sReturn = ee.Message;
                throw ee;
            }
        }
        
        #endregion
    }
}
