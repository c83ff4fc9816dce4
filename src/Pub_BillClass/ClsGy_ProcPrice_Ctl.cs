/*
 * Keeps process piece-rate price rows in Gy_ProcPrice, with DetailColl as the in-memory list that
 * is written out or filled in. AddNew inserts one row per DetailColl entry. ModifyByID calls the
 * inherited DeleteByID for the key and then inserts DetailColl again, all between BeginTran and
 * Commit. ShowBill fills DetailColl from rows with a given HItemID. CheckBill and AbandonCheck set
 * or clear the checker fields. LoadProcPrice returns a current, checked price for a material,
 * process and source. Most methods report errors through sReturn and a false result, while AddNew
 * and ModifyByID roll back and rethrow.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Pub_Class;
using SQLHelper;
using DBUtility;
using Pub_Control;
using Model;

namespace DAL
{
	/// <summary>
	/// 工序工价资料
	/// </summary>
	public class ClsGy_ProcPrice_Ctl:ClsGy_Base_Ctl
	{
		/// <summary>
		/// Shared connection; every method here casts it to ClsSqlHelper.
		/// </summary>
		private SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
		/// <summary>
		/// Holds the rows for AddNew and ModifyByID, and receives the rows loaded by ShowBill.
		/// </summary>
		public List<ClsGy_ProcPrice_Model> DetailColl = new List<ClsGy_ProcPrice_Model>();

		public ClsGy_ProcPrice_Ctl()
		{
			MvarItemKey = "Gy_ProcPrice";
			MvarReportTitle = "工序工价资料";
		}

        private static string SqlText(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        /// <summary>
        /// Clears HChecker and HCheckDate for the row. This is the reverse of CheckBill, except
        /// that it does not run the stop-flag procedure. Errors are turned into sReturn and false
        /// rather than thrown.
        /// </summary>
        public bool AbandonCheck(long lngBillKey, ref string sReturn)
        {
            try
            {
                ((ClsSqlHelper)oCn).RunProc(" Update Gy_ProcPrice set HChecker='',HCheckDate=null Where HItemID=" + lngBillKey.ToString());
                sReturn = "";
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Writes HStopflag 0, the current user name and the server date from
        /// ClsPub.GetServerDate(-1), then runs h_p_Gy_ProcPriceStopflag with the same key. The
        /// update runs first, so the procedure sees the row already checked.
        /// </summary>
        public bool CheckBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                ((ClsSqlHelper)oCn).RunProc(" Update Gy_ProcPrice set HStopflag=0,HChecker='" + SqlText(ClsPub.CurUserName) + "',HCheckDate='" + ClsPub.GetServerDate(-1) + "' Where HItemID=" + lngBillKey.ToString());
                ((ClsSqlHelper)oCn).RunProc(" exec h_p_Gy_ProcPriceStopflag   " + lngBillKey.ToString());
                sReturn = "";
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Writes every DetailColl entry in one transaction; an empty list commits with no inserts
        /// and still returns true. Dates are formatted with ToShortDateString, so their text
        /// follows the current culture. Booleans are stored as 1 or 0, and HMakeDate is stored as
        /// it is held, as text.
        /// </summary>
        public override bool AddNew()
        {

            try
            {
                ((ClsSqlHelper)oCn).BeginTran();

                foreach (ClsGy_ProcPrice_Model oResult in DetailColl)
                {
                    ((ClsSqlHelper)oCn).RunProc("Insert into Gy_ProcPrice  (HMaterID,HProcID,HSourceID,HBeginDate,HEndDate,HCostFlag,HFlowFlag,HPayFlag,HDeptID,HPrice,HStopflag,HRemark,HMaker,HMakeDate) " +
                           "values(" + oResult.HMaterID + "," + oResult.HProcID + "," + oResult.HSourceID + ",'" + oResult.HBeginDate.ToShortDateString() + "','" + oResult.HEndDate.ToShortDateString() + "'," + Convert.ToInt32(oResult.HCostFlag ? 1 : 0) + "," + Convert.ToInt32(oResult.HFlowFlag ? 1 : 0) + "," + Convert.ToInt32(oResult.HPayFlag ? 1 : 0) + "," + oResult.HDeptID + "," + oResult.HPrice + "," + Convert.ToInt32(oResult.HStopflag ? 1 : 0) + ",'" + SqlText(oResult.HRemark) + "','" + SqlText(oResult.HMaker) + "','" + SqlText(oResult.HMakeDate) + "') ");
                }
                ((ClsSqlHelper)oCn).Commit();

                return true;
            }
            catch (Exception ex)
            {
                ((ClsSqlHelper)oCn).RollBack();
                throw (ex);
            }

        }


        /// <summary>
        /// Calls DeleteByID for the key and then inserts the whole of DetailColl, so the list must
        /// already hold the complete new set of rows.
        /// </summary>
        public override bool ModifyByID(long sItemID)
        {
            try
            {
                ((ClsSqlHelper)oCn).BeginTran();
                DeleteByID(sItemID);

                foreach (ClsGy_ProcPrice_Model oResult in DetailColl)
                {
                    ((ClsSqlHelper)oCn).RunProc("Insert into Gy_ProcPrice  (HMaterID,HProcID,HSourceID,HBeginDate,HEndDate,HCostFlag,HFlowFlag,HPayFlag,HDeptID,HPrice,HStopflag,HRemark,HMaker,HMakeDate) " +
                           "values(" + oResult.HMaterID + "," + oResult.HProcID + "," + oResult.HSourceID + ",'" + oResult.HBeginDate.ToShortDateString() + "','" + oResult.HEndDate.ToShortDateString() + "'," + Convert.ToInt32(oResult.HCostFlag ? 1 : 0) + "," + Convert.ToInt32(oResult.HFlowFlag ? 1 : 0) + "," + Convert.ToInt32(oResult.HPayFlag ? 1 : 0) + "," + oResult.HDeptID + "," + oResult.HPrice + "," + Convert.ToInt32(oResult.HStopflag ? 1 : 0) + ",'" + SqlText(oResult.HRemark) + "','" + SqlText(oResult.HMaker) + "','" + SqlText(oResult.HMakeDate) + "') ");
                }
                ((ClsSqlHelper)oCn).Commit();

                return true;
            }
            catch (Exception ex)
            {
                ((ClsSqlHelper)oCn).RollBack();
                throw (ex);
            }

        }

        /// <summary>
        /// Clears DetailColl before loading, so repeated calls replace the list rather than add to
        /// it. No matching rows leaves an empty list and still returns true.
        /// </summary>
        public  bool ShowBill(long lngBillKey, ref string sReturn)
        {
            try
            {
                DataSet MyDataSet = new DataSet();
                MyDataSet = ((ClsSqlHelper)oCn).RunProcReturn("Select * from Gy_ProcPrice Where HitemID=" + lngBillKey.ToString(), "Gy_ProcPrice");

                DetailColl.Clear();
                for (int i = 0; i < MyDataSet.Tables[0].Rows.Count; i++)
                {
                    ClsGy_ProcPrice_Model oResult = new ClsGy_ProcPrice_Model();
                    oResult.HMaterID = ClsPub.isLong(MyDataSet.Tables[0].Rows[i]["HMaterID"]);
                    oResult.HProcID = ClsPub.isLong(MyDataSet.Tables[0].Rows[i]["HProcID"]);
                    oResult.HSourceID = ClsPub.isLong(MyDataSet.Tables[0].Rows[i]["HSourceID"]);
                    oResult.HDeptID = ClsPub.isLong(MyDataSet.Tables[0].Rows[i]["HDeptID"]);
                    // The flag columns are cast straight to bool, so a null value throws; that
                    // error ends up in sReturn with a false result.
                    oResult.HCostFlag = (bool)(MyDataSet.Tables[0].Rows[i]["HCostFlag"]);
                    oResult.HFlowFlag = (bool)(MyDataSet.Tables[0].Rows[i]["HFlowFlag"]);
                    oResult.HPayFlag = (bool)(MyDataSet.Tables[0].Rows[i]["HPayFlag"]);
                    oResult.HBeginDate = ClsPub.isDate(MyDataSet.Tables[0].Rows[i]["HBeginDate"]);
                    oResult.HEndDate = ClsPub.isDate(MyDataSet.Tables[0].Rows[i]["HEndDate"]);
                    oResult.HRemark = ClsPub.isStrNull(MyDataSet.Tables[0].Rows[i]["HRemark"]);

                    // HPrice is read as double, while the fixed, bad and waste prices below are
                    // read as single.
                    oResult.HPrice = ClsPub.isDoule(MyDataSet.Tables[0].Rows[i]["HPrice"]);
                    oResult.HMaker = ClsPub.isStrNull(MyDataSet.Tables[0].Rows[i]["HMaker"]);
                    oResult.HMakeDate = ClsPub.isStrNull(MyDataSet.Tables[0].Rows[i]["HMakeDate"]);
                    oResult.HChecker = ClsPub.isStrNull(MyDataSet.Tables[0].Rows[i]["HChecker"]);
                    oResult.HCheckDate = ClsPub.isStrNull(MyDataSet.Tables[0].Rows[i]["HCheckDate"]);
                    oResult.HSourceID = ClsPub.isLong(MyDataSet.Tables[0].Rows[i]["HSourceID"]);
                    oResult.HFixPrice = ClsPub.isSingle(MyDataSet.Tables[0].Rows[i]["HFixPrice"]);
                    oResult.HBadPrice = ClsPub.isSingle(MyDataSet.Tables[0].Rows[i]["HBadPrice"]);
                    oResult.HWasterPrice = ClsPub.isSingle(MyDataSet.Tables[0].Rows[i]["HWasterPrice"]);
                    DetailColl.Add(oResult);
                }

                sReturn = "显示单据成功！";
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                return false;
            }
        }

        /// <summary>
        /// Sets HPrice on the rows with this HItemID inside a transaction. On failure it rolls back
        /// and reports the message instead of throwing.
        /// </summary>
        public bool BatchModifyBill(long lngBillKey,  double sPrice, ref string sReturn)
        {
            try
            {
                ((ClsSqlHelper)oCn).BeginTran();
                ((ClsSqlHelper)oCn).RunProc(" Update Gy_ProcPrice set HPrice=" + sPrice.ToString() + "  Where HItemID=" + lngBillKey.ToString());
               
                sReturn = "修改单据成功！";
                ((ClsSqlHelper)oCn).Commit();
                return true;
            }
            catch (Exception ex)
            {
                sReturn = ex.Message;
                ((ClsSqlHelper)oCn).RollBack();
                return false;
            }
        }
        public string HOldNumber;

        public double LoadProcPrice(long sMaterID,long sProcID,long sSourceID,bool b)
        {
            // b chooses the column: true reads the piece rate HPrice, false reads the fixed rate
            // HFixPrice.
            double aa=0;   //b==true表示取计件工价，否则取固定工价
            try
            {
                DataSet MyDataSet = new DataSet();
                // Only rows that are not stopped, that have a non-empty checker and whose HEndDate
                // is today or later qualify. Style 120 turns today into yyyy-mm-dd text for that
                // comparison. The first returned row is used.
                MyDataSet = ((ClsSqlHelper)oCn).RunProcReturn("Select top 1 * from Gy_ProcPrice Where HStopflag=0 and HEndDate>=convert(varchar(10),Getdate(),120)  and HChecker<>''  and HMaterID=" + sMaterID.ToString() + " and HProcID=" + sProcID.ToString() + " and HSourceID=" + sSourceID.ToString(), "Gy_ProcPrice");
                if (MyDataSet == null)
                    return 0;
                if(b)
                {
                    aa = ClsPub.isDoule(MyDataSet.Tables[0].Rows[0]["HPrice"]);
                }
                else
                {
                    aa = ClsPub.isDoule(MyDataSet.Tables[0].Rows[0]["HFixPrice"]);
                }
                return aa;
            }
            catch (Exception ex)
            {
                // Any failure, including no matching row (Rows[0] then throws), makes the result
                // 0.
                return 0;
            }
        }
	}
}
