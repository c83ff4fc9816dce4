/*
 * Keeps single-table records in Sc_ICMOReportBillSub_WMS, keyed by HInterID, with the public
 * omodel field as both the source and the target. AddBill takes a new id and inserts omodel's
 * values. ModifyBill rewrites a row and then calls DeleteRelation inside the same transaction.
 * ShowBill reads a row back into omodel. IsEnded asks a stored procedure whether a record is
 * finished. String values are escaped by doubling quotes; numbers are embedded through ToString.
 */
using System;
using System.Data;
using SQLHelper;
using Pub_Class;

namespace DAL
{
    public class ClsSc_ICMOReportBillSub_WMS : DBUtility.ClsXt_BaseBill
    {
         /// <summary>
         /// The caller fills this before AddBill or ModifyBill. ShowBill overwrites its fields in
         /// place.
         /// </summary>
         public Model.ClsSc_ICMOReportBillSub_WMS omodel = new Model.ClsSc_ICMOReportBillSub_WMS();
        
        public  ClsSc_ICMOReportBillSub_WMS ()
        {
            MvarItemKeySub = "";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            // No sub tables are set, so each bill is a single row.
            MvarItemKeySub4 = "";
            MvarItemKey = "Sc_ICMOReportBillSub_WMS";
            MvarReportTitle = "生产汇报单明细表";
            // The type 3728 is used twice: to generate ids in AddBill and as the value stored in
            // HBillType.
            BillType = "3728";
        }

        ~ClsSc_ICMOReportBillSub_WMS()
        {
        }

         public override bool ModifyBill(long lngBillKey ,ref string sReturn)
        {
            try { 
                // The update and DeleteRelation run in one transaction, so they commit or roll
                // back together.
                oCn.BeginTran();
                // HMaker, HMakeDate and HBillType are left out, so the creation data stays as it
                // was. The row is chosen by lngBillKey, not by omodel.HInterID.
                oCn.RunProc (      "UpDate Sc_ICMOReportBillSub_WMS set " +
                                  " HReportEntryID="+ omodel.HReportEntryID.ToString()
                                             +",HReportType=" + omodel.HReportType.ToString()
                                             +",HPieceQty=" +omodel.HPieceQty.ToString()
                                             + ",HQty=" + omodel.HQty.ToString()
                                             + ",HBarCode='" + (omodel.HBarCode ?? "").Replace("'", "''") + "'"
                                             + ",HAddr='" + (omodel.HAddr ?? "").Replace("'", "''") +  "'"

                                             + ",HSourceInterID=" + omodel.HSourceInterID.ToString()
                                             + ",HSourceEntryID=" + omodel.HSourceEntryID.ToString()
                                             + ",HSourceBillNo='" + (omodel.HSourceBillNo ?? "").Replace("'", "''") + "'"
                                             + ",HSourceBillType='" + (omodel.HSourceBillType ?? "").Replace("'", "''") + "'"
                                             + ",HRelationInterID=" + omodel.HRelationInterID.ToString()
                                             + ",HRelationEntryID=" + omodel.HRelationEntryID.ToString()
                                             + ",HRelationBillNo='" + (omodel.HRelationBillNo ?? "").Replace("'", "''") + "'"
                                             +   " where HInterID=" + lngBillKey.ToString() );
                                             


                // Any message DeleteRelation writes to sReturn is overwritten by the success text
                // on the next line. If it throws, the update above is rolled back as well.
                DeleteRelation(ref sReturn , lngBillKey);
                sReturn = "修改单据成功！";
                oCn.Commit();
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                // Undoes every statement since BeginTran. sReturn keeps the error text and the
                // exception propagates.
                oCn.RollBack();
                throw ex;
            }                

        }
        
