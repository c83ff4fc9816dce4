/*
 * Reads and writes single rows of the CB_ItemMoneyBill_Tmp table through the oCn connection
 * inherited from ClsXt_BaseBill, with the public omodel carrying field values both ways. Callers
 * fill omodel before calling AddBill or ModifyBill, and ShowBill fills omodel from the row whose
 * HItemID matches the key. Each writing method opens a transaction, builds its SQL by
 * concatenating values (text has single quotes doubled), and commits. On any exception it stores
 * the message in sReturn, rolls back and rethrows. DeleteBill removes a whole
 * HYear/HPeriod/HBillSubType group of rows, not a single row.
 */
using System;
using System.Linq;
using DBUtility;
using System.Windows.Forms;
using Pub_Class;
using System.Data;
using Pub_Control;
using SQLHelper;

namespace DAL
{
    public class ClsCB_ItemMoneyBill_Tmp : ClsXt_BaseBill///费用单明细记录处理类
    {
        /// <summary>
        /// Shared buffer for this instance: it is the input for AddBill and ModifyBill and the
        /// output of ShowBill. Values left by an earlier ShowBill stay in place until they are
        /// overwritten.
        /// </summary>
        public Model.CB_ItemMoneyBill_TmpMain omodel = new Model.CB_ItemMoneyBill_TmpMain(); 
        
