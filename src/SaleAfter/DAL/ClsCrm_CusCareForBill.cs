/*
 * Loads one customer-care bill: a header row from Crm_CusCareForBillMain and its detail rows from
 * Crm_CusCareForBillSub, both matched on the same HInterID. The constructor sets the inherited
 * table names, report title and bill type. ShowBill copies the loaded data into the public omodel
 * and DetailColl fields, where callers read the bill after a successful call.
 */
using System;
using System.Collections.Generic;
using Pub_Class;//加入通用类
using Model;
using DBUtility;
using System.Data;
using SQLHelper;
namespace DAL
{
    /// <summary>
    /// 客户关怀
    /// </summary> 
    public class ClsCrm_CusCareForBill : ClsXt_BaseBill
    {
        /// <summary>
        /// Header of the last bill loaded; the one instance is reused, so each ShowBill overwrites
        /// its fields instead of creating a new object.
        /// </summary>
        public Model.ClsCrm_CusCareForBillMain omodel = new Model.ClsCrm_CusCareForBillMain();
        /// <summary>
        /// Detail lines of the last bill loaded, in the order the query returns them; ShowBill
        /// clears the list before refilling it.
        /// </summary>
        public List<Model.ClsCrm_CusCareForBillSub> DetailColl = new List<Model.ClsCrm_CusCareForBillSub>();

        public ClsCrm_CusCareForBill()
        {
            // Inherited table-name settings; the three extra sub keys stay empty, and ShowBill
            // reads only the one detail table named here.
            MvarItemKeySub = "Crm_CusCareForBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "Crm_CusCareForBillMain";
            MvarReportTitle = "客户关怀";
            BillType = "4023";
        }
        /// <summary>
        /// Finalizer that drops the reference to the detail list; it runs only when the garbage
        /// collector collects the object, not at any fixed point.
        /// </summary>
        ~ClsCrm_CusCareForBill()
        {
            DetailColl = null;
        }


        /// <summary>
        /// Loads the bill whose HInterID equals lngBillKey. It returns false with "单据未找到！" when no
        /// header row exists, and true with "显示单据成功！" once header and details are filled. Any
        /// database or conversion error has its message copied into sReturn and is then rethrown.
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                // The query runs through oCn, which this class does not declare, and the key is
                // written as a plain number; for example, key 1024 gives "... Where
                // HInterID=1024".
                DataSet odataset = oCn.RunProcReturn("Select * from Crm_CusCareForBillMain Where HInterID=" + lngBillKey.ToString(), "Crm_CusCareForBillMain");
                // This return happens before any field is assigned, so for a missing bill omodel
                // and DetailColl still hold what the previous successful call loaded.
                if (odataset.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }

