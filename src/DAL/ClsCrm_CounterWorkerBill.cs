/*
 * Reads, inserts and updates one header row of the Crm_CounterWorkerBillMain table, with the
 * fields of omodel serving as both input and output. The constructor sets the inherited table and
 * view keys, the report title and bill type 4002. AddBill and ModifyBill build SQL text from
 * omodel, escaping text values with SqlText, and run it inside a transaction on oCn. ShowBill
 * copies a fetched row back into omodel. No method here reads or writes DetailColl.
 */
using System;
using System.Collections.Generic;
using System.Data;
using SQLHelper;
using Model;
using DBUtility;
using Pub_Class;
namespace DAL
{
    public class ClsCrm_CounterWorkerBill : ClsXt_BaseBill
    {
        /// <summary>
        /// Header values: callers fill this before AddBill or ModifyBill, and ShowBill overwrites
        /// it with the stored row.
        /// </summary>
        public ClsCrm_CounterWorkerBillMain omodel = new ClsCrm_CounterWorkerBillMain();
        /// <summary>
        /// No method in this class adds to this list; the finalizer sets it to null.
        /// </summary>
        public List<ClsCrm_CounterWorkerBillSub> DetailColl = new List<ClsCrm_CounterWorkerBillSub>();
        public ClsCrm_CounterWorkerBill()
        {
            this.MvarItemKeySub = "Crm_CounterWorkerBillSub";
            this.MvarItemKeySub2 = "";
            this.MvarItemKeySub3 = "";
            this.MvarItemKeySub4 = "";
            // Main table name; the same literal is also written into the SQL of AddBill,
            // ModifyBill and ShowBill, so renaming the table means changing all of them.
            this.MvarItemKey = "Crm_CounterWorkerBillMain";
            this.MvarItemKeySubForWeb = "";
            this.MvarItemKeyForWeb = "h_v_Crm_CounterWorkerBillMain";
            this.MvarReportTitle = "竞争对手";
            // Bill type code passed to ClsPub.CreateBillID and written to HBillType on insert.
            BillType = "4002";
        }
        ~ClsCrm_CounterWorkerBill()
        {
            this.DetailColl = null;
        }

        /// <summary>
        /// Doubles each single quote so a value can sit inside a quoted SQL literal, e.g. it's
        /// becomes it''s; null stays null, and because concatenating null yields empty text, a null
        /// field ends up stored as ''.
        /// </summary>
        private static string SqlText(string sValue)
        {
            return sValue == null ? null : sValue.Replace("'", "''");
        }

        /// <summary>
        /// 修改单据
        /// </summary>
        public override bool ModifyBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                // The header update and DeleteRelation share this one transaction, so an exception
                // in either undoes both.
                oCn.BeginTran();
                
                // Rewrites the editable columns of the row whose HInterID equals lngBillKey and
                // stamps HUpDater with the current user and HUpDateDate with server time. HDate is
                // written with ToShortDateString, which follows the current culture, and HPrice,
                // HYear and HPeriod go in unquoted. HBillNo, HExplanation and HInnerBillNo are not
                // set, so they keep their inserted values. If no row has this key, nothing changes
                // and the method still reports success.
                oCn.RunProc("UpDate Crm_CounterWorkerBillMain set   HDate = '"
                   + omodel.HDate.ToShortDateString() + "',HComName = '" +
                   SqlText(omodel.HComName) + "',HManager ='" + SqlText(omodel.HManager) + "',HPrice = "
                   + omodel.HPrice.ToString() + ",HAbility ='" + SqlText(omodel.HAbility) +
                    "',HProduct ='" + SqlText(omodel.HProduct) + "',HAdvantage = '" +
                    SqlText(omodel.HAdvantage) + "',HInferior ='" + SqlText(omodel.HInferior) + "',HPolicy ='" +
                    SqlText(omodel.HPolicy) + "',HYear=" + omodel.HYear + ",HPeriod=" + omodel.HPeriod 
                    + ",HRemark='" + SqlText(omodel.HRemark) + "',HUpDater='" + SqlText(ClsPub.CurUserName) + "',HUpDateDate=getdate() where HInterID="
                   + lngBillKey.ToString());
               
              
                // Runs with the same key after the header update, inside the open transaction.
                DeleteRelation(ref sReturn, lngBillKey);

                sReturn = "修改单据成功！";
                oCn.Commit();
                