         public override bool AddBill(ref string sReturn)
        {
             
            try { 
                // The id is stored in omodel before the transaction begins, so omodel keeps it
                // even if the insert then fails.
                omodel.HInterID = ClsPub.CreateBillID(BillType, ref  ClsPub.sExeReturnInfo);  
                oCn.BeginTran();
                // HMaker comes from ClsPub.CurUserName and HMakeDate from
                // ClsPub.GetServerDate(-1), not from omodel. Every other column is taken from
                // omodel.
                oCn.RunProc ("Insert Into Sc_ICMOReportBillSub_WMS   (HInterID,HReportEntryID,HBillType,HReportType,HPieceQty,HQty,HBarCode,HAddr,HMaker,HMakeDate" +
                                                  ",HSourceInterID,HSourceEntryID,HSourceBillNo,HSourceBillType,HRelationInterID,HRelationEntryID,HRelationBillNo) " +
                                              " values(" + omodel.HInterID.ToString()
                                                          + "," + omodel.HReportEntryID.ToString()
                                                          + ",'" + BillType.ToString() + "'"
                                                          +   "," + omodel.HReportType.ToString()
                                                          + "," + omodel.HPieceQty.ToString()
                                                          +   "," + omodel.HQty.ToString()
                                                          + ",'" + (omodel.HBarCode ?? "").Replace("'", "''")  + "'"
                                                          + ",'" + (omodel.HAddr ?? "").Replace("'", "''") +  "'"
                                                          + ",'" + (ClsPub.CurUserName ?? "").Replace("'", "''") + "'"
                                                          + ",'" + ClsPub.GetServerDate(-1) + "'"

                                                          + "," + omodel.HSourceInterID.ToString()
                                                          + "," + omodel.HSourceEntryID.ToString()
                                                          + ",'" + (omodel.HSourceBillNo ?? "").Replace("'", "''") + "'"
                                                          + ",'" + (omodel.HSourceBillType ?? "").Replace("'", "''") + "'"
                                                          + "," + omodel.HRelationInterID.ToString()
                                                          + "," + omodel.HRelationEntryID.ToString()
                                                          + ",'" + (omodel.HRelationBillNo ?? "").Replace("'", "''") + "'"
                                                          +  ") ");
                 
                // Unlike ModifyBill, adding does not call DeleteRelation.
                sReturn = "新增单据成功！";
                oCn.Commit();
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                oCn.RollBack();
                throw ex;
            }                
             
        }
         public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try { 
                DataSet Ds = new DataSet();
                // lngBillKey is concatenated directly. A missing row returns false and leaves
                // omodel unchanged.
                Ds = oCn.RunProcReturn("Select * from Sc_ICMOReportBillSub_WMS Where HInterID=" + lngBillKey.ToString(), "Sc_ICMOReportBillSub_WMS");
                if (Ds.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                     
                                     omodel.HInterID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HInterID"]) ;
                                     omodel.HReportEntryID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HReportEntryID"]) ;
                                     omodel.HBillType = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HBillType"]);
                                     // HReportType and HPieceQty are read as long and HQty as
                                     // double, matching how they were written unquoted.
                                     omodel.HReportType = ClsPub.isLong (Ds.Tables[0].Rows[0]["HReportType"]);
                                      omodel.HPieceQty = ClsPub.isLong (Ds.Tables[0].Rows[0]["HPieceQty"]);
                                     omodel.HQty = ClsPub.isDoule(Ds.Tables[0].Rows[0]["HQty"]);
                                    omodel.HBarCode = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HBarCode"]);
                                    omodel.HAddr = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HAddr"]);
                                      omodel.HMaker = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HMaker"]);
                                      omodel.HMakeDate = ClsPub.isDate(Ds.Tables[0].Rows[0]["HMakeDate"]);
                                omodel.HSourceInterID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HSourceInterID"]);
                              omodel.HSourceEntryID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HSourceEntryID"]);
                               omodel.HSourceBillNo = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HSourceBillNo"]);
                    omodel.HSourceBillType = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HSourceBillType"]);
                       omodel.HRelationInterID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HRelationInterID"]);
                   omodel.HRelationEntryID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HRelationEntryID"]);
                     omodel.HRelationBillNo = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HRelationBillNo"]);

                              
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                throw ex;
            }
        }
        /// <summary>
        /// Runs h_p_Sc_ICMOReportBill_WMSQty for one record. Only the HBool column of its first row
        /// decides the result.
        /// </summary>
        public bool IsEnded(long  HInterID , ref string sReturn)
        {
            try
            {
                DataSet Ds = new DataSet();
                Ds = oCn.RunProcReturn("exec h_p_Sc_ICMOReportBill_WMSQty " + HInterID  , "Sc_ICMOReportBillSub_WMS");
                // An empty result returns false without setting sReturn.
                if (Ds.Tables[0].Rows.Count == 0)
                {
                    return false ;
                }
                // Any non-empty HBool counts as finished. A value of "0" would still return true,
                // while an empty or null value returns false.
                if (ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HBool"]) != "")
                {
                    sReturn = "已完工！";
                    return true;
                }
                sReturn = "未完工！";
                return false;

            }
            catch (Exception ex)
            {
                // The error text goes into sReturn before the exception is rethrown.
                sReturn = ex.Message;
                throw ex;
            }
        }

    }
}
