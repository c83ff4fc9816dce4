/*
 * Looks up one subsidy item in Gy_SubsidyItem by ID or by number and copies the first matching row
 * into the public omodel field. GetInfoByID and GetInfoByNumber each run a Select * query, return
 * false when no row comes back, and otherwise pass the DataSet to GetInfo. GetInfo builds a fresh
 * model from row 0. SQLName holds the default list query, which shows only rows with HStopflag=0,
 * ordered by HItemID.
 */
using System;
using SQLHelper;
using DBUtility;

namespace DAL
{
    /// <summary>
    /// 补贴设置的ERP基本资料
    /// </summary>
    public class ClsGy_SubsidyItem_View : ClsGy_Base_View
    {
        /// <summary>
        /// Replaced only by a successful GetInfo, so a lookup that returns false leaves the
        /// previous item's values in place.
        /// </summary>
        public Model.ClsGy_SubsidyItem_Model omodel = new Model.ClsGy_SubsidyItem_Model();
        private ClsCN oCn = new ClsCN();

        public ClsGy_SubsidyItem_View()
        {
            MvarReportTitle = "补贴设置";
            MvarItemKey = "Gy_SubsidyItem";
            //默认的查询sql
            SQLName = "Select HItemID,HNumber 补贴代码,HName 补贴 from Gy_SubsidyItem where HStopflag=0 Order by HItemID ";
        }
        #region IDisposable 成员
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }
        #endregion 

        public override bool GetInfoByID(long sItemID)
        {
             try
            {
                // The long ID is concatenated inside quotes, so an ID of 5 produces Where
                // HItemID='5'. The execution message goes into the static ClsPub.sExeReturnInfo.
                System.Data.DataSet dS = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID + "'",MvarItemKey, ref Pub_Class.ClsPub.sExeReturnInfo);
                if (dS.Tables[0].Rows.Count == 0)
                    return false;
                else
                    return this.GetInfo(dS);

            }
            catch (Exception ex)
            {
                throw ex;
            }
          
        }

        public override bool GetInfoByNumber(string sNumber)
        {
              try
            {
                // A null number becomes an empty string and single quotes are doubled before the
                // value is put in the literal, so A'1 becomes A''1.
                System.Data.DataSet dS = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + (sNumber ?? "").Replace("'", "''") + "'", MvarItemKey, ref Pub_Class.ClsPub.sExeReturnInfo);
                if (dS.Tables[0].Rows.Count == 0)
                    return false;
                else
                    return this.GetInfo(dS);

            }
            catch (Exception ex)
            {
                throw ex;
            }
            
        }

        public override bool GetInfo(System.Data.DataSet Ds)
        {
            try
            {
                omodel = new Model.ClsGy_SubsidyItem_Model();
                // Only the first row is read even if several match. Each column passes through a
                // ClsPub conversion helper chosen by the model field's type.
                omodel.HItemID = Pub_Class.ClsPub.isLong(Ds.Tables[0].Rows[0]["HItemID"]);
				omodel.HNumber=Pub_Class.ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HNumber"]);
				omodel.HName=Pub_Class.ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HName"]);
				omodel.HShortNumber=Pub_Class.ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HShortNumber"]);
				omodel.HParentID=Pub_Class.ClsPub.isLong(Ds.Tables[0].Rows[0]["HParentID"]);
				omodel.HLevel=Pub_Class.ClsPub.isLong(Ds.Tables[0].Rows[0]["HLevel"]);
				omodel.HEndFlag=Pub_Class.ClsPub.isBool(Ds.Tables[0].Rows[0]["HEndFlag"]);
				omodel.HStopflag=Pub_Class.ClsPub.isBool(Ds.Tables[0].Rows[0]["HStopflag"]);
				omodel.HRemark=Pub_Class.ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HRemark"]);
				omodel.HHelpCode=Pub_Class.ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HHelpCode"]);
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