                return true;
            }
            catch (Exception e)
            {
                // The message is stored before the rollback so it is available even if the
                // exception is caught higher up; because the exception is rethrown, a failure
                // never returns false.
                sReturn = e.Message;
                oCn.RollBack();
                throw e;
            }
        }

        /// <summary>
        /// 保存单据
        /// </summary>
        public override bool AddBill(ref string sReturn)
        {
            try
            {
                // The new HInterID is requested before BeginTran, outside the transaction that the
                // rollback below undoes, and omodel.HInterID keeps it even if the insert fails.
                omodel.HInterID = ClsPub.CreateBillID(BillType, ref ClsPub.sExeReturnInfo);
                oCn.BeginTran();
                // Writes one header row: HBillType comes from BillType, HMaker from the current
                // user and HMakeDate from getdate(). Update, check, close and delete columns are
                // not listed, so they get whatever the table supplies.
                oCn.RunProc("Insert Into Crm_CounterWorkerBillMain   (HBillType,HInterID,HBillNo,HDate,HYear,HPeriod,HMaker,"+
                   "HMakeDate,HComName,HManager,HPrice,HAbility,HProduct,HAdvantage,HInferior,HPolicy,HExplanation,HInnerBillNo,"+
                   "HRemark)  values('" + BillType + "'," + omodel.HInterID.ToString() + ",'" + SqlText(omodel.HBillNo) + "','" +omodel.HDate.ToShortDateString() + "'," +
                     omodel.HYear  + "," + omodel.HPeriod + ",'" + SqlText(ClsPub.CurUserName) + "',getdate(),'" +
                   SqlText(omodel.HComName) + "','" + SqlText(omodel.HManager) +"'," + omodel.HPrice.ToString() + ",'"+ 
                   SqlText(omodel.HAbility) + "','" + SqlText(omodel.HProduct) + "','" + SqlText(omodel.HAdvantage) + "','" + SqlText(omodel.HInferior) + "','" +
                    SqlText(omodel.HPolicy) + "','" +  SqlText(omodel.HExplanation) + "','" + SqlText(omodel.HInnerBillNo) + "','" + 
                   SqlText(omodel.HRemark) + "') ");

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
        /// 显示单据
        /// </summary>
        public override bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                // Loads the header row for lngBillKey; if there is none, sReturn says so and false
                // is returned without touching omodel, while database errors are rethrown.
                DataSet oDataSet = oCn.RunProcReturn("Select * from Crm_CounterWorkerBillMain Where HInterID=" + lngBillKey.ToString(), "Crm_CounterWorkerBillMain");
                if (oDataSet.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }

                // Only the first row is used; text columns go through ClsPub.isStrNull, numbers
                // through isLong and isDoule, and HDate through isDate.
                this.omodel.HInterID = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HInterID"]);
                this.omodel.HBillNo = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HBillNo"]);
                this.omodel.HDate = ClsPub.isDate(oDataSet.Tables[0].Rows[0]["HDate"]);

                this.omodel.HYear = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HYear"]);
                this.omodel.HPeriod = ClsPub.isLong(oDataSet.Tables[0].Rows[0]["HPeriod"]);
                this.omodel.HRemark = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HRemark"]);
                omodel.HComName = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HComName"]);
                omodel.HManager = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HManager"]);
                omodel.HPrice = ClsPub.isDoule(oDataSet.Tables[0].Rows[0]["HPrice"]);
                omodel.HAbility = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HAbility"]);
                omodel.HProduct = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HProduct"]);
                omodel.HAdvantage = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HAdvantage"]);
                omodel.HInferior = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HInferior"]);
                omodel.HPolicy = ClsPub.isStrNull(oDataSet.Tables[0].Rows[0]["HPolicy"]);
                // Audit columns are read as plain text via ToString().Trim(), so a database NULL
                // gives an empty string. HExplanation and HInnerBillNo, though inserted by
                // AddBill, are not read back.
                this.omodel.HMaker = oDataSet.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                this.omodel.HMakeDate = oDataSet.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                this.omodel.HUpDateDate = oDataSet.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                this.omodel.HUpDater = oDataSet.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                this.omodel.HBackDate = oDataSet.Tables[0].Rows[0]["HBackDate"].ToString().Trim();
                this.omodel.HBacker = oDataSet.Tables[0].Rows[0]["HBacker"].ToString().Trim();
                this.omodel.HCheckDate = oDataSet.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                this.omodel.HChecker = oDataSet.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                this.omodel.HCloseDate = oDataSet.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                this.omodel.HCloseMan = oDataSet.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                this.omodel.HDeleteDate = oDataSet.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                this.omodel.HDeleteMan = oDataSet.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();

                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception e)
            {
                // No transaction is open here, so unlike the other methods nothing is rolled back.
                sReturn = e.Message;
                throw e;
            }
        }
    }
}
