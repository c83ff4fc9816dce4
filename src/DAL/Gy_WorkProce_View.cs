/*
 * Loads single records from the table named by MvarItemKey into omodel, by ID or by number. Each
 * lookup returns false on an empty result and otherwise calls GetInfo, which builds a new model
 * from the first row. The constructor sets up a full list query over non-stopped rows. It also
 * sets split select/where/order fragments for a drop-down limited to 30 rows and ordered by
 * number.
 */
using System;
using SQLHelper;
using Pub_Class;
using DBUtility;
using System.Windows.Forms;
using System.Data;
using Model;

namespace DAL
{
    /// <summary>
    ///Gy_WorkProceView  加工程序设置
    /// </summary>
    public class ClsGy_WorkProce_View  : ClsGy_Base_View
    {
        /// <summary>
        /// Each lookup runs through this helper and gets its own DataSet back.
        /// </summary>
        ClsCN ocn = new ClsCN();
        public ClsGy_WorkProce_Model omodel = new ClsGy_WorkProce_Model();  
        public ClsGy_WorkProce_View()
        {
                MvarReportTitle = "加工程序设置";
                MvarItemKey = "Gy_WorkProce";
                // Lists only non-stopped rows, in HItemID order, with aliased number and name
                // columns.
                SQLName = "Select HItemID,HNumber 加工程序代码,HName 加工程序 from Gy_WorkProce where HStopflag=0 Order by HItemID ";
                // Capped at 30 rows; the where and order fragments are stored separately, each
                // starting with spaces.
                SQLNameForDown = " Select top 30 HItemID,HNumber 加工程序代码,HName 加工程序 from Gy_WorkProce ";
                SQLOrderForDown = "  Order by HNumber ";
                SQLWhereForDown = "  where HStopflag=0  ";
        }

        public   void Dispose()
		{
			GC.SuppressFinalize(this);
		}

        private static string SqlText(string sValue)
        {
            // Doubles quotes, so AB'1 becomes 'AB''1' in the WHERE text; null yields an empty
            // literal.
            return sValue == null ? null : sValue.Replace("'", "''");
        }

        public override bool GetInfoByID(long sItemID)
        {
            try
            {

               DataSet Ds = ocn.RunProcReturn("Select * from " + MvarItemKey
               + " Where HItemID='" + sItemID + "'", MvarItemKey, ref Pub_Class.ClsPub.sExeReturnInfo);
                // Returning false here keeps GetInfo from reading row 0 of an empty table.
                if (Ds.Tables[0].Rows.Count == 0) return false;

              return  GetInfo(Ds);

            }
            catch (Exception er)
            {

                throw er;
            }
        }
        public override bool GetInfoByNumber(string sNumber)
        {
            try
            {

                DataSet Ds = ocn.RunProcReturn("Select * from " + MvarItemKey
                    + " Where HNumber='" + SqlText(sNumber) + "'", MvarItemKey, ref Pub_Class.ClsPub.sExeReturnInfo);
                if (Ds.Tables[0].Rows.Count == 0) return false;

                return GetInfo(Ds);

            }
            catch (Exception er)
            {

                throw er;
            }
        }
        public  override bool GetInfo(DataSet Ds)
        {
            try
            {
              
                    // Replaces omodel with a new instance, so values from a previous load never
                    // carry over.
                    omodel = new ClsGy_WorkProce_Model();
           
                    omodel.HItemID = Pub_Class.ClsPub.isLong(Ds.Tables[0].Rows[0]["HItemID"]);
                    omodel.HNumber =  Pub_Class.ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HNumber"]);
                    omodel.HName =  Pub_Class.ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HName"]);
                    omodel.HShortNumber =  Pub_Class.ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HShortNumber"]);
                    omodel.HParentID = Pub_Class.ClsPub.isLong(Ds.Tables[0].Rows[0]["HParentID"]);
                    omodel.HLevel = Pub_Class.ClsPub.isLong(Ds.Tables[0].Rows[0]["HLevel"]);
                    omodel.HEndFlag = Pub_Class.ClsPub.isBool(Ds.Tables[0].Rows[0]["HEndFlag"]);
                    omodel.HStopflag = Pub_Class.ClsPub.isBool(Ds.Tables[0].Rows[0]["HStopflag"]);
                    omodel.HRemark =Pub_Class.ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HRemark"]);
                    omodel.HHelpCode =  Pub_Class.ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HHelpCode"]);
                // HMakeTime is read as a string through isStrNull like the text fields.
                omodel.HMakeTime =  Pub_Class.ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HMakeTime"]);
                return true;

            }
            catch (Exception  er)
            {
                throw er;
            }

        }

    }
}
