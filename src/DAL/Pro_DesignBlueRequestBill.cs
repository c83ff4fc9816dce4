/*
 * Creates, updates and loads a design-drawing request bill that is stored as a single row in
 * Pro_DesignBlueRequestBillMain. SQL is built by concatenating strings. Text values pass through
 * SqlStr, while IDs and years are written unquoted. AddBill gets a new HInterID and inserts the
 * header, ModifyBill rewrites the editable columns of an existing row, and ShowBill reads the row
 * back into omodel. AddBill and ModifyBill each run inside a transaction on oCn and roll it back
 * on any exception.
 */
using System;
using System.Data;
using System.Windows.Forms;
using System.Collections.Generic;
using Pub_Class;
using System.Data.SqlClient;
using DBUtility;
using SQLHelper;
using Pub_Control;

namespace DAL
{
     public class ClsPro_DesignBlueRequestBill:ClsXt_BaseBill
    {
         public Model.ClsPro_DesignBlueRequestBillMain omodel = new Model.ClsPro_DesignBlueRequestBillMain();
         /// <summary>
         /// Set up for detail lines, but no method here reads or writes it.
         /// </summary>
         public List<Model.ClsPro_DesignBlueRequestBillSub> DetailColl = new List<Model.ClsPro_DesignBlueRequestBillSub>();

        //constructor
         public ClsPro_DesignBlueRequestBill()
        {

            MvarItemKeySub="Pro_DesignBlueRequestBillSub";
             MvarItemKeySub2="";
             MvarItemKeySub3="";
             MvarItemKeySub4="";
             MvarItemKey="Pro_DesignBlueRequestBillMain";
             MvarReportTitle="设计图纸申请单";
             // BillType is written into HBillType by AddBill. It is also passed to
             // ClsPub.CreateBillID to get the new key.
             BillType="4730";
        }
        //destructor
         ~ClsPro_DesignBlueRequestBill()
        {

            DetailColl = null;
        }

        /// <summary>
        /// Doubles each single quote so a value containing an apostrophe stays inside its quoted
        /// SQL literal. For example, O'Brien becomes O''Brien. A null value stays null, and string
        /// concatenation then adds it as an empty string.
        /// </summary>
        private static string SqlStr(string value)
        {
            return value == null ? null : value.Replace("'", "''");
        }

        /// <summary>
        /// Overwrites the editable header columns of row lngBillKey from omodel. HMaker, HMakeDate
        /// and HBillNo are not in the SET list, so creation data survives an edit.
        /// </summary>
        public override bool ModifyBill(long lngBillKey, ref string sReturn)
        {
            //'--单据修改
            
            try
            {

                oCn.BeginTran();

                // ToShortDateString follows the current culture's short date pattern, so the SQL
                // Server date parsing has to accept that format. HUpDateDate is written as the
                // text the caller put into the model.
                oCn.RunProc("UpDate Pro_DesignBlueRequestBillMain set   HDate = '" + omodel.HDate.ToShortDateString() + "'" + ",HDeptID =" + omodel.HDeptID.ToString() + ",HDeptNumber ='" + SqlStr(omodel.HDeptNumber) + "'" + ",HTestDate = '" + omodel.HTestDate.ToShortDateString() + "'" + ",HCusID =" + omodel.HCusID.ToString() + ",HCusNumber ='" + SqlStr(omodel.HCusNumber) + "'" + ",HLinkManID =" + omodel.HLinkManID.ToString() + ",HLinkPhone ='" + SqlStr(omodel.HLinkPhone) + "'" + ",HAddress = '" + SqlStr(omodel.HAddress) + "'" + ",HEmpID =" + omodel.HEmpID.ToString() + ",HEmpNumber ='" + SqlStr(omodel.HEmpNumber) + "'" + ",HDesignNote = '" + SqlStr(omodel.HDesignNote) + "'" + ",HRemark='" + SqlStr(omodel.HRemark) + "'" + ",HYear=" + omodel.HYear.ToString() + ",HPeriod=" + omodel.HPeriod.ToString() + ",HUpDater='" + SqlStr(omodel.HUpDater) + "'" + ",HUpDateDate='" + SqlStr(omodel.HUpDateDate) + "'" + " where HInterID=" + lngBillKey.ToString());
               

                        // Runs inside the open transaction, so a failure here rolls back the
                        // UPDATE as well. Whatever it wrote into sReturn is replaced by the
                        // success message.
                        DeleteRelation(ref sReturn, lngBillKey);

             
                sReturn = "修改单据成功！";

                oCn.Commit();               
                return true;
            }
            catch (Exception error)
            {
                sReturn = error.Message;
                oCn.RollBack();
                throw error;
            }
        }

