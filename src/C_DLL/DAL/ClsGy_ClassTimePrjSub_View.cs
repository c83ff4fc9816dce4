/*
 * Loads one Gy_ClassTimePrjSub record into omodel for display. GetInfoByID finds the rows whose
 * HEntryID matches and passes them to GetInfo. GetInfo reads only the first row and converts each
 * column with the ClsPub helpers. The constructor sets the table key, report title and the SQLName
 * list query that the base view uses.
 */
using System;
using System.Data;
using System.Windows.Forms;
using Model;
using DBUtility;
using SQLHelper;

namespace DAL
{
	public class ClsGy_ClassTimePrjSub_View : ClsGy_Base_View
	{
		 /// <summary>
		 /// Holds the record loaded last; GetInfo replaces the instance on every successful load
		 /// instead of changing the old one in place.
		 /// </summary>
		 public Model.ClsGy_ClassTimePrjSub_Model omodel=new Model.ClsGy_ClassTimePrjSub_Model();
		SQLHelper.ClsCN oCn=new SQLHelper.ClsCN();

     
		public ClsGy_ClassTimePrjSub_View()
		{
			MvarReportTitle="月度核算记录";
			MvarItemKey="Gy_ClassTimePrjSub";
			// The list shows only rows with HStopflag=0, ordered by HItemID.
			SQLName="Select HItemID,HNumber 核算方式组代码,HName 核算方式组 from Gy_ClassTimePrjSub where HStopflag=0 Order by HItemID ";
		}

		public void Dispose()
		{
			GC.SuppressFinalize(this);
		}
		/// <summary>
		/// The lookup matches HEntryID, not HItemID, with the id quoted as a text literal. When no
		/// row matches, the method returns false and omodel keeps its previous value.
		/// </summary>
		public override bool GetInfoByID(long sItemID)
		{
			try
			{
				DataSet vDs;
                vDs = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HEntryID='" + sItemID + "'", MvarItemKey, ref Pub_Class.ClsPub.sExeReturnInfo);
				if (vDs.Tables[0].Rows.Count==0)
					return false;
				return GetInfo(vDs);
			}
			catch( Exception err)
			{
				throw err;
			}
		}


		/// <summary>
		/// 根据dataset得到单据信息
		/// </summary>
		public override bool GetInfo(DataSet Ds)
		{
			try
			{
				// A new instance is created so that code still holding the previous omodel does
				// not see it change.
				omodel=new ClsGy_ClassTimePrjSub_Model();
                omodel.HEntryID = Pub_Class.ClsPub.isLong(Ds.Tables[0].Rows[0]["HEntryID"]);
                omodel.HInterID = Pub_Class.ClsPub.isLong(Ds.Tables[0].Rows[0]["HInterID"]);
                omodel.HYear = Pub_Class.ClsPub.isLong(Ds.Tables[0].Rows[0]["HYear"]);
                omodel.HPeriod = Pub_Class.ClsPub.isLong(Ds.Tables[0].Rows[0]["HPeriod"]);
                // The rate, hour and money columns go through isDoule, while the id, year and
                // period columns go through isLong.
                omodel.HRate = Pub_Class.ClsPub.isDoule(Ds.Tables[0].Rows[0]["HRate"]);
                omodel.HOldRate = Pub_Class.ClsPub.isDoule(Ds.Tables[0].Rows[0]["HOldRate"]);

                omodel.HSumWorkTimes = Pub_Class.ClsPub.isDoule(Ds.Tables[0].Rows[0]["HSumWorkTimes"]);
                omodel.HSumMoney = Pub_Class.ClsPub.isDoule(Ds.Tables[0].Rows[0]["HSumMoney"]);
                omodel.HMaker = Pub_Class.ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HMaker"]);
                omodel.HMakeDate = Pub_Class.ClsPub.isDate(Ds.Tables[0].Rows[0]["HMakeDate"]);
                omodel.HChecker = Pub_Class.ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HChecker"]);
                omodel.HCheckDate = Pub_Class.ClsPub.isDate(Ds.Tables[0].Rows[0]["HCheckDate"]);

                
				return true;
			}
			catch( Exception err)
			{
				throw err;
			}
		}
	}
}