                // Only the first header row is read. ClsPub helpers convert the numeric, date and
                // flag columns, while text columns use ToString().Trim(), which turns a database
                // null into an empty string.
                omodel.HYear = ClsPub.isLong(odataset.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(odataset.Tables[0].Rows[0]["HPeriod"]);
                omodel.HBillType = ClsPub.isStrNull(odataset.Tables[0].Rows[0]["HBillType"]);
                omodel.HBillSubType = ClsPub.isStrNull(odataset.Tables[0].Rows[0]["HBillSubType"]);
                omodel.HInterID = ClsPub.isLong(odataset.Tables[0].Rows[0]["HInterID"]);
                omodel.HDate = ClsPub.isDate(odataset.Tables[0].Rows[0]["HDate"]);
                omodel.HBillNo = odataset.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                omodel.HBillStatus = ClsPub.isInt(odataset.Tables[0].Rows[0]["HBillStatus"]);
                omodel.HCheckItemNowID = ClsPub.isLong(odataset.Tables[0].Rows[0]["HCheckItemNowID"]);
                omodel.HCheckItemNextID = ClsPub.isLong(odataset.Tables[0].Rows[0]["HCheckItemNextID"]);
                omodel.HCheckFlowID = ClsPub.isLong(odataset.Tables[0].Rows[0]["HCheckFlowID"]);
                omodel.HRemark = odataset.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                // These audit dates stay as trimmed text instead of going through isDate, so their
                // format is whatever the column value's ToString produces.
                omodel.HBackDate = odataset.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = odataset.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HCheckDate = odataset.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = odataset.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HMaker = odataset.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = odataset.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = odataset.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = odataset.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCloseDate = odataset.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = odataset.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HCloseType = ClsPub.isBool(odataset.Tables[0].Rows[0]["HCloseType"]);
                omodel.HDeleteDate = odataset.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = odataset.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                 // Fields specific to this bill: the ID columns and HFrequency are converted with
                 // isLong, HNextTime as a date and HNote as trimmed text.
                 omodel.HEmpID=ClsPub.isLong(odataset.Tables[0].Rows[0]["HEmpID"]);
 omodel.HCareForID=ClsPub.isLong(odataset.Tables[0].Rows[0]["HCareForID"]);
 omodel.HDeptID=ClsPub.isLong(odataset.Tables[0].Rows[0]["HDeptID"]);
 omodel.HCusID=ClsPub.isLong(odataset.Tables[0].Rows[0]["HCusID"]);
 omodel.HFrequency=ClsPub.isLong(odataset.Tables[0].Rows[0]["HFrequency"]);
 omodel.HNote=odataset.Tables[0].Rows[0]["HNote"].ToString().Trim();
 omodel.HNextTime=ClsPub.isDate(odataset.Tables[0].Rows[0]["HNextTime"]);
 

                // The odataset variable is reused for the detail query; the header row has already
                // been copied into omodel, so nothing from it is lost.
                odataset = oCn.RunProcReturn("Select * from Crm_CusCareForBillSub Where HInterID=" + lngBillKey.ToString(), "Crm_CusCareForBillSub");
                // Clearing first keeps lines from an earlier bill out of the list; a bill with no
                // detail rows ends with an empty list and still returns true.
                DetailColl.Clear();
                for (int i = 0; i < odataset.Tables[0].Rows.Count; i++)
                {
                    Model.ClsCrm_CusCareForBillSub odetailmodel = new Model.ClsCrm_CusCareForBillSub();
                    odetailmodel.HInterID = ClsPub.isLong(odataset.Tables[0].Rows[i]["HInterID"]);
                    odetailmodel.HEntryID = ClsPub.isLong(odataset.Tables[0].Rows[i]["HEntryID"]);
                    odetailmodel.HSourceInterID = ClsPub.isLong(odataset.Tables[0].Rows[i]["HSourceInterID"]);
                    odetailmodel.HSourceEntryID = ClsPub.isLong(odataset.Tables[0].Rows[i]["HSourceEntryID"]);
                    odetailmodel.HSourceBillType = odataset.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    odetailmodel.HSourceBillNo = odataset.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    odetailmodel.HRelationQty = ClsPub.isDoule(odataset.Tables[0].Rows[i]["HRelationQty"]);
                    odetailmodel.HRelationMoney = ClsPub.isDoule(odataset.Tables[0].Rows[i]["HRelationMoney"]);
                    odetailmodel.HCloseMan = ClsPub.isStrNull(odataset.Tables[0].Rows[i]["HCloseMan"]);
                    odetailmodel.HCloseType = ClsPub.isBool(odataset.Tables[0].Rows[i]["HCloseType"]);
                    odetailmodel.HEntryCloseDate = ClsPub.isDate(odataset.Tables[0].Rows[i]["HEntryCloseDate"]);
                    odetailmodel.HRemark = odataset.Tables[0].Rows[i]["HRemark"].ToString().Trim(); 
                    DetailColl.Add(odetailmodel);
                }
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                // sReturn is assigned before the rethrow, so the caller's ref variable holds the
                // message even though the exception still propagates.
                throw (ex);
            }
        }
    }
}