        public ClsCB_ItemMoneyBill_Tmp()
        {
            // MvarItemKeySub and MvarItemKey both name this same table, and the extra sub keys are
            // left blank.
            MvarItemKeySub = "CB_ItemMoneyBill_Tmp";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 ="";
            MvarItemKey = "CB_ItemMoneyBill_Tmp";
            MvarReportTitle = "费用单明细记录";
            // AddBill writes this value into the HBillType column of every inserted row.
            BillType = "18020";
        }
        ~ClsCB_ItemMoneyBill_Tmp()
        {
        }
        /// <summary>
        /// 修改单据并返回单据主键
        /// </summary>
        /// <returns></returns>
        public override bool ModifyBill(Int64 lngBillKey,ref string sReturn)
        {
            // Overwrites the row whose HItemID equals lngBillKey with values from omodel. HYear,
            // HPeriod, HBillSubType, HInterID and HMaker are not in the SET list, so they keep
            // their stored values. HUpDater and HUpDateDate are taken as given in omodel rather
            // than filled in here, and a null is written as an empty string.
            try
            {
                this.oCn.BeginTran();
                this.oCn.RunProc("UpDate CB_ItemMoneyBill_Tmp set "
                                                +" HRoomID=" + omodel.HRoomID.ToString()
                                                +",HItMoneyID=" + omodel.HItMoneyID.ToString()
                                                +",HDate='" + omodel.HDate.ToShortDateString() + "'"
                                                +",HBeginDate='" + omodel.HBeginDate.ToShortDateString() + "'"
                                                +",HEndDate='" + omodel.HEndDate.ToShortDateString() + "'"
                                                +",HQty=" + omodel.HQty.ToString()
                                                +",HPrice=" + omodel.HPrice.ToString()
                                                +",HMoney=" + omodel.HMoney.ToString()
                                                +",HWaster=" + omodel.HWaster.ToString()
                                                +",HBeginBalance=" + omodel.HBeginBalance.ToString() 
                                                +",HEndBalance=" + omodel.HEndBalance.ToString()
                                                +",HTimes=" + omodel.HTimes.ToString()
                                                +",HRelationQty=" + omodel.HRelationQty.ToString()
                                                +",HRelationMoney=" + omodel.HRelationMoney.ToString()


                                                +",HUpDater='" + (omodel.HUpDater ?? "").Replace("'", "''") + "'"
                                                +",HUpDateDate='" + (omodel.HUpDateDate ?? "").Replace("'", "''") + "'"
                                                
                                                +",HExplanation='" + (omodel.HExplanation ?? "").Replace("'", "''") + "'"
                                                +",HRemark='" + (omodel.HRemark ?? "").Replace("'", "''") + "'"
                                                
                                                +" where HItemID=" + lngBillKey.ToString() 
                                                );
                // Runs after the update inside the same open transaction, so a failure in
                // DeleteRelation also undoes the update. Any text it places in sReturn is replaced
                // by the success message on the next line.
                DeleteRelation(ref sReturn, lngBillKey);
                sReturn = "修改单据成功！";
                this.oCn.Commit();
                return true;
            }
            catch (Exception error)
            {
                // The message is saved before the rollback and the exception is then rethrown, so
                // the caller receives both sReturn and the exception.
                sReturn = error.Message;
                this.oCn.RollBack();   
                throw error;
            }
        }
        /// <summary>
        /// 删除单据
        /// </summary>
        /// <returns></returns>
        public bool DeleteBill(Int64 lngBillKey, Int64 HYear, Int64 HPeriod, string HBillSubType, ref string sReturn)
        {
            try
            {
                this.oCn.BeginTran();
                // One statement removes every row that matches year, period and subtype. A null
                // subtype becomes '' and so matches only rows whose HBillSubType is empty. If
                // nothing matches, the transaction still commits and the method returns true.
                this.oCn.RunProc("Delete From CB_ItemMoneyBill_Tmp where HYear=" + HYear.ToString() + " and HPeriod=" + HPeriod.ToString() + " and HBillSubType='" + (HBillSubType ?? "").Replace("'", "''") + "'");
                sReturn = "删除单据成功！";
                this.oCn.Commit();
                return true;
            }
            catch (Exception error)
            {
                sReturn = error.Message;
                this.oCn.RollBack();   
                throw error;
            }
        }
        /// <summary>
        /// 保存单据并返回单据编号
        /// </summary>
        /// <returns></returns>
        public override bool AddBill(ref string sReturn)
        {
            // Inserts one row from omodel. HMaker comes from ClsPub.CurUserName and HMakedate from
            // the database's getdate(), not from omodel. HUpDater, HUpDateDate and the other audit
            // columns are not written. Unlike ModifyBill, this method does not call
            // DeleteRelation.
            try
            {
                //单据编号作废
                omodel.HInterID = 0;
                this.oCn.BeginTran();
                // The 23 names in the column list must stay in step with the 23 values that
                // follow. Text values are wrapped in quotes with inner quotes doubled, so it's
                // becomes 'it''s'. Dates are sent as ToShortDateString text, and numbers as their
                // ToString form.
                this.oCn.RunProc("Insert Into CB_ItemMoneyBill_Tmp (HBillType,HInterID,HDate,HBeginDate,HEndDate,HYear,HPeriod,HBillSubType,HMaker,HMakedate,HRoomID,HItMoneyID,HQty,HPrice,HMoney,HWaster,HBeginBalance,HEndBalance,HTimes,HRelationQty,HRelationMoney,HRemark,HExplanation)  values('"
                                        + BillType + "',"
                                        + omodel.HInterID.ToString() + ",'"
                                        + omodel.HDate.ToShortDateString() + "','"
                                        + omodel.HBeginDate.ToShortDateString() + "','"
                                        + omodel.HEndDate.ToShortDateString() + "',"
                                        + omodel.HYear.ToString() + ","
                                        + omodel.HPeriod.ToString() + ",'"
                                        + (omodel.HBillSubType ?? "").Replace("'", "''") + "','"
                                        + (ClsPub.CurUserName ?? "").Replace("'", "''") + "',getdate(),"
                                        + omodel.HRoomID.ToString() + ","
                                        + omodel.HItMoneyID.ToString() + ","
                                        + omodel.HQty.ToString() + ","
                                        + omodel.HPrice.ToString() + ","
                                        + omodel.HMoney.ToString() + ","
                                        + omodel.HWaster.ToString() + ","
                                        + omodel.HBeginBalance.ToString() + ","
                                        + omodel.HEndBalance.ToString() + ","
                                        + omodel.HTimes.ToString() + "," 
                                        + omodel.HRelationQty.ToString() + ","
                                        + omodel.HRelationMoney.ToString() + ",'"
                                        + (omodel.HRemark ?? "").Replace("'", "''") + "','"
                                        + (omodel.HExplanation ?? "").Replace("'", "''") + "') "
                                        );

                sReturn = "新增单据成功！";
                this.oCn.Commit();
                return true;
            }
            catch (Exception error)
            {
                sReturn = error.Message;
                this.oCn.RollBack();
                throw error;
            }
        }

