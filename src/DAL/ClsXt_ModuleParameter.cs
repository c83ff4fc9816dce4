/*
 * Saves and loads a module parameter record: one Xt_ModuleParameterMain header row and its
 * Xt_ModuleParameterSub lines, both keyed by HInterID. AddBill takes the values already placed in
 * omodel and DetailColl, gives the header a new HInterID, and inserts the header and every line in
 * one transaction. ShowBill reads them back into the same two fields, which serve as the in-memory
 * copy of the record.
 */
using System;
using System.Collections.Generic;
using DBUtility;
using SQLHelper;
using Pub_Class;
using Model;
using System.Data;

namespace DAL
{
    public class ClsXt_ModuleParameter : ClsXt_BaseBill
    {
        /// <summary>
        /// Header values. AddBill reads them and assigns HInterID; ShowBill overwrites them.
        /// </summary>
        public Model.ClsXt_ModuleParameterMain omodel = new ClsXt_ModuleParameterMain();
        /// <summary>
        /// Lines that AddBill writes in list order and ShowBill refills. Each item's own HInterID
        /// is ignored when saving.
        /// </summary>
        public System.Collections.Generic.List<Model.ClsXt_ModuleParameterSub> DetailColl = new List<ClsXt_ModuleParameterSub>();
        public ClsXt_ModuleParameter()
        {
            MvarItemKeySub = "Xt_ModuleParameterSub";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 = "";


            MvarItemKey = "Xt_ModuleParameterMain";
            MvarReportTitle = "模块参数设置";
            BillType = "8002";
            HBillSubType = "8002";

        }
        ~ClsXt_ModuleParameter()
        {
            DetailColl = null;
        }
        /// <summary>
        /// Callers must set omodel and DetailColl first. Returns true after committing the header
        /// and all lines; any failure rolls back, sets sReturn and rethrows.
        /// </summary>
        public override bool AddBill(ref string sReturn)
        {
            
            try
            {
                
                
                // The new ID is stored on omodel before the transaction opens, so omodel.HInterID
                // already holds it even if an insert later fails.
                omodel.HInterID = ClsPub.CreateBillID(BillType, ref ClsPub.sExeReturnInfo);
                

                oCn.BeginTran();

                // Null text fields are written as empty strings, with single quotes doubled.
                // Numbers are written unquoted, except HUserID, which is sent as a quoted literal.
                this.oCn.RunProc(" Insert Into Xt_ModuleParameterMain " +
                 "  (HInterID,HBillType,HUserID,HModuleName,HFreezeCol,HFontSize,HHeadHeight,HContextHeight,HSortFlag,HSelTotal)" +
                 "  values( "  +
                 omodel.HInterID.ToString() + ",'" +
                 (omodel.HBillType ?? "").Replace("'", "''") + "','" +
                 omodel.HUserID.ToString() + "','" +
                 (omodel.HModuleName ?? "").Replace("'", "''") + "'," +
                 omodel.HFreezeCol.ToString() + ", " +
                 omodel.HFontSize.ToString() + "," +
                 omodel.HHeadHeight.ToString() + "," +
                 omodel.HContextHeight.ToString() + ",'" +
                 (omodel.HSortFlag ?? "").Replace("'", "''") + "','" +
                 (omodel.HSelTotal ?? "").Replace("'", "''") + "')");


                foreach (ClsXt_ModuleParameterSub oitem in DetailColl)
                {
                    
                    
                    // Every line is tied to the new header through omodel.HInterID. HHideFlag is
                    // written as 1 for true and 0 for false.
                    oCn.RunProc(" Insert into Xt_ModuleParameterSub " +
                        "  (HInterID,HEntryID,HCellName,HHideFlag,HDuiQi,HDecimal,HEditFlag) values(" +
                        omodel.HInterID.ToString() + "," +
                        oitem.HEntryID.ToString() + ",'" +
                        (oitem.HCellName ?? "").Replace("'", "''") + "'," +
                        Convert.ToString((oitem.HHideFlag ? 1 : 0)) + ",'" +
                        (oitem.HDuiQi ?? "").Replace("'", "''") + "'," +
                        oitem.HDecimal.ToString() + ",'" +
                        (oitem.HEditFlag ?? "").Replace("'", "''") + "') ");

                }

                // sReturn is set before Commit; if Commit throws, the catch replaces it with the
                // error message.
                sReturn = "新增单据成功！";
                oCn.Commit();
                

                return true;
            }
            catch (Exception e)
            {
                sReturn = e.Message;
                oCn.RollBack();

                throw e;
            }

        }

