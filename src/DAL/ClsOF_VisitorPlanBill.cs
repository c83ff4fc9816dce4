/*
 * Loads a visitor reception plan bill (bill type 7807) into memory: the main row from
 * OF_VisitorPlanBillMain goes into omodel, and its lines from OF_VisitorPlanBillSub go into
 * DetailColl. The constructor sets the table, view and report names the base bill class works
 * with. ShowBill is the only operation defined here. It runs two queries keyed by the same
 * HInterID, reading the main row first and then all detail rows into a freshly cleared list.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace DAL
{
    /// <summary>
    /// 参观来客接待相关操作
    /// </summary>
    public class ClsOF_VisitorPlanBill:DBUtility.ClsXt_BaseBill
    {
        /// <summary>
        /// ShowBill fills this from the main row, including six fixed visitor name and phone pairs.
        /// </summary>
        public Model.ClsOF_VisitorPlanBillMain omodel=new Model.ClsOF_VisitorPlanBillMain();
        /// <summary>
        /// After ShowBill this holds one entry per detail row, but it is cleared only when the main
        /// row is found.
        /// </summary>
        public List<Model.ClsOF_VisitorPlanBillSub> DetailColl = new List<Model.ClsOF_VisitorPlanBillSub>();
        /// <summary>
        /// Uses the same naming scheme as the car-use bill: one detail table, and both the bill
        /// type and the subtype set to 7807.
        /// </summary>
        public ClsOF_VisitorPlanBill()
        {
            MvarItemKeyForWeb = "h_v_OF_VisitorPlanBillMain_ForWeb";
            MvarItemKeySubForWeb = "h_v_OF_VisitorPlanBillSub_ForWeb";
            MvarItemKeySub = "OF_VisitorPlanBillSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";
            MvarItemKey = "OF_VisitorPlanBillMain";
            MvarReportTitle = "来客接待";
            BillType = "7807";
            this.HBillSubType = "7807";//暂时无二级
        }
        /// <summary>
        /// Runs only at finalization and just drops the reference to the detail list.
        /// </summary>
        ~ClsOF_VisitorPlanBill()
        {
            DetailColl = null;
        }

        #region 单据相关操作
        /// <summary>
        /// 显示单据
        /// </summary>
        /// <param name="lngBillKey"></param>
        /// <param name="sReturn"></param>
        /// <returns></returns>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            // The main row fills omodel, and then every detail row with the same HInterID becomes
            // one ClsOF_VisitorPlanBillSub in DetailColl. If the main row is missing, the method
            // returns false before the detail query runs. In that case omodel and DetailColl keep
            // whatever a previous call loaded.
            try
            {
                DataSet ds = oCn.RunProcReturn("Select * from OF_VisitorPlanBillMain Where HInterID=" + lngBillKey.ToString(), "OF_VisitorPlanBillMain");
                if (ds.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                #region 基本类属性
                // Common header fields: numeric, date and flag columns go through the ClsPub
                // converters, while the audit names and dates stay trimmed strings, and a DBNull
                // value becomes an empty string through ToString.
                this.omodel.HYear = Pub_Class.ClsPub.isLong(ds.Tables[0].Rows[0]["HYear"]);
                this.omodel.HPeriod  =Pub_Class.ClsPub.isLong( ds.Tables[0].Rows[0]["HPeriod"]);
                this.omodel.HBillType  =Pub_Class.ClsPub.isStrNull( ds.Tables[0].Rows[0]["HBillType"]);
                this.omodel.HBillSubType =Pub_Class.ClsPub.isStrNull(  ds.Tables[0].Rows[0]["HBillSubType"]);
                this.omodel.HInterID = Pub_Class.ClsPub.isLong(ds.Tables[0].Rows[0]["HInterID"]);
                this.omodel.HDate  =Pub_Class.ClsPub.isDate( ds.Tables[0].Rows[0]["HDate"]);
                this.omodel.HBillNo = ds.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                this.omodel.HBillStatus =Pub_Class.ClsPub.isInt(  ds.Tables[0].Rows[0]["HBillStatus"]);
                this.omodel.HCheckItemNowID =Pub_Class.ClsPub.isLong(  ds.Tables[0].Rows[0]["HCheckItemNowID"]);
                this.omodel.HCheckItemNextID =Pub_Class.ClsPub.isLong(  ds.Tables[0].Rows[0]["HCheckItemNextID"]);
                this.omodel.HCheckFlowID =Pub_Class.ClsPub.isLong(  ds.Tables[0].Rows[0]["HCheckFlowID"]);
                this.omodel.HRemark = ds.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                this.omodel.HBackDate = ds.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                this.omodel.HBacker = ds.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                this.omodel.HCheckDate = ds.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                this.omodel.HChecker = ds.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                this.omodel.HMaker = ds.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                this.omodel.HMakeDate =ds.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                this.omodel.HUpDateDate = ds.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                this.omodel.HUpDater = ds.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                this.omodel.HCloseDate = ds.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                this.omodel.HCloseMan = ds.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                this.omodel.HCloseType =Pub_Class.ClsPub.isBool( ds.Tables[0].Rows[0]["HCloseType"]);
                this.omodel.HDeleteDate = ds.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                this.omodel.HDeleteMan = ds.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                #endregion

                // Visitor fields: only HCusQty is converted to a number. The visit begin and end
                // dates and the six name and phone pairs are all read through isStrNull.
                omodel.HCusName = Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["HCusName"]);
                omodel.HCusQty = Pub_Class.ClsPub.isLong(ds.Tables[0].Rows[0]["HCusQty"]);
                omodel.HVisitorBDate = Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["HVisitorBDate"]);
                omodel.HVisitorEDate = Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["HVisitorEDate"]);
                omodel.HVisitorName1 = Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["HVisitorName1"]);
                omodel.HLinkPhone1 = Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["HLinkPhone1"]);
                omodel.HVisitorName2 = Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["HVisitorName2"]);
                omodel.HLinkPhone2 = Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["HLinkPhone2"]);
                omodel.HVisitorName3 = Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["HVisitorName3"]);
                omodel.HLinkPhone3 = Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["HLinkPhone3"]);
                omodel.HVisitorName4 = Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["HVisitorName4"]);
                omodel.HLinkPhone4 = Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["HLinkPhone4"]);
                omodel.HVisitorName5 = Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["HVisitorName5"]);
                omodel.HLinkPhone5 = Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["HLinkPhone5"]);
                omodel.HVisitorName6 = Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["HVisitorName6"]);
                omodel.HLinkPhone6 = Pub_Class.ClsPub.isStrNull(ds.Tables[0].Rows[0]["HLinkPhone6"]);

                // The detail query has no ORDER BY, so DetailColl follows whatever order the
                // database returns rather than a guaranteed HEntryID order.
                DataSet ds1 = oCn.RunProcReturn("Select * from OF_VisitorPlanBillSub Where HInterID=" + lngBillKey.ToString(), "OF_VisitorPlanBillSub");
                // Clearing first makes a repeated call replace the lines instead of appending to
                // them; loading a three-line bill twice leaves three entries, not six.
                DetailColl.Clear();
                for (int i = 0; i < ds1.Tables[0].Rows.Count; i++)
                {
                    // A new object is created per row, so entries never share state. Source links
                    // use isLong, and relation quantity and money use isDoule.
                    Model.ClsOF_VisitorPlanBillSub amodel = new Model.ClsOF_VisitorPlanBillSub();
                    amodel.HInterID = Pub_Class.ClsPub.isLong(ds1.Tables[0].Rows[i]["HInterID"]);
                    amodel.HEntryID = Pub_Class.ClsPub.isLong(ds1.Tables[0].Rows[i]["HEntryID"]);
                    amodel.HSourceInterID = Pub_Class.ClsPub.isLong(ds1.Tables[0].Rows[i]["HSourceInterID"]);
                    amodel.HSourceEntryID = Pub_Class.ClsPub.isLong(ds1.Tables[0].Rows[i]["HSourceEntryID"]);
                    amodel.HSourceBillType = ds1.Tables[0].Rows[i]["HSourceBillType"].ToString().Trim();
                    amodel.HSourceBillNo = ds1.Tables[0].Rows[i]["HSourceBillNo"].ToString().Trim();
                    amodel.HRelationQty = Pub_Class.ClsPub.isDoule( ds1.Tables[0].Rows[i]["HRelationQty"]);
                    amodel.HRelationMoney = Pub_Class.ClsPub.isDoule( ds1.Tables[0].Rows[i]["HRelationMoney"]);
                    amodel.HCloseMan = Pub_Class.ClsPub.isStrNull(ds1.Tables[0].Rows[i]["HCloseMan"]);
                    amodel.HCloseType = Pub_Class.ClsPub.isBool(ds1.Tables[0].Rows[i]["HCloseType"]);
                    amodel.HEntryCloseDate = Pub_Class.ClsPub.isDate(ds1.Tables[0].Rows[i]["HEntryCloseDate"]);
                    amodel.HRemark = ds1.Tables[0].Rows[i]["HRemark"].ToString().Trim();

                    // Schedule columns (begin and end dates and times, note, employee and message
                    // fields) are kept as strings and are not parsed.
                    amodel.HBDate =Pub_Class.ClsPub.isStrNull( ds1.Tables[0].Rows[i]["HBDate"]);
                    amodel.HBTime = Pub_Class.ClsPub.isStrNull(ds1.Tables[0].Rows[i]["HBTime"]);
                    amodel.HEDate = Pub_Class.ClsPub.isStrNull(ds1.Tables[0].Rows[i]["HEDate"]);
                    amodel.HETime =Pub_Class.ClsPub.isStrNull( ds1.Tables[0].Rows[i]["HETime"]);
                    amodel.HNote = Pub_Class.ClsPub.isStrNull(ds1.Tables[0].Rows[i]["HNote"]);
                    amodel.HEmpName = Pub_Class.ClsPub.isStrNull(ds1.Tables[0].Rows[i]["HEmpName"]);
                    amodel.HMsgUser =Pub_Class.ClsPub.isStrNull( ds1.Tables[0].Rows[i]["HMsgUser"]);
                    amodel.HMsgTime = Pub_Class.ClsPub.isStrNull(ds1.Tables[0].Rows[i]["HMsgTime"]);
                    amodel.HMsgEndFlag =Pub_Class.ClsPub.isStrNull( ds1.Tables[0].Rows[i]["HMsgEndFlag"]);

                    DetailColl.Add(amodel);
                }
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception err)
            {
                // Nothing is rolled back because only reads happen here; sReturn carries the
                // message and the exception still reaches the caller.
                sReturn = err.Message;
                throw err;
            }
        }
        #endregion
    }
}