        /// <summary>
        /// 装载单据内容
        /// </summary>
        /// <returns></returns>
        public override bool ShowBill(Int64 lngBillKey, ref string sReturn)
        {
            // Read only, so no transaction is opened; the catch block has nothing to roll back.
            try
            {

                DataSet tDS = new DataSet();
                tDS = this.oCn.RunProcReturn("Select * from CB_ItemMoneyBill_Tmp Where HItemID=" + lngBillKey.ToString(), "CB_ItemMoneyBill_Tmp");
                // When the key matches no row, the method returns false with a message and leaves
                // omodel untouched.
                if (tDS.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                // Whole numbers and doubles go through the ClsPub converters. HDate, HBeginDate
                // and HEndDate use Convert.ToDateTime, which throws on DBNull. That exception is
                // caught below, its message is stored and it is rethrown.
                omodel.HItemID = ClsPub.isLong(tDS.Tables[0].Rows[0]["HItemID"]);
                omodel.HYear = ClsPub.isLong(tDS.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = ClsPub.isLong(tDS.Tables[0].Rows[0]["HPeriod"]);
                omodel.HDate = Convert.ToDateTime(tDS.Tables[0].Rows[0]["HDate"]);
                omodel.HRemark = ClsPub.isStrNull(tDS.Tables[0].Rows[0]["HRemark"]);
                omodel.HExplanation = ClsPub.isStrNull(tDS.Tables[0].Rows[0]["HExplanation"]);
                omodel.HBeginDate = Convert.ToDateTime(tDS.Tables[0].Rows[0]["HBeginDate"]);
                omodel.HEndDate = Convert.ToDateTime(tDS.Tables[0].Rows[0]["HEndDate"]);
                omodel.HItMoneyID = ClsPub.isLong(tDS.Tables[0].Rows[0]["HItMoneyID"]);
                omodel.HRoomID = ClsPub.isLong(tDS.Tables[0].Rows[0]["HRoomID"]);
                omodel.HQty = ClsPub.isDoule(tDS.Tables[0].Rows[0]["HQty"]);
                omodel.HPrice = ClsPub.isDoule(tDS.Tables[0].Rows[0]["HPrice"]);
                omodel.HMoney = ClsPub.isDoule(tDS.Tables[0].Rows[0]["HMoney"]);
                omodel.HWaster = ClsPub.isDoule(tDS.Tables[0].Rows[0]["HWaster"]);
                omodel.HBeginBalance = ClsPub.isDoule(tDS.Tables[0].Rows[0]["HBeginBalance"]);
                omodel.HEndBalance = ClsPub.isDoule(tDS.Tables[0].Rows[0]["HEndBalance"]);
                omodel.HTimes = ClsPub.isDoule(tDS.Tables[0].Rows[0]["HTimes"]);
                omodel.HRelationQty = ClsPub.isDoule(tDS.Tables[0].Rows[0]["HRelationQty"]);
                omodel.HRelationMoney = ClsPub.isDoule(tDS.Tables[0].Rows[0]["HRelationMoney"]);

                // Audit columns are copied as trimmed text, and a DBNull value becomes an empty
                // string through ToString.
                omodel.HMaker = tDS.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = tDS.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HBackDate = tDS.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                omodel.HBacker = tDS.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                omodel.HUpDateDate = tDS.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = tDS.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCheckDate = tDS.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = tDS.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HCloseDate = tDS.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = tDS.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HDeleteDate = tDS.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = tDS.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                             
                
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
