/*
 * Maintains IC card records (IC卡管理设置) in the Gy_ICCard table. AddNew and ModifyByID write the
 * fields of the public oModel in a transaction on the private connection. HavParentCode checks
 * whether another active card already uses a card number. Sub_ClearCard deletes the rows in
 * Kf_MateOutRequestCardNo that carry the card number of a given card.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Pub_Class;
using Model;
using DBUtility;
namespace DAL
{
	public class ClsGy_ICCard_Ctl:ClsGy_Base_Ctl
	{
		private  SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
		public ClsGy_ICCard_Model oModel = new ClsGy_ICCard_Model();
		public string HOldNumber;

		public ClsGy_ICCard_Ctl()
		{
			MvarItemKey="Gy_ICCard";
			MvarReportTitle="IC卡管理设置";
			oModel = new ClsGy_ICCard_Model();
		}


        public override bool AddNew()
        {
            try
            {
                oCn.BeginTran();

                // HCardID, HEmpID and HK3UserID go in unquoted as numbers, HMakeDate is converted
                // to text and quoted, and HStopflag is stored as 1 or 0. The insert is the only
                // statement in the transaction.
                oCn.RunProc("Insert into " + MvarItemKey + "  (HCardNo,HCardID,HEmpID,HMaker,HCardType,HK3UserID,HMakeDate,HStopflag,HRemark)  Values('" +
                    EscapeQuote(oModel.HCardNo) + "'," +
                    oModel.HCardID.ToString() + "," +
                    oModel.HEmpID.ToString() + ",'" +
                    EscapeQuote(oModel.HMaker) + "','" +
                    EscapeQuote(oModel.HCardType) + "'," +
                    oModel.HK3UserID.ToString() + ",'" +
                    EscapeQuote(oModel.HMakeDate.ToString()) + "'," +
                    Convert.ToString(oModel.HStopflag==true?1:0)+",'"+
                    EscapeQuote(oModel.HRemark) + "')", ref Pub_Class.ClsPub.sExeReturnInfo);

                oCn.Commit();
                return true;
            }
            catch (Exception err)
            {
                oCn.RollBack();
                throw (err);
            }
        }


        /// <summary>
        /// Overwrites all columns of the row whose HItemID is sItemID, including HMaker and
        /// HMakeDate. Unlike the company setting, there is no parent or number-update step.
        /// </summary>
        public override bool ModifyByID(Int64 sItemID)
        {
            try
            {
                oCn.BeginTran();

                oCn.RunProc("Update " + MvarItemKey + " set " +
                    " HCardNo='" + EscapeQuote(oModel.HCardNo) + "',"+
                    "HCardID=" + oModel.HCardID + "," +
                    "HEmpID=" + oModel.HEmpID + "," +
                    "HK3UserID=" + oModel.HK3UserID + "," +
                    "HMaker='" + EscapeQuote(oModel.HMaker) + "'," +
                    "HCardType='" + EscapeQuote(oModel.HCardType) + "'," +
                    "HMakeDate='" + EscapeQuote(oModel.HMakeDate) + "'," +
                    "HStopflag=" + Convert.ToString(oModel.HStopflag == true ? 1 : 0) + "," +
                    "HRemark= '" + EscapeQuote(oModel.HRemark) + "' Where HItemID=" + sItemID, ref Pub_Class.ClsPub.sExeReturnInfo);
             
                oCn.Commit();
                return true;
            }
            catch (Exception err)
            {
                oCn.RollBack();
                throw (err);
            }
        }


        /// <summary>
        /// Same duplicate check as the other setting controllers, but keyed by HCardNo. When a
        /// match is found, its HItemID is written into oModel.HItemID.
        /// </summary>
        public override bool HavParentCode(string sCode, Int64 sItemID)
        {
            try
            {
                DataSet rsTmp = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HCardNo='" + EscapeQuote(sCode) + "' and HItemID<>" + sItemID, MvarItemKey, ref Pub_Class.ClsPub.sExeReturnInfo);
                if (rsTmp.Tables[0].Rows.Count == 0) return false;
                oModel.HItemID = Convert.ToInt64(rsTmp.Tables[0].Rows[0]["HItemID"]);
                return true;
            }
            catch (Exception er)
            {
                throw (er);
            }
        }


        /// <summary>
        /// Finds the card with HItemID sItemID and deletes every Kf_MateOutRequestCardNo row whose
        /// HCardNo equals that card's number. No transaction is opened, so the delete stands on its
        /// own. The method returns true whenever no exception occurs, including when no rows
        /// matched.
        /// </summary>
        public bool Sub_ClearCard(Int64 sItemID)
        {
            try
            {
                oCn.RunProc("delete a from Kf_MateOutRequestCardNo a inner join Gy_ICCard b on   a.HCardNo=b.HCardNo Where b.HItemID='" + sItemID + "'", ref Pub_Class.ClsPub.sExeReturnInfo);

                return true;
            }
            catch (Exception er)
            {
                throw (er);
            }
        }

        /// <summary>
        /// Doubles single quotes so each value stays inside its quoted SQL literal; a null value
        /// gives an empty string.
        /// </summary>
        private static string EscapeQuote(object value)
        {
            return Convert.ToString(value).Replace("'", "''");
        }
	}
}
