/*
 * Reads and writes a sales opportunity bill made of one header row in Crm_SellChanceBillMain and
 * any number of detail rows in Crm_SellChanceBillSub, linked by HInterID. The public fields omodel
 * and DetailColl are the shared state: a caller fills them before AddBill, which inserts the
 * header and details in one transaction, and ShowBill overwrites them from the database. Other
 * methods update one header column in place or pass a bill to a stored procedure that builds a
 * change bill in its own transaction. Text placed inside quoted SQL literals goes through SqlStr
 * first.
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
    /// The header and detail models live in public fields, so callers and the SQL builders below
    /// share one copy of the bill.
    /// </summary>
    public class ClsCrm_SellChanceBill : DBUtility.ClsXt_BaseBill
    {
        
        //表头
        public ClsCrm_SellChanceBillMain omodel = new ClsCrm_SellChanceBillMain();
        //表体
        public List<ClsCrm_SellChanceBillSub> DetailColl = new List<ClsCrm_SellChanceBillSub>();

        /// <summary>
        /// Sets the inherited table keys, two view-name keys and the report title. Unlike the
        /// complaint judgement bill, HBillSubType is not set here.
        /// </summary>
        public ClsCrm_SellChanceBill()
        {
            MvarItemKeySub = "Crm_SellChanceBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Crm_SellChanceBillMain";
            MvarItemKeySubForWeb = "h_v_Crm_SellChanceBillSub";
            MvarItemKeyForWeb = "h_v_Crm_SellChanceBillMain";
            MvarReportTitle = "销售机会";
            BillType = "4001";
        }
        ~ClsCrm_SellChanceBill()
        {
            DetailColl = null;
        }

        //SQL 字符串转义
        private static string SqlStr(string sValue)
        {
            return sValue == null ? null : sValue.Replace("'", "''");
        }

        #region 单据操作
        /// <summary>   
        /// 增加一单新单据
        /// </summary>   
        public override bool AddBill(ref string sReturn)
        {
            // sSql always holds the last statement attempted, so the failure message can show
            // which insert failed.
            string sSql="";
            string sA3Sql = "";
            try
            {
                // The new internal ID is taken before the transaction starts and is reused as the
                // HInterID of every detail row below.
                omodel.HInterID = ClsPub.CreateBillID(BillType, ref ClsPub.sExeReturnInfo);
                // A null or empty maker is replaced with the logged-in user name, and a maker
                // already set by the caller is kept.
                if (ClsPub.isStrNull(omodel.HMaker) == "") omodel.HMaker = ClsPub.CurUserName;
                oCn.BeginTran();
                // HMakeDate comes from the server's getdate() and HDate is sent as a short date
                // string. The header's HSourceInterID and HSourceEntryID are strings, so they are
                // quoted here, while the detail insert writes its source IDs as numbers.
                sSql = "Insert Into Crm_SellChanceBillMain   (HBillType,HInterID,HBillNo,HDate,HYear,HPeriod,HMaker,HMakeDate,HChanceName,HManager,HCusID,HLinkManID,HSumMoney,HEndDate,HChanceType,HOldOperation,HNewOperation,HNext,HChanceStatus,HCusFrom,HSellStatus,HFeasibility,HCusName,HExplanation,HInnerBillNo,HRemark,HSourceInterID,HSourceEntryID)  values('" + BillType + "'," + omodel.HInterID.ToString() + ",'" + SqlStr(omodel.HBillNo) + "','" + omodel.HDate.ToShortDateString() + "'," + omodel.HYear.ToString() + "," + omodel.HPeriod.ToString() + "," +
                      "'" + SqlStr(omodel.HMaker) + "',getdate(),'" + SqlStr(omodel.HChanceName) + "','" + SqlStr(omodel.HManager) + "'," + omodel.HCusID.ToString() + "," + omodel.HLinkManID.ToString() + "," + omodel.HSumMoney.ToString() + ",'" + SqlStr(omodel.HEndDate) + "'," +
                      "'" + SqlStr(omodel.HChanceType) + "','" + SqlStr(omodel.HOldOperation) + "','" + SqlStr(omodel.HNewOperation) + "','" + SqlStr(omodel.HNext) + "','" + SqlStr(omodel.HChanceStatus) + "','" + SqlStr(omodel.HCusFrom) + "'," +
                      "'" + SqlStr(omodel.HSellStatus) + "'," + omodel.HFeasibility.ToString() + ",'" + SqlStr(omodel.HCusName) + "'," +
                      "'" + SqlStr(omodel.HExplanation) + "','" + SqlStr(omodel.HInnerBillNo) + "','" + SqlStr(omodel.HRemark) + "','" + SqlStr(omodel.HSourceInterID) + "','" + SqlStr(omodel.HSourceEntryID) + "') ";
                oCn.RunProc(sSql);
                //插入子表
                foreach (ClsCrm_SellChanceBillSub oSub in DetailColl)
                {
                    // Each detail is written with the header's new HInterID, not the sub model's
                    // own HInterID, so details loaded from another bill are attached to this one.
                    // HEntryID is taken from the sub model as it stands, and HSubDate is stored in
                    // the HDate column.
                    sSql = "Insert into Crm_SellChanceBillSub (HInterID,HEntryID,HMaterID,HMaterNumber,HUnitID,HUnitNumber,HQty,HPrice,HMoney,HDate,HSourceInterID,HSourceEntryID,HSourceBillType,HSourceBillNo,HRelationQty,HRelationMoney) values(" +
                          omodel.HInterID.ToString() + "," + oSub.HEntryID.ToString() + "," + oSub.HMaterID.ToString() + ",'" + SqlStr(oSub.HMaterNumber) + "'," + oSub.HUnitID.ToString() + ",'" + SqlStr(oSub.HUnitNumber) + "'," +
                          oSub.HQty.ToString() + "," + oSub.HPrice.ToString() + "," + oSub.HMoney.ToString() + ",'" + SqlStr(oSub.HSubDate) + "'," + oSub.HSourceInterID.ToString() + "," + oSub.HSourceEntryID.ToString() + "," +
                          "'" + SqlStr(oSub.HSourceBillType) + "','" + SqlStr(oSub.HSourceBillNo) + "'," + oSub.HRelationQty.ToString() + "," + oSub.HRelationMoney.ToString() + ") ";
                    oCn.RunProc(sSql);
                }

                // Commit runs only after the header and all details are inserted. An empty
                // DetailColl still commits a header-only bill.
                sReturn = "新增单据成功！";
                oCn.Commit();
                return true;
            }
            catch (Exception ee)
            {
                // On any failure the message carries the exception text plus the last SQL tried,
                // the transaction is rolled back, and the exception is thrown again.
                sReturn = ee.Message + sSql + "---" + sA3Sql;
                oCn.RollBack();
                throw ee;
                
            }
        }

        /// <summary>   
        /// 显示单据
        /// </summary>   
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                DataSet dSet = oCn.RunProcReturn("Select * from Crm_SellChanceBillMain Where HInterID=" + lngBillKey.ToString(), "Crm_SellChanceBillMain");
                // A missing header returns false and leaves omodel and DetailColl as previously
                // loaded. Other errors fill sReturn and are rethrown.
                if (dSet.Tables[0].Rows.Count == 0)
                { sReturn = "单据未找到！"; return false; }

                omodel.HInterID = ClsPub.isLong(dSet.Tables[0].Rows[0]["HInterID"]);
                omodel.HBillNo = ClsPub.isStrNull(dSet.Tables[0].Rows[0]["HBillNo"]);
                omodel.HDate = ClsPub.isDate(dSet.Tables[0].Rows[0]["HDate"]);
                omodel.HYear = ClsPub.isLong(dSet.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(dSet.Tables[0].Rows[0]["HPeriod"]);
                omodel.HRemark = ClsPub.isStrNull(dSet.Tables[0].Rows[0]["HRemark"]);

                omodel.HManager = ClsPub.isStrNull(dSet.Tables[0].Rows[0]["HManager"]);
                omodel.HCusID = ClsPub.isLong(dSet.Tables[0].Rows[0]["HCusID"]);

                omodel.HLinkManID = ClsPub.isLong(dSet.Tables[0].Rows[0]["HLinkManID"]);
                omodel.HChanceName = ClsPub.isStrNull(dSet.Tables[0].Rows[0]["HChanceName"]);

                // HEndDate is parsed as a date and then kept as a short date string, which drops
                // any time part. AddBill writes this string back as a quoted literal.
                omodel.HEndDate = ClsPub.isDate(dSet.Tables[0].Rows[0]["HEndDate"]).ToShortDateString();
                omodel.HChanceType = ClsPub.isStrNull(dSet.Tables[0].Rows[0]["HChanceType"]);
                omodel.HOldOperation = ClsPub.isStrNull(dSet.Tables[0].Rows[0]["HOldOperation"]);
                omodel.HNewOperation = ClsPub.isStrNull(dSet.Tables[0].Rows[0]["HNewOperation"]);
                omodel.HNext = ClsPub.isStrNull(dSet.Tables[0].Rows[0]["HNext"]);
                omodel.HChanceStatus = ClsPub.isStrNull(dSet.Tables[0].Rows[0]["HChanceStatus"]);
                omodel.HCusFrom = ClsPub.isStrNull(dSet.Tables[0].Rows[0]["HCusFrom"]);
                omodel.HSellStatus = ClsPub.isStrNull(dSet.Tables[0].Rows[0]["HSellStatus"]);
                // The header's source IDs stay strings, matching how AddBill quotes them.
                omodel.HSourceInterID  = ClsPub.isStrNull(dSet.Tables[0].Rows[0]["HSourceInterID"]);
                omodel.HSourceEntryID = ClsPub.isStrNull(dSet.Tables[0].Rows[0]["HSourceEntryID"]);
                omodel.HSumMoney = ClsPub.isDoule(dSet.Tables[0].Rows[0]["HSumMoney"]);
                omodel.HFeasibility = ClsPub.isDoule(dSet.Tables[0].Rows[0]["HFeasibility"]);



                omodel.HMaker = dSet.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = dSet.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = dSet.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = dSet.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HBackDate = dSet.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = dSet.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = dSet.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = dSet.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HCloseDate = dSet.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = dSet.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HDeleteDate = dSet.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = dSet.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();

                omodel.HCusName = ClsPub.isStrNull(dSet.Tables[0].Rows[0]["HCusName"]);

               
                DataSet dSetSub = oCn.RunProcReturn("Select * from Crm_SellChanceBillSub Where HInterID=" + lngBillKey.ToString(), "Crm_SellChanceBillSub");
                DetailColl.Clear();//每次更新时首先清除已有明细
                for (int i = 0; i < dSetSub.Tables[0].Rows.Count; i++)
                {
                    ClsCrm_SellChanceBillSub oSubModel = new ClsCrm_SellChanceBillSub();

                    oSubModel.HInterID = ClsPub.isLong(dSetSub.Tables[0].Rows[i]["HInterID"].ToString());
                    oSubModel.HEntryID = ClsPub.isLong(dSetSub.Tables[0].Rows[i]["HEntryID"].ToString());
                    oSubModel.HMaterID = ClsPub.isLong(dSetSub.Tables[0].Rows[i]["HMaterID"]);
                    oSubModel.HMaterNumber = ClsPub.isStrNull(dSetSub.Tables[0].Rows[i]["HMaterNumber"]);
                    oSubModel.HUnitID = ClsPub.isLong(dSetSub.Tables[0].Rows[i]["HUnitID"]);
                    oSubModel.HUnitNumber = ClsPub.isStrNull(dSetSub.Tables[0].Rows[i]["HUnitNumber"]);
                    oSubModel.HQty = ClsPub.isDoule(dSetSub.Tables[0].Rows[i]["HQty"]);
                    oSubModel.HPrice = ClsPub.isDoule(dSetSub.Tables[0].Rows[i]["HPrice"]);
                    oSubModel.HMoney = ClsPub.isDoule(dSetSub.Tables[0].Rows[i]["HMoney"]);
                    // The detail column HDate comes back into HSubDate as a short date string, the
                    // same form AddBill sends.
                    oSubModel.HSubDate = ClsPub.isDate(dSetSub.Tables[0].Rows[i]["HDate"]).ToShortDateString();
                    oSubModel.HSourceInterID = ClsPub.isLong(dSetSub.Tables[0].Rows[i]["HSourceInterID"].ToString());
                    oSubModel.HSourceEntryID = ClsPub.isLong(dSetSub.Tables[0].Rows[i]["HSourceEntryID"].ToString());
                    oSubModel.HSourceBillType = dSetSub.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    oSubModel.HSourceBillNo = dSetSub.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();

                    oSubModel.HRelationQty = ClsPub.isDoule(dSetSub.Tables[0].Rows[i]["HRelationQty"].ToString());
                    oSubModel.HRelationMoney = ClsPub.isDoule(dSetSub.Tables[0].Rows[i]["HRelationMoney"].ToString());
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
        /// <summary>   
        ///审核作废单据
        /// </summary>   
        public bool CheckBill_Status(Int64 lngBillKey, string HStatus, ref string sReturn)
        {
            try
            {
                oCn.RunProc(" Update Crm_SellChanceBillMain set HChanceStatus='" + SqlStr(HStatus) + "' Where HInterID=" + lngBillKey.ToString());
                sReturn = "";
                return true;
            }
            catch (Exception ee)
            {
                sReturn = ee.Message;
                throw ee;
            }
        }
        /// <summary>   
        ///销售机会变更表
        /// </summary>   
        public bool ProcessPlanBill_Add(string HICMOID, ref string sReturn)
        {
            // Unlike the other methods, this one never throws: each failure path rolls back and
            // returns false.
            try
            {
                // The new ID and code are created for bill type 4011, not for this bill's
                // BillType, and before the transaction begins.
                Int64 iBillID = ClsPub.CreateBillID("4011", ref ClsPub.sExeReturnInfo);//BillType
                string sBillCode = ClsPub.CreateBillCode("4011", ref ClsPub.sExeReturnInfo, true);
                oCn.BeginTran();
                // The procedure receives the source key HICMOID, the new ID and code, and the
                // current user. A null HICMOID throws here and is caught below with a rollback.
                DataSet dSet = oCn.RunProcReturn("exec h_p_Crm_SellChanceChangeBill_Add '" + SqlStr(HICMOID.ToString()) + "'," + iBillID.ToString() + ",'" + SqlStr(sBillCode) +
                                    "','" + SqlStr(ClsPub.CurUserName) + "'", "h_p_Crm_SellChanceChangeBill_Add");
                // A null or empty result counts as failure and leaves sReturn unchanged.
                if (dSet == null || dSet.Tables[0].Rows.Count == 0)
                {
                    oCn.RollBack();
                    return false;
                }
                // Column 0 of the first row must equal 9 for success. Any other value is a
                // failure, and column 1 supplies the message for sReturn.
                if (ClsPub.isLong(dSet.Tables[0].Rows[0][0]) != 9)
                {
                    sReturn = ClsPub.isStrNull(dSet.Tables[0].Rows[0][1]);
                    oCn.RollBack();
                    return false;
                }
                oCn.Commit();
                return true;
            }
            catch (Exception ee)
            {
                sReturn = ee.Message;
                oCn.RollBack();
                return false;
            }
        }
        /// <summary>   
        ///更新关联单号
        /// </summary>   
        public bool UpdateRelationBillNo(string lngBillKey, string sA3BillNo, ref string sReturn)
        {
            try
            {
                oCn.RunProc(" Update Crm_SellChanceBillMain set HA3BillNo='" + SqlStr(sA3BillNo) + "' Where HInterID=" + ClsPub.isLong(lngBillKey).ToString());
                sReturn = "";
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
