/*
 * Loads one sample request bill and all of its lines into memory. ShowBill reads the main row from
 * Xs_SeSampleBillMain into omodel. It then reads every Xs_SeSampleBillSub row with the same
 * HInterID, turns each into a ClsXs_SeSampleBillSub and appends it to DetailColl. The main row is
 * read first, and if it is missing the method returns before the line query, leaving DetailColl as
 * it was. The constructor only sets the table names, web view names, title and bill type that the
 * base class receives.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DBUtility;
using System.Data;
using Model;
using SQLHelper;
using Pub_Class;

namespace DAL 
{ 
    public class ClsXs_SeSampleBill:ClsXt_BaseBill
    {
        /// <summary>
        /// ShowBill writes into this instance field by field rather than creating a new one.
        /// </summary>
        public ClsXs_SeSampleBillMain omodel = new ClsXs_SeSampleBillMain();
        /// <summary>
        /// Holds the lines of the last bill shown; each ShowBill that finds the main row clears and
        /// refills it.
        /// </summary>
        public List<ClsXs_SeSampleBillSub> DetailColl = new List<ClsXs_SeSampleBillSub>();
        public ClsXs_SeSampleBill()
        {
            this.MvarItemKeySub="Xs_SeSampleBillSub";
            this.MvarItemKeySub2="";
            this.MvarItemKeySub3="";
            this.MvarItemKeySub4="";
            this.MvarItemKey="Xs_SeSampleBillMain";
            // Both web view names are set here, alongside the main and first sub-table keys; the
            // remaining sub keys stay empty.
            this.MvarItemKeySubForWeb="h_v_Xs_SeSampleBillSub";
            this.MvarItemKeyForWeb="h_v_Xs_SeSampleBillMain";

            this.MvarReportTitle="样品需求单";
            this.BillType="1411";
        }
        ~ClsXs_SeSampleBill()
        {
            // Drops the list reference when the object is finalized.
            DetailColl = null;
        }

        //显示单据
        public override bool ShowBill(long lngBillKey,ref string sReturn)
        {
            try
            {
                // Reads the main row by bill id, with no transaction.
                DataSet Ds = oCn.RunProcReturn("Select * from Xs_SeSampleBillMain Where HInterID=" + lngBillKey.ToString(), "Xs_SeSampleBillMain");
                if (Ds.Tables[0].Rows.Count == 0)
                {
                    // This early return skips the line query, so DetailColl still holds the lines
                    // of any earlier bill.
                    sReturn="单据未找到！";
                    return false;
                }
                else
                {
                    omodel.HInterID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HInterID"]);
                    omodel.HBillNo = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HBillNo"]);
                    omodel.HDate = ClsPub.isDate(Ds.Tables[0].Rows[0]["HDate"]);
                    omodel.HYear = ClsPub.isLong(Ds.Tables[0].Rows[0]["HYear"]);
                    omodel.HPeriod = ClsPub.isLong(Ds.Tables[0].Rows[0]["HPeriod"]);
                    omodel.HCusID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HCusID"]);
                    omodel.HEmpID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HEmpID"]);
                    omodel.HDeptID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HDeptID"]);
                    omodel.HReceDeptID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HReceDeptID"]);
                    // Request and consign dates are kept as text rather than converted with
                    // isDate, and HLogo is converted through isBool.
                    omodel.HRequstDate = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HRequstDate"]);
                    omodel.HConsignDate = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HConsignDate"]);
                    omodel.HPackNeed = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HPackNeed"]);
                    omodel.HLogo = ClsPub.isBool(Ds.Tables[0].Rows[0]["HLogo"]);
                    omodel.HAddress = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HAddress"]);
                    omodel.HCarryWay = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HCarryWay"]);
                    omodel.HLinkManID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HLinkManID"]);
                    omodel.HLinkPhone = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HLinkPhone"]);
                    omodel.HRemark = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HRemark"]); 
                    // Audit columns are kept as trimmed text; a DBNull value becomes an empty
                    // string.
                    omodel.HMaker = Ds.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                    omodel.HMakeDate = Ds.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                    omodel.HUpDateDate = Ds.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                    omodel.HUpDater = Ds.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                    omodel.HBackDate = Ds.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                    omodel.HBacker = Ds.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                    omodel.HCheckDate = Ds.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                    omodel.HChecker = Ds.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                    omodel.HCloseDate = Ds.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                    omodel.HCloseMan = Ds.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                    omodel.HDeleteDate = Ds.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                    omodel.HDeleteMan = Ds.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();

                    //主表信息显示完毕
                    DataSet DsDetail = oCn.RunProcReturn("Select * from Xs_SeSampleBillSub Where HInterID=" + lngBillKey.ToString(), "Xs_SeSampleBillSub");
                    // Cleared before the loop so a second ShowBill does not append to the first
                    // bill's lines. With no line rows, the list ends empty and the method still
                    // returns true.
                    DetailColl.Clear();
                    // Lines are added in the order the query returns them. No ORDER BY is given,
                    // so HEntryID order is not guaranteed.
                    for (int i = 0; i < DsDetail.Tables[0].Rows.Count; i++)
                    {
                        // A new object per row keeps each list entry independent of the others.
                        ClsXs_SeSampleBillSub omodeSub = new ClsXs_SeSampleBillSub();
                        // Key fields are turned into text with ToString() before conversion; a
                        // DBNull value becomes an empty string first.
                        omodeSub.HInterID = ClsPub.isLong(DsDetail.Tables[0].Rows[i]["HInterID"].ToString());
                        omodeSub.HEntryID = ClsPub.isLong(DsDetail.Tables[0].Rows[i]["HEntryID"].ToString());

                        omodeSub.HMaterID = ClsPub.isLong(DsDetail.Tables[0].Rows[i]["HMaterID"]);
                        omodeSub.HMaterNumber = ClsPub.isStrNull(DsDetail.Tables[0].Rows[i]["HMaterNumber"]);
                        omodeSub.HUnitID = ClsPub.isLong(DsDetail.Tables[0].Rows[i]["HUnitID"]);
                        omodeSub.HUnitNumber = ClsPub.isStrNull(DsDetail.Tables[0].Rows[i]["HUnitNumber"]);
                        omodeSub.HColor = ClsPub.isStrNull(DsDetail.Tables[0].Rows[i]["HColor"]);
                        omodeSub.HDispose = ClsPub.isStrNull(DsDetail.Tables[0].Rows[i]["HDispose"]);
                        omodeSub.HQty = ClsPub.isDoule(DsDetail.Tables[0].Rows[i]["HQty"]);
                        omodeSub.HSecUnitID = ClsPub.isLong(DsDetail.Tables[0].Rows[i]["HSecUnitID"]);
                        omodeSub.HSecUnitNumber = ClsPub.isStrNull(DsDetail.Tables[0].Rows[i]["HSecUnitNumber"]);
                        omodeSub.HSecUnitRate = ClsPub.isDoule(DsDetail.Tables[0].Rows[i]["HSecUnitRate"]);
                        omodeSub.HSecQty = ClsPub.isDoule(DsDetail.Tables[0].Rows[i]["HSecQty"]);
                        omodeSub.HOtherQty = ClsPub.isDoule(DsDetail.Tables[0].Rows[i]["HOtherQty"]);

                        omodeSub.HSourceInterID = ClsPub.isLong(DsDetail.Tables[0].Rows[i]["HSourceInterID"].ToString());
                        omodeSub.HSourceEntryID = ClsPub.isLong(DsDetail.Tables[0].Rows[i]["HSourceEntryID"].ToString());
                        // Source bill type and number are taken as trimmed raw text rather than
                        // through isStrNull.
                        omodeSub.HSourceBillType = DsDetail.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                        omodeSub.HSourceBillNo = DsDetail.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                        // Relation quantity and money are converted to doubles from the row's text
                        // form.
                        omodeSub.HRelationQty = ClsPub.isDoule(DsDetail.Tables[0].Rows[i]["HRelationQty"].ToString());
                        omodeSub.HRelationMoney = ClsPub.isDoule(DsDetail.Tables[0].Rows[i]["HRelationMoney"].ToString()); 

                        DetailColl.Add(omodeSub);
                    }
                    sReturn = "显示单据成功！";
                    return true;
                }
            }
            catch (Exception error)
            {
                // sReturn carries the message and the exception is rethrown. If the failure
                // happened inside the loop, DetailColl may be left partly filled.
                sReturn=error.Message;
                throw error;
            }
        }

        //终结结束
    }
}