        /// <summary>
        /// Allocates a new HInterID for BillType and stores it in omodel, so the caller can see the
        /// key afterwards. It then inserts the header row inside a transaction.
        /// </summary>
        public override bool AddBill(ref string sReturn)
        {
            
            try
            {
                omodel.HInterID = ClsPub.CreateBillID(BillType, ref ClsPub.sExeReturnInfo);

                oCn.BeginTran();

                // HMaker comes from the logged-in user name, and HMakeDate comes from the server
                // clock through getdate(), not from the client. Audit columns such as HUpDater and
                // HChecker are not written here.
                oCn.RunProc("Insert Into Pro_DesignBlueRequestBillMain   (HBillType,HInterID,HBillNo,HDate,HYear,HPeriod,HMaker,HMakeDate,HDeptID,HDeptNumber,HTestDate,HCusID,HCusNumber,HLinkManID,HLinkPhone,HAddress,HEmpID,HEmpNumber,HDesignNote,HExplanation,HInnerBillNo,HRemark)  values('" + BillType + "'," + omodel.HInterID.ToString() + ",'" + SqlStr(omodel.HBillNo) + "','" + omodel.HDate.ToShortDateString() + "'," + omodel.HYear.ToString() + "," + omodel.HPeriod.ToString() + ",'" + SqlStr(ClsPub.CurUserName) + "',getdate()," + omodel.HDeptID.ToString() + ",'" + SqlStr(omodel.HDeptNumber) + "','" + omodel.HTestDate.ToShortDateString() + "'," + omodel.HCusID.ToString() + ",'" + SqlStr(omodel.HCusNumber) + "'," + omodel.HLinkManID.ToString() + ",'" + SqlStr(omodel.HLinkPhone) + "','" + SqlStr(omodel.HAddress) + "'," + omodel.HEmpID.ToString() + ",'" + SqlStr(omodel.HEmpNumber) + "','" + SqlStr(omodel.HDesignNote) + "','" + SqlStr(omodel.HExplanation) + "','" + SqlStr(omodel.HInnerBillNo) + "','" + SqlStr(omodel.HRemark) + "') ");
               
                sReturn = "新增单据成功！";

                oCn.Commit();                
                return true;
            }
            catch (Exception error)
            {
                sReturn = error.Message;
                oCn.RollBack();
                throw error;
            }
        }


        /// <summary>
        /// Fills omodel from the header row only and does not touch DetailColl. It returns false
        /// and leaves omodel unchanged when no row matches.
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {

            try
            {
                DataSet orstemp = oCn.RunProcReturn("Select * from Pro_DesignBlueRequestBillMain Where HInterID=" + lngBillKey.ToString(), "Pro_DesignBlueRequestBillMain");
                if (orstemp.Tables[0].Rows.Count == 0) { sReturn = "单据未找到！"; return false; }

            

                    omodel.HInterID = ClsPub.isLong(orstemp.Tables[0].Rows[0]["HInterID"]);

                
                    omodel.HBillNo = ClsPub.isStrNull(orstemp.Tables[0].Rows[0]["HBillNo"]);

                
                    omodel.HDate = ClsPub.isDate(orstemp.Tables[0].Rows[0]["HDate"]);

                
                    omodel.HYear = ClsPub.isLong(orstemp.Tables[0].Rows[0]["HYear"]);

                
                    omodel.HPeriod = ClsPub.isLong(orstemp.Tables[0].Rows[0]["HPeriod"]);

                
                    omodel.HRemark = ClsPub.isStrNull(orstemp.Tables[0].Rows[0]["HRemark"]);

                
                    omodel.HDeptID = ClsPub.isLong(orstemp.Tables[0].Rows[0]["HDeptID"]);

                
                    omodel.HDeptNumber = ClsPub.isStrNull(orstemp.Tables[0].Rows[0]["HDeptNumber"]);

                
                    omodel.HTestDate = ClsPub.isDate(orstemp.Tables[0].Rows[0]["HTestDate"]);

                
                    omodel.HCusID = ClsPub.isLong(orstemp.Tables[0].Rows[0]["HCusID"]);

                
                    omodel.HCusNumber = ClsPub.isStrNull(orstemp.Tables[0].Rows[0]["HCusNumber"]);

                
                    omodel.HLinkManID = ClsPub.isLong(orstemp.Tables[0].Rows[0]["HLinkManID"]);

                
                    omodel.HLinkPhone = ClsPub.isStrNull(orstemp.Tables[0].Rows[0]["HLinkPhone"]);

                
                    omodel.HAddress = ClsPub.isStrNull(orstemp.Tables[0].Rows[0]["HAddress"]);

                
                    omodel.HEmpID = ClsPub.isLong(orstemp.Tables[0].Rows[0]["HEmpID"]);

                
                    omodel.HEmpNumber = ClsPub.isStrNull(orstemp.Tables[0].Rows[0]["HEmpNumber"]);

                
                    omodel.HDesignNote = ClsPub.isStrNull(orstemp.Tables[0].Rows[0]["HDesignNote"]);

                
                    // The audit names and dates are read as trimmed text. A DBNull value becomes
                    // an empty string.
                    omodel.HMaker = orstemp.Tables[0].Rows[0]["HMaker"].ToString().Trim();

                
                    omodel.HMakeDate = orstemp.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();

                
                    omodel.HUpDateDate = orstemp.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();

                
                    omodel.HUpDater = orstemp.Tables[0].Rows[0]["HUpDater"].ToString().Trim();

                
                    omodel.HBackDate = orstemp.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                
                    omodel.HBacker = orstemp.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                
                    omodel.HCheckDate = orstemp.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();

                
                    omodel.HChecker = orstemp.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                
                    omodel.HCloseDate = orstemp.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                
                    omodel.HCloseMan = orstemp.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                
                    omodel.HDeleteDate = orstemp.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                
                    omodel.HDeleteMan = orstemp.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();

                
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception error)
            {
                sReturn = error.Message;
                throw error;
            }
        }
    }
}
