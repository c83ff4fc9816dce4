/*
 * Loads one bill from Sec_ServiceSendWorkBillMain into omodel, its Sec_ServiceSendWorkBillSub rows
 * into DetailColl and its Sec_ServiceSendWorkBillEmp rows into DetailEmpColl, all matched on
 * HInterID. The constructor sets the base-class table keys, title and bill type codes. ShowBill
 * runs the three queries through the oCn connection in that order and reports the outcome through
 * its ref string as well as its return value. Callers read the three members only after ShowBill
 * returns true.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Windows.Forms;

using Pub_Class;
using DBUtility;
using Model;
namespace DAL
{

    public class ClsSec_ServiceSendWorkBill : ClsXt_BaseBill
    {
        #region 变量
        /// <summary>
        /// Header of the bill last shown; ShowBill updates it field by field rather than replacing
        /// it.
        /// </summary>
        public Model.ClsSec_ServiceSendWorkBillMain omodel = new Model.ClsSec_ServiceSendWorkBillMain();//主信息
        /// <summary>
        /// Detail lines of the bill last shown, rebuilt on each successful ShowBill.
        /// </summary>
        public List<Model.ClsSec_ServiceSendWorkBillSub> DetailColl = new List<Model.ClsSec_ServiceSendWorkBillSub>();//详细信息
        /// <summary>
        /// Employee lines of the bill last shown, rebuilt the same way after the detail lines.
        /// </summary>
        public List<Model.ClsSec_ServiceSendWorkBillEmp> DetailEmpColl = new List<Model.ClsSec_ServiceSendWorkBillEmp>();//员工信息
        #endregion

        #region  构造函数
        public ClsSec_ServiceSendWorkBill()
        {
            MvarItemKeySub = "Sec_ServiceSendWorkBillSub";
            // Only one sub-table key is given; the other three are set to empty strings.
            MvarItemKeySub2 ="";
            MvarItemKeySub3 ="";
            MvarItemKeySub4 ="";
            MvarItemKey = "Sec_ServiceSendWorkBillMain";
            MvarReportTitle = "服务派工单";
            

            // Bill type and subtype are given the same code.
            BillType = "3003";
            HBillSubType = "3003";
           
        }
        /// <summary>
        /// The finalizer clears only the DetailColl reference; omodel and DetailEmpColl are left
        /// alone.
        /// </summary>
        ~ClsSec_ServiceSendWorkBill()
        {
            DetailColl = null;
        }
        #endregion

        

        #region 查询到单据 显示到模型
        /// <summary>
        /// Returns true with a success message once the header row exists, even if the bill has no
        /// detail or employee rows.
        /// </summary>
        public override bool ShowBill(Int64 lngBillKey, ref string sReturn)
        {
            try
            {
                System.Data.DataSet Ds = new System.Data.DataSet();
                // The bill key is a number written straight into the query; this overload takes no
                // execution-info argument, unlike the lookups elsewhere in this document.
                Ds = oCn.RunProcReturn("Select * from " + "Sec_ServiceSendWorkBillMain Where HInterID=" + lngBillKey.ToString() + "", "Sec_ServiceSendWorkBillMain");
                // A missing bill returns false with a message, leaving omodel and both lists as
                // the earlier bill left them.
                if (Ds.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                else
                {
                    ///主模型
                    omodel.HYear = ClsPub.isLong(Ds.Tables[0].Rows[0]["HYear"]);
                    // omodel is not recreated, so any model property not assigned below keeps its
                    // value from the previously shown bill.
                    omodel.HPeriod = ClsPub.isLong(Ds.Tables[0].Rows[0]["HPeriod"]);
                    omodel.HBillType = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HBillType"]);
                    omodel.HBillSubType = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HBillSubType"]);
                    omodel.HInterID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HInterID"]);
                    omodel.HDate = ClsPub.isDate(Ds.Tables[0].Rows[0]["HDate"]);
                    // The bill number and the audit name and date columns use ToString().Trim(),
                    // so DBNull becomes an empty string and dates stay as text, unlike HDate,
                    // which goes through isDate.
                    omodel.HBillNo = Ds.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                    omodel.HBillStatus = ClsPub.isInt(Ds.Tables[0].Rows[0]["HBillStatus"]);
                    omodel.HCheckItemNowID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HCheckItemNowID"]);
                    omodel.HCheckItemNextID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HCheckItemNextID"]);
                    omodel.HCheckFlowID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HCheckFlowID"]);
                    omodel.HRemark = Ds.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                    omodel.HBackDate = Ds.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                    omodel.HBacker = Ds.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                    omodel.HCheckDate = Ds.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                    omodel.HChecker = Ds.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                    omodel.HMaker = Ds.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                    omodel.HMakeDate = Ds.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                    omodel.HUpDateDate = Ds.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                    omodel.HUpDater = Ds.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                    omodel.HCloseDate = Ds.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                    omodel.HCloseMan = Ds.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                    // HCloseType is the only header column read through isBool.
                    omodel.HCloseType = ClsPub.isBool(Ds.Tables[0].Rows[0]["HCloseType"]);
                    omodel.HDeleteDate = Ds.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                    omodel.HDeleteMan = Ds.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();

                    omodel.HCusID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HCusID"]);
                    omodel.HDeptID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HDeptID"]);
                    omodel.HMaterID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HMaterID"]);
                    omodel.HUnitID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HUnitID"]);
                    omodel.HSecTypeID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HSecTypeID"]);
                    omodel.HEmpID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HEmpID"]);
                    omodel.HMangerID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HMangerID"]);
                    omodel.HExplanation = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HExplanation"]);
                    omodel.HInnerBillNo = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HInnerBillNo"]);
                    omodel.HBarCode = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HBarCode"]);
                    omodel.HFileCardNo = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HFileCardNo"]);
                    omodel.HAddress = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HAddress"]);
                    omodel.HLinkPhone = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HLinkPhone"]);
                    omodel.HFax = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HFax"]);

                    //详细信息
                    System.Data.DataSet Ds2 = new System.Data.DataSet();
                    // Detail lines use the same HInterID; with no ORDER BY, their list order is
                    // whatever the database returns.
                    Ds2 = oCn.RunProcReturn("Select * from " + "Sec_ServiceSendWorkBillSub Where HInterID=" + lngBillKey.ToString() + "", "Sec_ServiceSendWorkBillSub");
                    // Cleared before filling, so lines from an earlier bill never mix in; zero
                    // rows leave the list empty.
                    DetailColl.Clear();
                    for (int i=0;i<Ds2.Tables[0].Rows.Count;i++)
                    {
                        // A new object per row, so list entries never share one instance.
                        Model.ClsSec_ServiceSendWorkBillSub omodel2 = new Model.ClsSec_ServiceSendWorkBillSub();
                        omodel2.HInterID = ClsPub.isLong(Ds2.Tables[0].Rows[i]["HInterID"]);
                        omodel2.HEntryID = ClsPub.isLong(Ds2.Tables[0].Rows[i]["HEntryID"]);

                        omodel2.HSourceInterID = ClsPub.isLong(Ds2.Tables[0].Rows[i]["HSourceInterID"]);
                        omodel2.HSourceEntryID = ClsPub.isLong(Ds2.Tables[0].Rows[i]["HSourceEntryID"]);
                        omodel2.HSourceBillType = Ds2.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                        omodel2.HSourceBillNo = Ds2.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                        omodel2.HRelationQty = ClsPub.isDoule(Ds2.Tables[0].Rows[i]["HRelationQty"]);
                        omodel2.HRelationMoney = ClsPub.isDoule(Ds2.Tables[0].Rows[i]["HRelationMoney"]);

                        omodel2.HCloseMan = ClsPub.isStrNull(Ds2.Tables[0].Rows[i]["HCloseMan"]);
                        omodel2.HCloseType = ClsPub.isBool(Ds2.Tables[0].Rows[i]["HCloseType"]);
                        // Close fields are kept per line: HCloseType through isBool and
                        // HEntryCloseDate through isDate, while HRemark is trimmed text.
                        omodel2.HEntryCloseDate = ClsPub.isDate(Ds2.Tables[0].Rows[i]["HEntryCloseDate"]);
                        omodel2.HRemark = Ds2.Tables[0].Rows[i]["HRemark"].ToString().Trim();


                        omodel2.HMaterID = ClsPub.isLong(Ds2.Tables[0].Rows[i]["HMaterID"]);
                        omodel2.HUnitID = ClsPub.isLong(Ds2.Tables[0].Rows[i]["HUnitID"]);
                        omodel2.HWHID = ClsPub.isLong(Ds2.Tables[0].Rows[i]["HWHID"]);
                        // Required and actual quantities, price, money and stock quantity are each
                        // read separately; no value here is computed from another.
                        omodel2.HQtyMust = ClsPub.isDoule(Ds2.Tables[0].Rows[i]["HQtyMust"]);
                        omodel2.HQty = ClsPub.isDoule(Ds2.Tables[0].Rows[i]["HQty"]);
                        omodel2.HPrice = ClsPub.isDoule(Ds2.Tables[0].Rows[i]["HPrice"]);
                        omodel2.HMoney = ClsPub.isDoule(Ds2.Tables[0].Rows[i]["HMoney"]);
                        omodel2.HStockQty = ClsPub.isDoule(Ds2.Tables[0].Rows[i]["HStockQty"]);
                        omodel2.HBatchNo = ClsPub.isStrNull(Ds2.Tables[0].Rows[i]["HBatchNo"]);

                        DetailColl.Add(omodel2);
                    }

                    //设置员工信息
                    System.Data.DataSet Ds3 = new System.Data.DataSet();
                    // Employee rows are fetched by the same key and copied into DetailEmpColl with
                    // the same per-row pattern, adding HEmpID, HManagerFlag and HArea.
                    Ds3 = oCn.RunProcReturn("Select * from " + "Sec_ServiceSendWorkBillEmp Where HInterID=" + lngBillKey.ToString() + "", "Sec_ServiceSendWorkBillMain");
                    // Cleared for the same reason as DetailColl.
                    DetailEmpColl.Clear();
                    for (int i = 0; i < Ds3.Tables[0].Rows.Count; i++)
                    {
                        Model.ClsSec_ServiceSendWorkBillEmp omodel3 = new Model.ClsSec_ServiceSendWorkBillEmp();

                        omodel3.HInterID = ClsPub.isLong(Ds3.Tables[0].Rows[i]["HInterID"]);
                        omodel3.HEntryID = ClsPub.isLong(Ds3.Tables[0].Rows[i]["HEntryID"]);

                        omodel3.HSourceInterID = ClsPub.isLong(Ds3.Tables[0].Rows[i]["HSourceInterID"]);
                        omodel3.HSourceEntryID = ClsPub.isLong(Ds3.Tables[0].Rows[i]["HSourceEntryID"]);
                        omodel3.HSourceBillType = Ds3.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                        omodel3.HSourceBillNo = Ds3.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                        omodel3.HRelationQty = ClsPub.isDoule(Ds3.Tables[0].Rows[i]["HRelationQty"]);
                        omodel3.HRelationMoney = ClsPub.isDoule(Ds3.Tables[0].Rows[i]["HRelationMoney"]);

                        omodel3.HCloseMan = ClsPub.isStrNull(Ds3.Tables[0].Rows[i]["HCloseMan"]);
                        omodel3.HCloseType = ClsPub.isBool(Ds3.Tables[0].Rows[i]["HCloseType"]);
                        omodel3.HEntryCloseDate = ClsPub.isDate(Ds3.Tables[0].Rows[i]["HEntryCloseDate"]);
                        omodel3.HRemark = Ds3.Tables[0].Rows[i]["HRemark"].ToString().Trim();

                        omodel3.HEmpID = ClsPub.isLong(Ds3.Tables[0].Rows[i]["HEmpID"]);
                        // HManagerFlag is kept as text, not converted to a boolean.
                        omodel3.HManagerFlag = ClsPub.isStrNull(Ds3.Tables[0].Rows[i]["HManagerFlag"]);
                        omodel3.HArea = ClsPub.isStrNull(Ds3.Tables[0].Rows[i]["HArea"]);

                        DetailEmpColl.Add(omodel3);
                    }

                                        
                    
                    
                    // Set only after all three queries and both loops have finished.
                    sReturn = "显示单据成功！";
                    return true;

                }
            }
            catch (System.Exception ex)
            {
                // The message is written to the caller's ref string before rethrowing, so a caller
                // that catches the exception can still read it; omodel and the lists may be partly
                // filled at that point.
                sReturn = ex.Message;
                throw ex;
            }
        }

        #endregion

       

    }

}
