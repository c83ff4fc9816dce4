/*
 * Loads one equipment spot-check record (设备点检记录) from Sb_EquipDotCheckBillMain and its lines from
 * Sb_EquipDotCheckBillSub. The constructor names both tables for the inherited bill machinery and
 * sets the bill type and subtype to the same code. ShowBill fills the public omodel with the
 * header row and rebuilds DetailColl from the entry rows, with both queries going through the oCn
 * inherited from ClsXt_BaseBill. Callers read omodel and DetailColl only after ShowBill returns
 * true.
 */
using System;
using System.Collections.Generic;
using Pub_Class;
using System.Data;
using Model;
using DBUtility;

namespace DAL
{
    public class ClsSb_EquipDotCheckBill : ClsXt_BaseBill
    {
        public Model.ClsSb_EquipDotCheckBillMain omodel = new ClsSb_EquipDotCheckBillMain();
        public List<ClsSb_EquipDotCheckBillSub> DetailColl = new List<ClsSb_EquipDotCheckBillSub>();


        public ClsSb_EquipDotCheckBill()
        {
            MvarItemKeySub = "Sb_EquipDotCheckBillSub";
            // The extra sub-table keys are set to empty strings.
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Sb_EquipDotCheckBillMain";
            MvarReportTitle = "设备点检记录";

            BillType = "3903";
            // The subtype copies BillType, so both hold 3903.
            HBillSubType = BillType;
       }

        ~ClsSb_EquipDotCheckBill()
        {
            // The finalizer only drops the list reference.
            DetailColl = null;

        }
        /// <summary>
        /// 显示单据
        /// </summary>   
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                // The header lookup uses HInterID, the same key later used for the lines.
                DataSet oDS = oCn.RunProcReturn("Select * from Sb_EquipDotCheckBillMain Where HInterID=" + lngBillKey.ToString(), MvarItemKey);
                // When no header row exists the method returns false before touching omodel or
                // DetailColl, so they keep whatever an earlier call loaded.
                if (oDS.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                //加载单据主表信息
               
                omodel.HInterID = ClsPub.isLong(oDS.Tables[0].Rows[0]["HInterID"]);
                omodel.HBillNo = oDS.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HDate = ClsPub.isDate(oDS.Tables[0].Rows[0]["HDate"]);
                omodel.HYear = ClsPub.isLong(oDS.Tables[0].Rows[0]["HYear"]);               
                omodel.HPeriod = ClsPub.isLong(oDS.Tables[0].Rows[0]["HPeriod"]);
                omodel.HCheckItemNowID = ClsPub.isLong(oDS.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(oDS.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(oDS.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = oDS.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(oDS.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HBillType = ClsPub.isStrNull(oDS.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(oDS.Tables[0].Rows[0]["HBillSubType"]);
                //制单信息
                omodel.HMaker = oDS.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                // Maker, updater, posting, check, close and delete dates are kept as trimmed text,
                // unlike HDate, HBeginDate and HEndDate, which go through ClsPub.isDate.
                omodel.HMakeDate = oDS.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = oDS.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = oDS.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                //过账信息
                omodel.HBackDate = oDS.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = oDS.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                //审核信息
                omodel.HCheckDate = oDS.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = oDS.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                //关闭信息
                omodel.HCloseDate = oDS.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = oDS.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                //作废信息
                omodel.HDeleteDate = oDS.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = oDS.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                omodel.HEquipID = ClsPub.isLong(oDS.Tables[0].Rows[0]["HEquipID"]);
                omodel.HBeginDate = ClsPub.isDate(oDS.Tables[0].Rows[0]["HBeginDate"]);
                omodel.HEndDate = ClsPub.isDate(oDS.Tables[0].Rows[0]["HEndDate"]);
                omodel.HPlanNo = oDS.Tables[0].Rows[0]["HPlanNo"].ToString().Trim();
                omodel.HExplanation = oDS.Tables[0].Rows[0]["HExplanation"].ToString().Trim();
                omodel.HInnerBillNo = oDS.Tables[0].Rows[0]["HInnerBillNo"].ToString().Trim();

                // Lines are fetched only after the header is found; zero lines still succeed with
                // an empty DetailColl.
                DataSet oDSD = oCn.RunProcReturn("Select * from Sb_EquipDotCheckBillSub Where HInterID=" + lngBillKey.ToString(), MvarItemKeySub);
                // Cleared so lines from a previously shown bill do not remain.
                DetailColl.Clear();
                for (int i = 0; i < oDSD.Tables[0].Rows.Count; i++)
                {
                    ClsSb_EquipDotCheckBillSub omodelSub = new ClsSb_EquipDotCheckBillSub();
                    omodelSub.HInterID = ClsPub.isLong(oDSD.Tables[0].Rows[i]["HInterID"]);
                    omodelSub.HEntryID = ClsPub.isLong(oDSD.Tables[0].Rows[i]["HEntryID"]);
                    omodelSub.HSourceInterID = ClsPub.isLong(oDSD.Tables[0].Rows[i]["HSourceInterID"]);
                    omodelSub.HSourceEntryID = ClsPub.isLong(oDSD.Tables[0].Rows[i]["HSourceEntryID"]);
                    omodelSub.HSourceBillType = oDSD.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    omodelSub.HSourceBillNo = oDSD.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    omodelSub.HRelationQty = ClsPub.isDoule(oDSD.Tables[0].Rows[i]["HRelationQty"]);
                    omodelSub.HRelationMoney = ClsPub.isDoule(oDSD.Tables[0].Rows[i]["HRelationMoney"]);
                    //同步,关闭操作信息
                    omodelSub.HCloseMan = ClsPub.isStrNull(oDSD.Tables[0].Rows[i]["HCloseMan"]);
                    // HCloseType is read as a boolean through ClsPub.isBool.
                    omodelSub.HCloseType = ClsPub.isBool(oDSD.Tables[0].Rows[i]["HCloseType"]);
                    omodelSub.HEntryCloseDate = ClsPub.isDate(oDSD.Tables[0].Rows[i]["HEntryCloseDate"]);
                    omodelSub.HRemark = oDSD.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    omodelSub.HDotCheckItem = oDSD.Tables[0].Rows[i]["HDotCheckItem"].ToString().Trim();
                    omodelSub.HDotCheckPart = oDSD.Tables[0].Rows[i]["HDotCheckPart"].ToString().Trim();
                    omodelSub.HClaim = oDSD.Tables[0].Rows[i]["HClaim"].ToString().Trim();                    
                    omodelSub.HManagerID = ClsPub.isLong(oDSD.Tables[0].Rows[i]["HManagerID"]);                    
                    omodelSub.HManagerNumber = oDSD.Tables[0].Rows[i]["HManagerNumber"].ToString().Trim();
                    DetailColl.Add(omodelSub);
                }
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception e)
            {
                sReturn = e.Message;
                // sReturn is set to the message and the exception is rethrown, so callers get an
                // exception rather than a false result.
                throw e;
            }
        }


    }
}
