/*
 * Maintains rows of the Gy_SMCMaterRelation table, each pairing a material ID with an SMC material
 * ID over a begin and end date, with check and uncheck steps. DetailColl is the shared working
 * list. ShowBill fills it from the rows whose HItemID matches a key, and AddNew and ModifyByID
 * insert every entry of it inside a transaction. ModifyByID calls DeleteByID for the key before
 * reinserting, so callers should load or build the complete list first. CheckBill, AbandonCheck
 * and BatchModifyBill update columns by HItemID and report errors through sReturn instead of
 * throwing. GetMatePriceByCus reads a price from a stored procedure and falls back to 0 on any
 * failure.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Windows.Forms;
using Pub_Class;
using Pub_Control;
using Model;
using SQLHelper;

namespace DAL
{
    public class ClsGy_SMCMaterRelation_Ctl:DBUtility.ClsGy_Base_Ctl
    {
        ClsCN oCn = new ClsCN();
        public List<Model.ClsGy_SMCMaterRelation_Model> DetailColl = new List<Model.ClsGy_SMCMaterRelation_Model>();
        public string  HOldNumber;
        #region 构造函数
        public ClsGy_SMCMaterRelation_Ctl()
            : base()
        {
            MvarItemKey = "Gy_SMCMaterRelation";
            MvarReportTitle = "SMC对照表设置";
        }
        #endregion
        /// <summary>
        /// SQL文本转义
        /// </summary>
        private static string SqlStr(string sValue)
        {
            // Doubles single quotes so the text can sit inside a quoted SQL literal, turning
            // O'Neil into O''Neil; null becomes an empty string.
            return sValue == null ? "" : sValue.Replace("'", "''");
        }
        #region 审核
        /// <summary>
        /// 放弃审核
        /// </summary>
        /// <param name="lngBillKey">单据KEY</param>
        /// <param name="sReturn">返回信息</param>
        /// <returns></returns>
        public bool AbandonCheck(long lngBillKey, ref string sReturn)
        {
            try
            {
                // Setting HChecker to an empty string and HCheckDate to NULL marks every row with
                // this HItemID as unchecked. An exception becomes a false return with its message
                // in sReturn.
                oCn.RunProc(" Update Gy_SMCMaterRelation set HChecker='',HCheckDate=null Where HItemID=" + lngBillKey.ToString());
                sReturn = "";
                return true;
            }
            catch (Exception E)
            {
                sReturn = E.Message;
                return false;
            }
        }
        /// <summary>
        /// 审核单据
        /// </summary>
        /// <param name="lngBillKey">单据KEY</param>
        /// <param name="sReturn">返回信息</param>
        /// <returns></returns>
        public bool CheckBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                // Checking also resets HUsed to 0 and stamps ClsPub.CurUserName and the value from
                // ClsPub.GetServerDate on every row with the key. The user name is escaped; the
                // date is inserted as returned.
                oCn.RunProc(" Update Gy_SMCMaterRelation set HUsed=0,HChecker='" + SqlStr(ClsPub.CurUserName) + "',HCheckDate='" + ClsPub.GetServerDate() + "' Where HItemID=" + lngBillKey.ToString());
                sReturn = "";
                return true;
            }
            catch (Exception E)
            {
                sReturn = E.Message;
                return false ;
            }
        }
        #endregion
        #region 新增单据
        /// <summary>
        /// 新增单据
        /// </summary>
        /// <returns></returns>
        public override bool AddNew()
        {
            try
            {
                // All inserts share one transaction, so a failure on any entry rolls back the
                // entries already inserted. An empty DetailColl inserts nothing and still commits
                // and returns true.
                oCn.BeginTran();
                //插入数据行
                foreach (Model.ClsGy_SMCMaterRelation_Model  Detailomodel in DetailColl)
                {
                    // HUsed is written as 1 or 0. The three date fields go into quoted literals in
                    // their default string form without escaping, so their text must be a format
                    // the database accepts. Remark and maker are escaped.
                    oCn.RunProc("Insert into Gy_SMCMaterRelation " +
                      " (HInterID,HEntryID,HMaterID,HSMCMaterID,HBeginDate,HEndDate,HUsed,HRemark,HMaker,HMakeDate) " +
                      " values(" + Detailomodel.HInterID.ToString() + "," + Detailomodel.HEntryID.ToString() + "," +
                      Detailomodel.HMaterID.ToString() + "," + Detailomodel.HSMCMaterID.ToString() + ",'" + Detailomodel.HBeginDate + "','" + Detailomodel.HEndDate
                      + "'," + Convert .ToString (Detailomodel .HUsed?1:0) + ",'" + SqlStr(Detailomodel.HRemark) + "','" + SqlStr(Detailomodel.HMaker) + "','" + Detailomodel.HMakeDate + "') ");
                }
                oCn.Commit();
                return true;
            }
            catch (Exception E)
            {
                oCn.RollBack();
                throw E;
            }
        }
    #endregion
        #region 修改单据
        /// <summary>
        /// 修改单据
        /// </summary>
        /// <returns></returns>
        public override bool ModifyByID(long sItemID)
        {
            try
            {
                // DeleteByID runs before the inserts and after BeginTran, and the inserts use the
                // same column list as AddNew.
                oCn.BeginTran();
                //先删除
                this.DeleteByID(sItemID);
                //插入数据行
                foreach (Model.ClsGy_SMCMaterRelation_Model Detailomodel in DetailColl)
                {
                    oCn.RunProc("Insert into Gy_SMCMaterRelation " +
                     " (HInterID,HEntryID,HMaterID,HSMCMaterID,HBeginDate,HEndDate,HUsed,HRemark,HMaker,HMakeDate) " +
                     " values(" + Detailomodel.HInterID.ToString() + "," + Detailomodel.HEntryID.ToString() + "," +
                     Detailomodel.HMaterID.ToString() + "," + Detailomodel.HSMCMaterID.ToString() + ",'" + Detailomodel.HBeginDate + "','" + Detailomodel.HEndDate
                     + "'," + Convert.ToString(Detailomodel.HUsed?1:0) + ",'" + SqlStr(Detailomodel.HRemark) + "','" + SqlStr(Detailomodel.HMaker) + "','" + Detailomodel.HMakeDate + "') ");
                }
                oCn.Commit();
                return true;
            }
            catch (Exception E)
            {
                oCn.RollBack();
                throw E;
            }
        }
        #endregion
        #region 显示单据
        /// <summary>
        /// 显示单据
        /// </summary>
        /// <param name="lngBillKey"></param>
        /// <param name="sReturn"></param>
        /// <returns></returns>
        public bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                //取主表信息
                System.Data.DataSet Dds = new System.Data.DataSet();
                // Rows are selected by HItemID, but each loaded entry keeps its own HInterID and
                // HEntryID. A key with no rows leaves DetailColl empty and still returns true.
                Dds = oCn.RunProcReturn("Select * from Gy_SMCMaterRelation Where HitemID=" + lngBillKey.ToString(), "Gy_SMCMaterRelation");
                //单据子表
                DetailColl.Clear();
                for (int i = 0; i < Dds.Tables[0].Rows.Count; i++)
                {
                    Model.ClsGy_SMCMaterRelation_Model omodel = new Model.ClsGy_SMCMaterRelation_Model();
                    // Each value goes through ToString before isLong, so a NULL column reaches
                    // isLong as an empty string.
                    omodel.HInterID = ClsPub.isLong(Dds.Tables[0].Rows[i]["HInterID"].ToString());
                    omodel.HEntryID = ClsPub.isLong(Dds.Tables[0].Rows[i]["HEntryID"].ToString());
                    omodel.HMaterID = ClsPub.isLong(Dds.Tables[0].Rows[i]["HMaterID"].ToString());
                    omodel.HSMCMaterID = ClsPub.isLong(Dds.Tables[0].Rows[i]["HSMCMaterID"].ToString());
                    // HRemark and HChecker are trimmed, while HMaker is copied untrimmed.
                    omodel.HRemark  = Dds.Tables[0].Rows[i]["HRemark"].ToString().Trim();
                    omodel.HMaker = Dds.Tables[0].Rows[i]["HMaker"].ToString();
                    omodel.HMakeDate = ClsPub.isDate(Dds.Tables[0].Rows[i]["HMakeDate"]);
                    omodel.HBeginDate = ClsPub.isDate(Dds.Tables[0].Rows[i]["HBeginDate"]);
                    omodel.HEndDate = ClsPub.isDate(Dds.Tables[0].Rows[i]["HEndDate"]);
                    omodel.HChecker = Dds.Tables[0].Rows[i]["HChecker"].ToString().Trim();
                    omodel.HCheckDate  = ClsPub.isDate(Dds.Tables[0].Rows[i]["HCheckDate"]);
                    DetailColl.Add(omodel);
                }
                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception E)
            {
                sReturn = E.Message;
                return false;
            }
        }
        #endregion
        #region 批量改单价
        /// <summary>
        /// 批量修改信息
        /// </summary>
        /// <param name="lngBillKey">单据KEY</param>
        /// <param name="sPrice">单价</param>
        /// <param name="sReturn">返回信息</param>
        /// <returns></returns>
        public bool BatchModifyBill(long lngBillKey, double sPrice, ref string sReturn)
        {
            try
            {
                oCn.BeginTran(); 
                // Sets the same HPrice on every row with the key. sReturn is assigned before
                // Commit, so if Commit throws, the catch overwrites it with the error message.
                oCn.RunProc(" Update Gy_SMCMaterRelation set HPrice=" + sPrice.ToString() + "  Where HItemID=" + lngBillKey.ToString());
                sReturn = "修改单据成功！";
                oCn.Commit(); 
                return true;
            }
            catch (Exception E)
            {
                sReturn = E.Message;
                oCn.RollBack (); 
                return false;
            }
        }
        public double GetMatePriceByCus(long HMaterID, long HCusID)
        {
            try
            {
                System.Data.DataSet Dds = new System.Data.DataSet();
                // Calls h_p_Gy_GetMatePrice_Cus with the material and customer IDs. The price is
                // taken from the 单价 column of the first returned row.
                Dds = oCn.RunProcReturn("exec  h_p_Gy_GetMatePrice_Cus " + HMaterID.ToString() + "," + HCusID.ToString(), "gy_czygl");
                double sPrice = ClsPub.isDoule(Dds.Tables[0].Rows[0]["单价"]);
                return sPrice;
            }
            catch (Exception )
            {
                // Any error, including an empty result that has no row 0, yields 0, so callers
                // cannot tell a zero price from a failed lookup.
                return 0;
            }
        }
        #endregion
    }
}
