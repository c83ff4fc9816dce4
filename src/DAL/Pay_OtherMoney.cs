/*
 * Stores a group of Pay_OtherMoney rows that share one HInterID, with DetailColl holding the rows
 * to write or the rows just read. AddBill gets a new HInterID from ClsPub.CreateBillID and then
 * inserts one row per DetailColl entry inside a transaction. ModifyBill keeps the given key, calls
 * DeleteRelation and base.DeleteBillSub, and then inserts DetailColl again. ShowBill rebuilds
 * DetailColl from every row carrying that HInterID. In the code shown, omodel is used only for its
 * HInterID.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DBUtility;
using System.Windows.Forms;
using Pub_Class;
using System.Data;
using Pub_Control;
using SQLHelper;
using Model;
namespace DAL
{
    public class ClsPay_OtherMoney :    ClsXt_BaseBill///补扣表头文件处理类
    {
         public ClsPay_OtherMoneyMain  omodel = new ClsPay_OtherMoneyMain();   
         public List<ClsPay_OtherMoneySub> DetailColl = new List<ClsPay_OtherMoneySub>();

        public ClsPay_OtherMoney()
        {
            MvarItemKeySub = "Pay_OtherMoney";
            MvarItemKeySub2 = "";
            MvarItemKeySub3 = "";
            MvarItemKeySub4 ="";
            MvarItemKey = "Pay_OtherMoney";
            MvarReportTitle = "补扣明细";
            // AddBill passes BillType to ClsPub.CreateBillID when it obtains the new HInterID.
            BillType = "99999";
            HBillSubType = "99999";
        }
        ~ClsPay_OtherMoney()
        {
            DetailColl = null;
        }

        /// <summary>
        /// 修改单据并返回单据主键
        /// </summary>
         /// <param name="lngBillKey">单据号</param>
        /// <returns></returns>
        public override bool ModifyBill(Int64 lngBillKey,ref string sReturn)
        {
            try
            {
                this.oCn.BeginTran();


                // Both cleanup calls run inside the transaction opened above, so a failing insert
                // later rolls them back as well.
                DeleteRelation(ref sReturn,lngBillKey);//删除分摊关系
                base.DeleteBillSub(lngBillKey);//删除表体记录
                // Every reinserted row carries lngBillKey. If DetailColl is empty, nothing is
                // reinserted and the method still commits and returns true.
                omodel.HInterID = lngBillKey;
                foreach (ClsPay_OtherMoneySub mod in DetailColl)
                {
                    // The value order must match the column list HInterID, HItemID, HMoney, HType,
                    // HRemark. A null HType or HRemark is stored as ''.
                    this.oCn.RunProc("Insert into Pay_OtherMoney  (HInterID,HItemID,HMoney,HType,HRemark) values(" +

                                                omodel.HInterID.ToString() + "," +
                                                mod.HItemID.ToString() + "," +
                                                mod.HMoney.ToString() + ",'" +
                                                (mod.HType ?? "").Replace("'", "''") + "','" +
                                                (mod.HRemark ?? "").Replace("'", "''") + "') ");
                }
                sReturn = "修改单据成功！";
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
            try
            {
                // The key is obtained before BeginTran, so obtaining it is not part of the work
                // that a rollback undoes. CreateBillID's message goes into ClsPub.sExeReturnInfo,
                // not into sReturn.
                omodel.HInterID = ClsPub.CreateBillID(BillType,ref ClsPub.sExeReturnInfo);
                this.oCn.BeginTran();
               

                foreach (ClsPay_OtherMoneySub mod in DetailColl)
                {
                    this.oCn.RunProc("Insert into Pay_OtherMoney  (HInterID,HItemID,HMoney,HType,HRemark) values(" +

                                                omodel.HInterID.ToString() + "," +
                                                mod.HItemID.ToString() + "," +
                                                mod.HMoney.ToString() + ",'" +
                                                (mod.HType ?? "").Replace("'", "''") + "','" +
                                                (mod.HRemark ?? "").Replace("'", "''") + "') ");
                }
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
        /// <param name="lngBillKey">单据编号</param>
        /// <returns></returns>
        public override bool ShowBill(Int64 lngBillKey, ref string sReturn)
        {   
            try
            {
                DataSet tDS = new DataSet();
                tDS = this.oCn.RunProcReturn("Select * from Pay_OtherMoney Where HInterID=" + lngBillKey.ToString(), "Pay_OtherMoney");
                // A null result or no matching rows returns false without setting sReturn and
                // without clearing DetailColl, so earlier entries remain.
                if (tDS == null || tDS.Tables[0].Rows.Count == 0)
                {
                    return false;
                }
                // The list is cleared only after rows are found, and then rebuilt in the order the
                // query returns them.
                DetailColl.Clear();
                for (int i = 0; i < tDS.Tables[0].Rows.Count; i++)
                {
                    ClsPay_OtherMoneySub mod = new ClsPay_OtherMoneySub();    
                    mod.HInterID = ClsPub.isLong(tDS.Tables[0].Rows[i]["HInterID"]);
                    mod.HItemID = ClsPub.isLong(tDS.Tables[0].Rows[i]["HItemID"]);
                    mod.HMoney = ClsPub.isDoule(tDS.Tables[0].Rows[i]["HMoney"]);
                    mod.HType = ClsPub.isStrNull(tDS.Tables[0].Rows[i]["HType"]);
                    mod.HRemark = ClsPub.isStrNull(tDS.Tables[0].Rows[i]["HRemark"]);
                    DetailColl.Add(mod);
                   
                }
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
