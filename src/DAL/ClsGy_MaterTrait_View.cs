/*
 * Loads one Gy_MaterTrait record into omodel for callers of the base view class. GetInfoByID and
 * GetInfoByNumber each query the table by key and return false when no row matches; otherwise they
 * pass the DataSet to GetInfo, which copies the first row into a new model. The constructor sets
 * the table key, the report title and the list query that the base class works with.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Pub_Class;
using Pub_Control;
using SQLHelper;


namespace DAL
{
    public class ClsGy_MaterTrait_View : DBUtility.ClsGy_Base_View
	{
		/// <summary>
		/// GetInfo replaces this reference on each call, so a reference taken earlier keeps the
		/// previous record.
		/// </summary>
		public Model.ClsGy_MaterTrait_Model  omodel = new Model.ClsGy_MaterTrait_Model();
		SQLHelper.ClsCN oCn = new SQLHelper.ClsCN ();

        public ClsGy_MaterTrait_View()
        {
            MvarReportTitle = "物料特性设置";
            MvarItemKey = "Gy_MaterTrait";
            // The list shows only rows with HStopflag=0, ordered by HItemID, under column captions
            // for code and name.
            SQLName = "Select HItemID,HNumber 物料特性代码,HName 物料特性 from Gy_MaterTrait where HStopflag=0 Order by HItemID ";
        }

		public void Dispose()
		{
			GC.SuppressFinalize(this);
		}


		public override bool  GetInfoByID (long sItemID )
		{			
			try 
			{  
				// MvarItemKey names both the table queried and the table inside the returned
				// DataSet, which is why Tables[0] is read next.
				DataSet Ds= oCn.RunProcReturn ("Select * from "+MvarItemKey +" Where HItemID='" +  sItemID  +"'",MvarItemKey, ref ClsPub.sExeReturnInfo);   
				if  (Ds.Tables[0].Rows.Count==0) return false;
				return (GetInfo (Ds));
			}
			catch (Exception erqq )
			{
				throw erqq;
			}
		}

		public override bool  GetInfoByNumber (string sNumber )
		{			
			try 
			{  
				// A null number is sent as an empty string, and single quotes are doubled, so A'B
				// goes out as 'A''B' and stays one literal.
				DataSet Ds= oCn.RunProcReturn ("Select * from "+MvarItemKey +" Where HNumber='" +  (sNumber ?? "").Replace("'", "''")  +"'",MvarItemKey, ref ClsPub.sExeReturnInfo);   
				if  (Ds.Tables[0].Rows.Count==0) return false;
				return (GetInfo (Ds));
			}
			catch (Exception erqq )
			{
				throw erqq;
			}
		}

		public override bool  GetInfo (DataSet Ds )
		{			
			try 
			{
                omodel = new Model.ClsGy_MaterTrait_Model();
                // Only row 0 is read, so if the table holds several rows the rest are ignored.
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
				return true;
			}
			catch (Exception erqq )
			{
				throw erqq;
			}
		}
	}
}