        /// <summary>
        /// When no header row matches, returns false without changing omodel or DetailColl.
        /// Otherwise it refreshes both, leaving DetailColl empty when the record has no lines.
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                //显示主单
                DataSet oDs = oCn.RunProcReturn("Select * from Xt_ModuleParameterMain Where HInterID=" + lngBillKey.ToString(), "Xt_ModuleParameterMain");
                if (oDs.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                
                omodel.HInterID = ClsPub.isLong(oDs.Tables[0].Rows[0]["HInterID"]);
                omodel.HBillType = ClsPub.isStrNull(oDs.Tables[0].Rows[0]["HBillType"]);
                omodel.HUserID = ClsPub.isLong(oDs.Tables[0].Rows[0]["HUserID"]);
                omodel.HModuleName = ClsPub.isStrNull(oDs.Tables[0].Rows[0]["HModuleName"]);
                omodel.HFreezeCol = ClsPub.isLong(oDs.Tables[0].Rows[0]["HFreezeCol"]);
                omodel.HFontSize = ClsPub.isLong(oDs.Tables[0].Rows[0]["HFontSize"]);
                omodel.HHeadHeight = ClsPub.isLong(oDs.Tables[0].Rows[0]["HHeadHeight"]);
                omodel.HContextHeight = ClsPub.isLong(oDs.Tables[0].Rows[0]["HContextHeight"]);
                omodel.HSortFlag = ClsPub.isStrNull(oDs.Tables[0].Rows[0]["HSortFlag"]);
                omodel.HSelTotal = ClsPub.isStrNull(oDs.Tables[0].Rows[0]["HSelTotal"]);

                //显示分单
                DataSet oDsSub = oCn.RunProcReturn("Select * from Xt_ModuleParameterSub Where HInterID=" + lngBillKey.ToString(), "Xt_ModuleParameterSub");
                // Cleared before filling, so lines from an earlier load, or those placed for
                // AddBill, do not remain.
                DetailColl.Clear();
                //显示明细
                for (int iLoop = 0; iLoop < oDsSub.Tables[0].Rows.Count; iLoop++)
                {
                    ClsXt_ModuleParameterSub oitem = new ClsXt_ModuleParameterSub();
                    oitem.HInterID = ClsPub.isLong(oDsSub.Tables[0].Rows[iLoop]["HInterID"]);
                    oitem.HEntryID = ClsPub.isLong(oDsSub.Tables[0].Rows[iLoop]["HEntryID"]);
                    oitem.HCellName = ClsPub.isStrNull(oDsSub.Tables[0].Rows[iLoop]["HCellName"]);
                    oitem.HHideFlag = ClsPub.isBool(oDsSub.Tables[0].Rows[iLoop]["HHideFlag"]);
                    oitem.HDuiQi = ClsPub.isStrNull(oDsSub.Tables[0].Rows[iLoop]["HDuiQi"]);
                    oitem.HEditFlag = ClsPub.isStrNull(oDsSub.Tables[0].Rows[iLoop]["HEditFlag"]);
                    oitem.HDecimal = ClsPub.isLong(oDsSub.Tables[0].Rows[iLoop]["HDecimal"]);

                    DetailColl.Add(oitem);
                }

                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception e)
            {
                sReturn = e.Message;
                throw e;
            }

        }
    }
}
