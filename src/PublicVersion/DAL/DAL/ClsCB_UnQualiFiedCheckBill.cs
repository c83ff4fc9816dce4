/*
 * Saves, reloads and prices a bill made of one header row in CB_UnQualiFiedCheckBillMain and its
 * detail rows in CB_UnQualiFiedCheckBillSub. The header lives in omodel and the details in
 * DetailColl: callers fill both before AddBill or ModifyBill, and ShowBill fills both from the
 * database. The write methods build SQL text from these objects, pass strings through SqlText, and
 * run every statement in one transaction on oCn. That transaction is committed at the end, or
 * rolled back on any exception, which is then rethrown. GetPriceCostByHMaterID reads material
 * costs from a stored procedure and does not touch omodel or DetailColl.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Linq;
using DBUtility;
using Pub_Class;
using Model;

namespace DAL
{
    /// <summary>
    /// Bill class built on ClsXt_BaseBill, which supplies oCn, BillType, HBillSubType and the
    /// MvarItemKey fields used here.
    /// </summary>
    public class ClsCB_UnQualiFiedCheckBill:ClsXt_BaseBill
    {
        /// <summary>
        /// Header of the bill being added, modified or shown; ShowBill overwrites its fields and
        /// AddBill assigns its HInterID.
        /// </summary>
        public ClsCB_UnQualiFiedCheckBillMain omodel = new ClsCB_UnQualiFiedCheckBillMain();
        /// <summary>
        /// Detail rows of the bill; AddBill and ModifyBill insert one row per element in list
        /// order, and ShowBill clears and refills it.
        /// </summary>
        public List<ClsCB_UnQualiFiedCheckBillSub> DetailColl = new List<ClsCB_UnQualiFiedCheckBillSub>();

        /// <summary>
        /// 构造函数’初始化数据
        /// </summary>
        public ClsCB_UnQualiFiedCheckBill()
        {
            // Table names and bill codes used by the rest of the class: AddBill stores MvarItemKey
            // in HBillType and passes BillType to ClsPub.CreateBillID to get the new key.
            this.MvarItemKeySub = "CB_UnQualiFiedCheckBillSub";
            this.MvarItemKeySub2 = "";
            this.MvarItemKeySub3 = "";
            this.MvarItemKeySub4 = "";
            this.MvarItemKey = "CB_UnQualiFiedCheckBillMain";
            this.MvarReportTitle = "不合格审理单";
            this.BillType = "1823";
            this.HBillSubType = "1823";
        }
        ~ClsCB_UnQualiFiedCheckBill()
        {
            DetailColl = null;
        }

        /// <summary>
        /// Doubles single quotes so a value can sit inside a quoted SQL literal, for example it's
        /// becomes it''s; a null input returns null, which string concatenation turns into an empty
        /// literal ''.
        /// </summary>
        private static string SqlText(string sValue)
        {
            return sValue == null ? null : sValue.Replace("'", "''");
        }

        #region 单据处理

        /// <summary>
        /// Rewrites the bill with key lngBillKey: the header columns are updated in place,
        /// DeleteRelation and base.DeleteBillSub run for the same key, and then every element of
        /// DetailColl is inserted under that key. HMaker and HMakeDate are not touched, while
        /// HUpdater and HUpdateDate take the current user and the server date. All statements share
        /// one transaction, so a failing detail insert rolls back the header update as well.
        /// </summary>
        public override bool ModifyBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                this.oCn.BeginTran();
                string sql = "UpDate CB_UnQualiFiedCheckBillMain set" +
                    "   HBillNo='" + SqlText(omodel.HBillNo) +
                    "',HMaterID=" + omodel.HMaterID.ToString() +
                    ",HGroupID=" + omodel.HGroupID.ToString() +
                    ",HEmpID=" + omodel.HEmpID.ToString() +
                    ",HQty=" + omodel.HQty.ToString() +
                    ",HUnQty=" + omodel.HUnQty.ToString() +
                    ",HProcNo='" + SqlText(omodel.HProcNo) +
                    "',HBatchNo='" + SqlText(omodel.HBatchNo) +
                    "',HType='" + SqlText(omodel.HType) +
                    "',HReason='" + SqlText(omodel.HReason) +
                    "',HReason1='" + SqlText(omodel.HReason1) +
                    "',HDate='" + omodel.HDate +
                    "',HYear='" + omodel.HYear.ToString() +
                    "',HPeriod='" + omodel.HPeriod.ToString() +
                    "',HRemark='" + SqlText(omodel.HRemark) +
                    "',HUpdater='" + SqlText(ClsPub.CurUserName) +
                    "',HUpdateDate='" + ClsPub.GetServerDate(-1) +
                    "' where HInterID=" + lngBillKey.ToString();
                this.oCn.RunProc(sql);
                DeleteRelation(ref sReturn, lngBillKey);
                base.DeleteBillSub(lngBillKey);
                //插入分录
                foreach (ClsCB_UnQualiFiedCheckBillSub omodel in DetailColl)
                {
                    // The loop variable shadows the omodel field, so inside the loop omodel is the
                    // detail row; the key comes from lngBillKey rather than the row's own
                    // HInterID, HEntryID is used as given, and HHSType and HCloseType are written
                    // as 1 or 0.
                    sql = "Insert into CB_UnQualiFiedCheckBillSub  (HInterID,HEntryID,HMaterID,HProcMoney,HQty,HUnQty,HHSMoney,HCJMoney,HSunHao,HUnRate,HCheckItemRemark,HUnQualiFied,HHSType,HCloseMan,HCloseType,HRemark,HSourceInterID,HSourceEntryID,HSourceBillNo,HSourceBillType,HRelationQty,HRelationMoney) values(" +
                          lngBillKey.ToString() + "," + omodel.HEntryID.ToString() + "," +
                          omodel.HMaterID.ToString() + "," + omodel.HProcMoney.ToString() + "," +
                          omodel.HQty.ToString() + "," + omodel.HUnQty.ToString() + "," +
                             omodel.HHSMoney.ToString() + "," + omodel.HCJMoney.ToString() + "," +
                          omodel.HSunHao.ToString() + "," + omodel.HUnRate.ToString() + ",'" +
                          SqlText(omodel.HCheckItemRemark) + "','" + SqlText(omodel.HUnQualiFied) +

                              "'," + Convert.ToString(omodel.HHSType ? 1 : 0) + ",'" +
                              SqlText(omodel.HCloseMan) + "'," + Convert.ToString(omodel.HCloseType ? 1 : 0) + ",'" +
                              SqlText(omodel.HRemark) + "'," +
                          omodel.HSourceInterID.ToString() + "," + omodel.HSourceEntryID.ToString() +
                          ",'" + SqlText(omodel.HSourceBillNo) + "','" + SqlText(omodel.HSourceBillType) + "'," +
                          omodel.HRelationQty.ToString() + "," + omodel.HRelationMoney.ToString() +

                          ") ";
                    this.oCn.RunProc(sql);
                }
                sReturn = "修改单据成功！";
                // Commit happens only after every detail insert has succeeded; if the commit
                // itself throws, the catch replaces sReturn with the exception message.
                this.oCn.Commit();
                return true;
            }
            catch (Exception er)
            {
                // The message is kept in sReturn, the transaction is undone, and the same
                // exception is thrown again, so the caller receives both.
                sReturn = er.Message;
                this.oCn.RollBack();
                throw er;
            }
        }

        /// <summary>
        /// 增加单据模拟提交到数据库
        /// </summary>
        /// <returns></returns>
        public override bool  AddBill(ref string sReturn)
        {
            try
            {
                // The new key is created before the transaction opens and stored in
                // omodel.HInterID, which then becomes the HInterID of the header row and of every
                // detail row below.
                omodel.HInterID=ClsPub.CreateBillID(BillType,ref  ClsPub.sExeReturnInfo);
                this.oCn.BeginTran();
                // HBillType receives MvarItemKey, the header table name, and HMaker and HMakeDate
                // take the current user and the server date; the updater, checker, closer and
                // delete columns are not in the column list.
                string sql = "Insert Into CB_UnQualiFiedCheckBillMain   (HBillType,HInterID,HBillNo,HDate,HYear,HPeriod,HRemark,HMaker,HMakeDate,HMaterID,HGroupID,HEmpID,HProcNo,HQty,HUnQty,HBatchNo,HType,HReason,HReason1)  values('" + this.MvarItemKey + "'," +
                this.omodel.HInterID.ToString() + ",'" + SqlText(this.omodel.HBillNo) + "','" +
                this.omodel.HDate + "'," + omodel.HYear.ToString() + "," + omodel.HPeriod.ToString() + ",'" +
                SqlText(this.omodel.HRemark) + "','" + SqlText(ClsPub.CurUserName) + "','" + ClsPub.GetServerDate(-1) + "'," + omodel.HMaterID.ToString() + "," + omodel.HGroupID.ToString() + "," + omodel.HEmpID.ToString() + ",'" + SqlText(omodel.HProcNo) + "'," + omodel.HQty.ToString() + "," + omodel.HUnQty.ToString() + ",'" + SqlText(omodel.HBatchNo) + "','" + SqlText(omodel.HType) + "','" + SqlText(omodel.HReason) + "','" + SqlText(omodel.HReason1) + "') ";
                this.oCn.RunProc(sql);
                //插入分录
                foreach (ClsCB_UnQualiFiedCheckBillSub omodel in DetailColl)
                {
                    // Same column order as in ModifyBill, but the key is this.omodel.HInterID; the
                    // this. prefix is needed because the loop variable omodel hides the field.
                    sql = "Insert into CB_UnQualiFiedCheckBillSub  (HInterID,HEntryID,HMaterID,HProcMoney,HQty,HUnQty,HHSMoney,HCJMoney,HSunHao,HUnRate,HCheckItemRemark,HUnQualiFied,HHSType,HCloseMan,HCloseType,HRemark,HSourceInterID,HSourceEntryID,HSourceBillNo,HSourceBillType,HRelationQty,HRelationMoney) values(" +
                          this.omodel.HInterID.ToString() + "," + omodel.HEntryID.ToString() + "," +
                          omodel.HMaterID.ToString() + "," + omodel.HProcMoney.ToString() + "," +      
                          omodel.HQty.ToString() + "," + omodel.HUnQty.ToString() + "," +
                             omodel.HHSMoney.ToString() + "," + omodel.HCJMoney.ToString() + "," +
                          omodel.HSunHao.ToString() + "," + omodel.HUnRate.ToString() + ",'" +       
                          SqlText(omodel.HCheckItemRemark) + "','" + SqlText(omodel.HUnQualiFied) +

                              "'," + Convert.ToString(omodel.HHSType ? 1 : 0) + ",'" +
                              SqlText(omodel.HCloseMan) + "'," + Convert.ToString(omodel.HCloseType ? 1 : 0) + ",'" +
                              SqlText(omodel.HRemark) + "'," +
                          omodel.HSourceInterID.ToString() + "," + omodel.HSourceEntryID.ToString() +
                          ",'" + SqlText(omodel.HSourceBillNo) + "','" + SqlText(omodel.HSourceBillType) + "'," +
                          omodel.HRelationQty.ToString() + "," + omodel.HRelationMoney.ToString() +
                          ") ";
                    this.oCn.RunProc(sql);
                 }
                sReturn = "新增单据成功！";
                this.oCn.Commit();
                return true;
            }
            catch (Exception er)
            {
                sReturn = er.Message;
                this.oCn.RollBack();
                throw er;
            }
        }

        #endregion
        /// <summary>
        /// 显示单据
        /// </summary>
        /// <param name="lngBillKey"></param>
        /// <returns></returns>
        public override  bool ShowBill(long lngBillKey, ref string sReturn)
        {
            // Loads the header row with key lngBillKey into omodel, then replaces DetailColl with
            // the matching detail rows. When no header row exists, the method returns false with a
            // message and leaves omodel and DetailColl unchanged. Any exception sets sReturn and
            // is rethrown.
            try
            {
                DataSet Ds = new DataSet();
                Ds = oCn.RunProcReturn("Select * from CB_UnQualiFiedCheckBillMain Where HInterID=" + lngBillKey.ToString(), "CB_UnQualiFiedCheckBillMain");
                if (Ds.Tables[0].Rows.Count == 0)
                {
                    sReturn = "单据未找到！";
                    return false;
                }
                //显示单据信息
                omodel.HInterID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HInterID"].ToString());
                omodel.HBillNo = Ds.Tables[0].Rows[0]["HBillNo"].ToString().Trim();
                // A NULL HDate becomes an empty string, which Convert.ToDateTime rejects by
                // throwing, so such a header ends up in the catch block.
                omodel.HDate = Convert.ToDateTime(Ds.Tables[0].Rows[0]["HDate"].ToString().Trim());
                omodel.HYear = ClsPub.isLong(Ds.Tables[0].Rows[0]["HYear"].ToString());
                omodel.HPeriod = ClsPub.isLong(Ds.Tables[0].Rows[0]["HPeriod"].ToString());
                omodel.HRemark = Ds.Tables[0].Rows[0]["HRemark"].ToString().Trim();
               
                omodel.HMaterID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HMaterID"].ToString());
                omodel.HGroupID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HGroupID"].ToString());
                omodel.HEmpID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HEmpID"].ToString());
                omodel.HProcNo = Ds.Tables[0].Rows[0]["HProcNo"].ToString().Trim();
                omodel.HQty = ClsPub.isDoule(Ds.Tables[0].Rows[0]["HQty"].ToString());
                omodel.HUnQty = ClsPub.isDoule(Ds.Tables[0].Rows[0]["HUnQty"].ToString());
                omodel.HBatchNo = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HBatchNo"].ToString());
                omodel.HType = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HType"].ToString());
                omodel.HReason = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HReason"].ToString());
                omodel.HReason1 = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HReason1"].ToString());

                // Audit fields are copied as trimmed text, so dates keep the string form of the
                // DataRow value rather than being parsed.
                omodel.HMaker = Ds.Tables[0].Rows[0]["HMaker"].ToString().Trim();
                omodel.HMakeDate = Ds.Tables[0].Rows[0]["HMakeDate"].ToString().Trim();
                omodel.HUpDateDate = Ds.Tables[0].Rows[0]["HUpDateDate"].ToString().Trim();
                omodel.HUpDater = Ds.Tables[0].Rows[0]["HUpDater"].ToString().Trim();
                omodel.HCheckDate = Ds.Tables[0].Rows[0]["HCheckDate"].ToString().Trim();
                omodel.HChecker = Ds.Tables[0].Rows[0]["HChecker"].ToString().Trim();
                omodel.HCloseDate = Ds.Tables[0].Rows[0]["HCloseDate"].ToString().Trim();
                omodel.HCloseMan = Ds.Tables[0].Rows[0]["HCloseMan"].ToString().Trim();
                omodel.HDeleteDate = Ds.Tables[0].Rows[0]["HDeleteDate"].ToString().Trim();
                omodel.HDeleteMan = Ds.Tables[0].Rows[0]["HDeleteMan"].ToString().Trim();
                //显示单据分录信息
                Ds = new DataSet();
                Ds = oCn.RunProcReturn("Select * from CB_UnQualiFiedCheckBillSub Where HInterID=" + lngBillKey.ToString(), "CB_UnQualiFiedCheckBillSub");
                // Cleared before filling so rows of a previously shown bill do not remain; a bill
                // without detail rows leaves the list empty.
                DetailColl.Clear();
                for (int r = 0; r < Ds.Tables[0].Rows.Count; r++)
                {
                    ClsCB_UnQualiFiedCheckBillSub omodel = new ClsCB_UnQualiFiedCheckBillSub();
                    omodel.HInterID =ClsPub.isLong( Ds.Tables[0].Rows[r]["HInterID"].ToString());
                    omodel.HEntryID = ClsPub.isLong(Ds.Tables[0].Rows[r]["HEntryID"].ToString());
                    omodel.HMaterID = ClsPub.isLong(Ds.Tables[0].Rows[r]["HMaterID"].ToString());
                    omodel.HProcMoney =  ClsPub.isDoule( Ds.Tables[0].Rows[r]["HProcMoney"].ToString());
                    omodel.HCheckItemRemark = Ds.Tables[0].Rows[r]["HCheckItemRemark"].ToString().Trim();

                    omodel.HUnQualiFied = Ds.Tables[0].Rows[r]["HUnQualiFied"].ToString().Trim();
                    // The direct cast needs a non-NULL bit value; a NULL here, or in HCloseType
                    // below, makes the cast throw and the whole call fail.
                    omodel.HHSType =(bool) Ds.Tables[0].Rows[r]["HHSType"];
                    omodel.HRemark = Ds.Tables[0].Rows[r]["HRemark"].ToString().Trim();
                    omodel.HQty = ClsPub.isDoule(Ds.Tables[0].Rows[r]["HQty"].ToString());
                    omodel.HUnQty = ClsPub.isDoule(Ds.Tables[0].Rows[r]["HUnQty"].ToString());
                    omodel.HHSMoney = ClsPub.isDoule(Ds.Tables[0].Rows[r]["HHSMoney"].ToString());
                    omodel.HCJMoney = ClsPub.isDoule(Ds.Tables[0].Rows[r]["HCJMoney"].ToString());
                    omodel.HSunHao = ClsPub.isDoule(Ds.Tables[0].Rows[r]["HSunHao"].ToString());
                    omodel.HUnRate = ClsPub.isDoule(Ds.Tables[0].Rows[r]["HUnRate"].ToString());
                    omodel.HCloseMan = Ds.Tables[0].Rows[r]["HCloseMan"].ToString().Trim();
                    omodel.HCloseType = (bool)Ds.Tables[0].Rows[r]["HCloseType"];
                    omodel.HSourceInterID = ClsPub.isLong(Ds.Tables[0].Rows[r]["HSourceInterID"].ToString());
                    omodel.HSourceEntryID = ClsPub.isLong(Ds.Tables[0].Rows[r]["HSourceEntryID"].ToString());
                    omodel.HSourceBillType = Ds.Tables[0].Rows[r]["HSourceBillType"].ToString().Trim();
                    omodel.HSourceBillNo = Ds.Tables[0].Rows[r]["HSourceBillNo"].ToString().Trim();
                    omodel.HRelationQty = ClsPub.isDoule(Ds.Tables[0].Rows[r]["HRelationQty"].ToString());
                    omodel.HRelationMoney = ClsPub.isDoule(Ds.Tables[0].Rows[r]["HRelationMoney"].ToString());

                    DetailColl.Add(omodel);
                }
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception er)
            {
                sReturn = er.Message;
                throw er;
            }
        }

        /// <summary>
        /// Runs h_p_CB_GetMaterPriceCost for one material and returns two cost columns of its first
        /// row through CLMoney and SumMoney. With no dataset or no rows, both outputs are set to 0
        /// and the result is false, so callers can tell a missing cost from a real zero.
        /// </summary>
        public bool  GetPriceCostByHMaterID(long HMaterID, ref double CLMoney, ref double SumMoney)
        {
            string sql = "exec h_p_CB_GetMaterPriceCost " + HMaterID.ToString();
            DataSet Ds = oCn.RunProcReturn(sql, "h_p_CB_GetMaterPriceCost");
            if (Ds == null || Ds.Tables[0].Rows.Count == 0)
            {
                CLMoney = 0;
                SumMoney = 0;
                return false;
            }
            else
            {
                // Only the first row is read; any further rows from the procedure are ignored.
                CLMoney = ClsPub.isDoule(Ds.Tables[0].Rows[0]["材料成本"]);
                SumMoney = ClsPub.isDoule(Ds.Tables[0].Rows[0]["料工费"]);
                return true;
            }
        }
    }
}
