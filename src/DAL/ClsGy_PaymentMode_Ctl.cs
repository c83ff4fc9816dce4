/*
 * Saves payment-mode records into Gy_PaymentMode, including their tree position (parent, level,
 * end flag), building SQL text with SqlStr-escaped values. A caller fills oModel, sets HOldNumber
 * before a modify, then calls AddNew or ModifyByID. Each runs inside one transaction on the
 * instance's own connection and rolls back and rethrows on error. Unlike ModifyByID, AddNew
 * neither calls h_p_Gy_UpdateNumber nor reads HOldNumber. HavParentCode checks for another active
 * row with the same number and stores its ID in oModel.
 */
using System;
using System.Data;
using Pub_Class;
using System.Xml.Serialization;
using Model;
using DBUtility;

namespace DAL
{
    /// <summary>
    /// 数据访问类:基础资料项目
    /// </summary>
    public class ClsGy_PaymentMode_Ctl : ClsGy_Base_Ctl
    {
        private SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
        /// <summary>
        /// Old number handed to h_p_Gy_UpdateNumber by ModifyByID; AddNew does not read it.
        /// </summary>
        public string HOldNumber;
        public ClsGy_PaymentMode_Model oModel = new ClsGy_PaymentMode_Model();

      
		public ClsGy_PaymentMode_Ctl()
		{
            MvarItemKey = "Gy_PaymentMode";
            MvarReportTitle = "支付方式";
            // Replaces the model created by the field initializer, so each new instance starts
            // with a blank model.
            oModel = new ClsGy_PaymentMode_Model();
		}

        private static string SqlStr(string sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }

        #region IClsGy_Base_Ctl
        /// <summary>
        /// 增加
        /// </summary>
        /// <returns></returns>
        public override bool AddNew()
        {
            try
            {
                oCn.BeginTran();

                // HItemID is not in the column list. HParentID, HLevel and the 1/0 flags are
                // written as bare numbers from oModel.
                this.oCn.RunProc("Insert into " + MvarItemKey + "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark,HEnglishName) "
                    + " Values('" + SqlStr(this.oModel.HNumber) + "','" + SqlStr(this.oModel.HName) + "','" + SqlStr(this.oModel.HHelpCode) + "','"
                    + SqlStr(this.oModel.HShortNumber) + "'," + this.oModel.HParentID + "," + this.oModel.HLevel + "," + Convert.ToString(this.oModel.HEndFlag ? 1 : 0) + ","
                    + Convert.ToString(this.oModel.HStopflag ? 1 : 0) + ",'" + SqlStr(this.oModel.HRemark) + "','"+ SqlStr(this.oModel .HEnglishName) + "')", ref ClsPub.sExeReturnInfo);
                // After inserting a child, sets HEndflag to 0 on its parent row; if HParentID
                // matches no row, the update changes nothing.
                this.oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + this.oModel.HParentID, ref ClsPub.sExeReturnInfo);

                oCn.Commit();
                return true;
            }
            catch (Exception e)
            {
                this.oCn.RollBack();
                throw (e);
            }
        }

        /// <summary>
        /// 根据ID修改
        /// </summary>
        /// <param name="sItemID"></param>
        /// <returns></returns>
        public override bool ModifyByID(Int64 sItemID)
        {
            try
            {
                oCn.BeginTran();
                // Rewrites every editable column, including HEndflag from oModel, for the row
                // whose HItemID equals sItemID.
                this.oCn.RunProc("Update " + MvarItemKey + " set  HNumber='" + SqlStr(this.oModel.HNumber) + "',HName='" + SqlStr(this.oModel.HName) + "',HShortNumber='"
                    + SqlStr(this.oModel.HShortNumber) + "',HHelpCode='" + SqlStr(this.oModel.HHelpCode) + "',HLevel=" + this.oModel.HLevel + ",HParentID=" + this.oModel.HParentID +
                    ",HEndflag=" + Convert.ToString(this.oModel.HEndFlag ? 1 : 0) + ",HStopflag=" + Convert.ToString(this.oModel.HStopflag ? 1 : 0) +
                    ",HEnglishName='" + SqlStr(this.oModel.HEnglishName) + "',HRemark= '" + SqlStr(this.oModel.HRemark) + "' Where HItemID=" + sItemID, ref ClsPub.sExeReturnInfo);
                //修改代码前缀
                this.oCn.RunProc("exec h_p_Gy_UpdateNumber '" + MvarItemKey + "','" + SqlStr(oModel.HNumber) + ".','" + SqlStr(HOldNumber) + ".'", ref ClsPub.sExeReturnInfo);

                // Clears the parent's HEndflag even when HParentID is unchanged, so repeating the
                // same modify gives the same result.
                this.oCn.RunProc("Update " + MvarItemKey + " set HEndflag=0 where HItemID=" + this.oModel.HParentID, ref ClsPub.sExeReturnInfo);

                oCn.Commit();
                return true;
            }
            catch (Exception e)
            {
                this.oCn.RollBack();
                throw (e);
            }
        }

        #endregion
        /// <summary>
        /// 验证此代码是否是“item_"级别下代码
        /// </summary>
        /// <param name="sCode"></param>
        /// <returns></returns>
        public override bool HavParentCode(string sCode, Int64 sItemID)
        {
            try
            {
                // Matches only active rows with the same number and a different HItemID, so the
                // record being edited never counts as its own duplicate.
                DataSet rds = this.oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + SqlStr(sCode) + "' and HItemID<>" + sItemID, MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (rds.Tables[0].Rows.Count == 0) return false;
                // Stores the first match's ID in oModel.HItemID, replacing whatever the caller had
                // set there.
                oModel.HItemID = Convert.ToInt64(rds.Tables[0].Rows[0]["HItemID"]);
                return true;
            }
            catch (Exception e)
            {
                throw (e);
            }
        }
    }
}
