/*
 * Loads one Gy_DuSubsidyItem record into omodel, looked up by item ID or by number. Each lookup
 * runs a Select * query on the class's ClsCN connection and returns false when nothing matches.
 * Otherwise GetInfo builds a new model from the first row. It maps the common columns and then a
 * second block of columns specific to this table, and it converts every value through the ClsPub
 * helpers instead of direct casts. The constructor sets the report title, the table key and a list
 * query of rows with HStopflag=0.
 */
using System;
using System.Data;
using SQLHelper;
using DBUtility;
using Pub_Class;
using Model;

namespace DAL
{
    public class ClsGy_DuSubsidyItem_View : ClsGy_Base_View 
    {
       /// <summary>
       /// Replaced by a new instance on each successful GetInfo call, so it always reflects the
       /// last record that was read.
       /// </summary>
       public Model.ClsGy_DuSubsidyItem_Model omodel = new ClsGy_DuSubsidyItem_Model();
       SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
       public ClsGy_DuSubsidyItem_View()
        {
            
             MvarReportTitle = "扣补资料设置";
             MvarItemKey = "Gy_DuSubsidyItem";
             SQLName = "Select HItemID,HNumber 扣补资料代码,HName 扣补资料 from Gy_DuSubsidyItem where HStopflag=0 Order by HItemID ";
         }

        public void Dispose()
         {
             GC.SuppressFinalize(this);
         }

        /// <summary>
        /// Doubles single quotes and maps null to an empty string before the value is placed inside
        /// a quoted literal; for example A'B becomes A''B.
        /// </summary>
        private static String SqlText(String sValue)
        {
            return sValue == null ? "" : sValue.Replace("'", "''");
        }
        
        public override Boolean GetInfoByID(long sItemID)
         {
             try
             {
                 DataSet tmpDs = new DataSet();
                 // An ID of 12 produces Where HItemID='12'. An empty result returns false before
                 // GetInfo runs, so the previous omodel stays in place.
                 tmpDs = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HItemID='" + sItemID + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                 if (tmpDs.Tables[0].Rows.Count == 0) return false;
                 return GetInfo(tmpDs);
                }
            catch (Exception Ex)
             {
                 throw Ex;
            }  
        }
        public override Boolean GetInfoByNumber(String sNumber)
         {
             try
             {
                  DataSet tmpDs = new DataSet();
                  // The number is passed through SqlText first, so a quote in it stays part of the
                  // literal.
                  tmpDs = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + SqlText(sNumber) + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                 if (tmpDs.Tables[0].Rows.Count == 0) return false;
                 return GetInfo(tmpDs);
             }
            catch (Exception Ex)
             {
                 throw Ex;
             }  
         }

        public override Boolean GetInfo(DataSet Ds)
        {
            try
            {
                // Any value left from an earlier record is discarded because a new model is built
                // before row 0 of table 0 is read.
                omodel = new ClsGy_DuSubsidyItem_Model();
                //基类属性
                omodel.HItemID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HItemID"]);
                omodel.HNumber = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HNumber"]);
                omodel.HName = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HName"]);
                omodel.HShortNumber = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HShortNumber"]);
                omodel.HParentID = ClsPub.isLong(Ds.Tables[0].Rows[0]["HParentID"]);
                omodel.HLevel = ClsPub.isLong(Ds.Tables[0].Rows[0]["HLevel"]);
                omodel.HEndFlag = ClsPub.isBool(Ds.Tables[0].Rows[0]["HEndFlag"]);
                omodel.HStopflag = ClsPub.isBool(Ds.Tables[0].Rows[0]["HStopflag"]);
                omodel.HRemark = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HRemark"]);
                omodel.HHelpCode = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HHelpCode"]);

                // The columns from HSno onward belong only to this table. Every column named here
                // must exist in the result, because the DataRow indexer throws on an unknown
                // column name and the error is rethrown.
                omodel.HSno = ClsPub.isLong(Ds.Tables[0].Rows[0]["HSno"]);
                omodel.HType = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HType"]);
                omodel.HCaption = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HCaption"]);
                omodel.HSQLColumnName = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HSQLColumnName"]);
                omodel.HDataType = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HDataType"]);
                omodel.HDefaultValue = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HDefaultValue"]);
                // HLength is the only field converted with isInt. The other numeric fields use
                // isLong.
                omodel.HLength = ClsPub.isInt(Ds.Tables[0].Rows[0]["HLength"]);
                omodel.HSys = ClsPub.isBool(Ds.Tables[0].Rows[0]["HSys"]);
                omodel.HSearch = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HSearch"]);
                omodel.HMustSave = ClsPub.isBool(Ds.Tables[0].Rows[0]["HMustSave"]);
                omodel.HSearchTable = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HSearchTable"]);
                omodel.HTable = ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HTable"]);

                return true;
            }
            catch (Exception Ex)
            {
                throw Ex;
            }
        }

    }

}
