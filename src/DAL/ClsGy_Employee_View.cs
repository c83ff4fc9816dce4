/* ***************************************************************************************
 *
 * 职员设置视图类
 *
 * ***********************************************************************************/

using System;
using System.Data;
using System.Windows.Forms;
using SQLHelper;
using Model;
using DBUtility;
using Pub_Class;

namespace DAL
{

        /// <summary>
        /// 职员设置视图类
        /// </summary>
	public class ClsGy_Employee_View : DBUtility.ClsGy_Base_View
	{
          /// <summary>
          /// oEmpList is null until GetInfoByGroup first runs. After that it holds that call's
          /// result.
          /// </summary>
          public System.Collections.Generic.List<Model.ClsGy_Employee_Model> oEmpList;
          /// <summary>
          /// GetInfo replaces omodel, and so does GetInfoByGroup for every row. After a group load,
          /// omodel is the last employee added.
          /// </summary>
          public Model.ClsGy_Employee_Model omodel=new Model.ClsGy_Employee_Model();
          SQLHelper.ClsCN oCn=new SQLHelper.ClsCN();
		public ClsGy_Employee_View()
		{
                // ViewNameForWeb is set in this view and left unset in the others here.
                ViewNameForWeb = "h_v_Gy_Employee_ForWeb";
                MvarReportTitle="职员设置";
				MvarItemKey="Gy_Employee";
                SQLName = "Select HItemID,HNumber 职员代码,HName 职员 from Gy_Employee where HStopflag=0 Order by HItemID ";
                // SQLList is set to an empty string rather than a query.
                SQLList = "";
		}

		public void Dispose()
		{	
			GC.SuppressFinalize(this);
		}
		public  override bool GetInfoByID( long sItemID)
		{
			DataSet oDsByID;
			try
			{
				oDsByID=oCn.RunProcReturn("Select * from "+ MvarItemKey +" Where HItemID='" + sItemID+ "'",MvarItemKey,ref ClsPub.sExeReturnInfo);
			    if (oDsByID.Tables[0].Rows.Count==0) return false;   
				return GetInfo(oDsByID);  
			}
			catch(Exception err)
			{
				throw err;
			}
		}

		public override  bool GetInfoByNumber(string sNumber)
		{
            DataSet oDsByID;
            try
            {
                oDsByID = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + (sNumber ?? "").Replace("'", "''") + "'", MvarItemKey, ref ClsPub.sExeReturnInfo);
                if (oDsByID.Tables[0].Rows.Count == 0) return false;
                return GetInfo(oDsByID);
            }
            catch (Exception err)
            {
                throw err;
            }
		}
        /// <summary>
        /// This loads all non-stopped employees whose HGroupID matches, ordered by HNumber, into
        /// oEmpList. Only the ID, number, name, rate, project, work type, employee type and post
        /// fields are filled. It returns false when no rows match or when any exception occurs.
        /// </summary>
        public bool GetInfoByGroup(long sGroupID)
        {
            DataSet oDsByID;
            // A new list replaces the old one on every call. Lists that callers obtained earlier
            // keep their old contents.
            oEmpList=new System.Collections.Generic.List<Model.ClsGy_Employee_Model>();
            oEmpList.Clear();
            try
            {
                // The table name is written out here instead of taken from MvarItemKey, and this
                // call does not pass sExeReturnInfo.
                oDsByID = oCn.RunProcReturn("Select * from Gy_Employee Where HStopFlag=0 and HGroupID='" + sGroupID + "' order by HNumber", "Gy_Employee");
                if (oDsByID.Tables[0].Rows.Count == 0) return false;
                for (int i = 0; i < oDsByID.Tables[0].Rows.Count; i++)
                {
                    // Each row gets its own model instance, so the entries in the list are
                    // distinct objects.
                    omodel = new Model.ClsGy_Employee_Model();
                    omodel.HItemID = ClsPub.isLong(oDsByID.Tables[0].Rows[i]["HItemID"]);
                    omodel.HNumber = ClsPub.isStrNull(oDsByID.Tables[0].Rows[i]["HNumber"]);
                    omodel.HName = ClsPub.isStrNull(oDsByID.Tables[0].Rows[i]["HName"]);
                    // HEmpRate is converted with isDoule here, while GetInfo uses isSingle for the
                    // same column.
                    omodel.HEmpRate = ClsPub.isDoule(oDsByID.Tables[0].Rows[i]["HEmpRate"]);
                    omodel.HCTPrjID = ClsPub.isLong(oDsByID.Tables[0].Rows[i]["HCTPrjID"]);
                    omodel.HWorkTypeID = ClsPub.isLong(oDsByID.Tables[0].Rows[i]["HWorkTypeID"]);
                    omodel.HEmpType = ClsPub.isStrNull(oDsByID.Tables[0].Rows[i]["HEmpType"]);
                    omodel.HPostID =ClsPub.isLong(oDsByID.Tables[0].Rows[i]["HPostID"]);
                    oEmpList.Add(omodel);
                }
                // The DataSet is disposed once every row has been copied into models.
                oDsByID.Dispose();
                oDsByID=null;
                return true;
            }
            catch (Exception)
            {
                // The exception is swallowed and reported only as false. Rows added before the
                // failure stay in oEmpList. For example, if the third row fails, two entries
                // remain.
                return false; ;
            }
            
        }
		/// <summary>
		/// GetInfo mixes direct conversions and casts with ClsPub converters. Convert.ToInt64, the
		/// (int) unbox and the (bool) unboxes throw when the value is DBNull. The unboxes also
		/// throw when the column's type differs, for example a smallint read by (int).
		/// </summary>
		public   override bool GetInfo(DataSet DS)
		{
			try
			{
                omodel = new Model.ClsGy_Employee_Model();
                // Convert.ToInt64 needs a non-null numeric value.
                omodel.HItemID = Convert.ToInt64(DS.Tables[0].Rows[0]["HItemID"]);
                // Text fields use ToString().Trim(), which yields an empty string for DBNull.
                omodel.HNumber = DS.Tables[0].Rows[0]["HNumber"].ToString().Trim();
                omodel.HName = DS.Tables[0].Rows[0]["HName"].ToString().Trim();
                omodel.HShortNumber = DS.Tables[0].Rows[0]["HShortNumber"].ToString().Trim();
                // Unboxing with (int) succeeds only when the stored value is an Int32.
                omodel.HLevel = (int)DS.Tables[0].Rows[0]["HLevel"];
                omodel.HEmpRate =ClsPub.isSingle( DS.Tables[0].Rows[0]["HEmpRate"]);
                omodel.HBasePay = ClsPub.isSingle(DS.Tables[0].Rows[0]["HBasePay"]);
                omodel.HExamRate = ClsPub.isSingle(DS.Tables[0].Rows[0]["HExamRate"]);
                omodel.HInsurance = ClsPub.isSingle(DS.Tables[0].Rows[0]["HInsurance"]);
                omodel.HMedicare =ClsPub.isSingle( DS.Tables[0].Rows[0]["HMedicare"]);          
                omodel.HOtherDeduct3 =ClsPub.isSingle( DS.Tables[0].Rows[0]["HOtherDeduct3"]);
                omodel.HDrydock =ClsPub.isSingle(DS.Tables[0].Rows[0]["HDrydock"]);               
                omodel.HParentID = Convert.ToInt64(DS.Tables[0].Rows[0]["HParentID"]);
                // These flags are unboxed as bool, so the columns must hold non-null bit values.
                omodel.HEndflag = (bool)DS.Tables[0].Rows[0]["HEndflag"];
                omodel.HNoBrushFlag = (bool)DS.Tables[0].Rows[0]["HNoBrushFlag"];
                omodel.HStopflag = (bool)DS.Tables[0].Rows[0]["HStopflag"];
                omodel.HShiftFlag = (bool)DS.Tables[0].Rows[0]["HShiftFlag"];
                omodel.HRemark = DS.Tables[0].Rows[0]["HRemark"].ToString().Trim();
                omodel.HHelpCode = DS.Tables[0].Rows[0]["HHelpCode"].ToString().Trim();
                omodel.HOverType = (bool)DS.Tables[0].Rows[0]["HOverType"];
                omodel.HStopwagesFlag = (bool)DS.Tables[0].Rows[0]["HStopwagesFlag"];
                // Date columns are kept as trimmed strings. Their format follows the stored
                // value's ToString under the current culture.
                omodel.HBirthDay = DS.Tables[0].Rows[0]["HBirthDay"].ToString().Trim();
                omodel.HGradDate = DS.Tables[0].Rows[0]["HGradDate"].ToString().Trim();
                omodel.HInsuranceDate = DS.Tables[0].Rows[0]["HInsuranceDate"].ToString().Trim();
                omodel.HContractBDate = DS.Tables[0].Rows[0]["HContractBDate"].ToString().Trim();
                omodel.HContractEDate = DS.Tables[0].Rows[0]["HContractEDate"].ToString().Trim();
                omodel.HJobCardEDate = DS.Tables[0].Rows[0]["HJobCardEDate"].ToString().Trim();
                omodel.HCheckCardEDate = DS.Tables[0].Rows[0]["HCheckCardEDate"].ToString().Trim();
                omodel.HStayCardEDate = DS.Tables[0].Rows[0]["HStayCardEDate"].ToString().Trim();
                omodel.HHealthCardEDate = DS.Tables[0].Rows[0]["HHealthCardEDate"].ToString().Trim();
                // Some IDs and numbers are read through ToString() and then converted by
                // ClsPub.isLong.
                omodel.HDutyID = ClsPub.isLong(DS.Tables[0].Rows[0]["HDutyID"].ToString());
                omodel.HDormID =  ClsPub.isLong(DS.Tables[0].Rows[0]["HDormID"].ToString());
                omodel.HAge =  ClsPub.isLong(DS.Tables[0].Rows[0]["HAge"].ToString());
                omodel.HContractYear =  ClsPub.isLong(DS.Tables[0].Rows[0]["HContractYear"].ToString());
                omodel.HInsuranceStatus = ClsPub.isBool(DS.Tables[0].Rows[0]["HInsuranceStatus"].ToString());
                omodel.HSignStatus = ClsPub.isBool(DS.Tables[0].Rows[0]["HSignStatus"].ToString());
                omodel.HEmpType = DS.Tables[0].Rows[0]["HEmpType"].ToString().Trim();
                omodel.HPayType = DS.Tables[0].Rows[0]["HPayType"].ToString().Trim();
                omodel.HWorkType = DS.Tables[0].Rows[0]["HWorkType"].ToString().Trim();
                omodel.HDimissionReason = DS.Tables[0].Rows[0]["HDimissionReason"].ToString().Trim();
                omodel.HSalaryLev = DS.Tables[0].Rows[0]["HSalaryLev"].ToString().Trim();
                omodel.HMarr = DS.Tables[0].Rows[0]["HMarr"].ToString().Trim();
                omodel.HBlighty = DS.Tables[0].Rows[0]["HBlighty"].ToString().Trim();
                omodel.HNation = DS.Tables[0].Rows[0]["HNation"].ToString().Trim();
                omodel.HBlightyType = DS.Tables[0].Rows[0]["HBlightyType"].ToString().Trim();
                omodel.HGovStatus = DS.Tables[0].Rows[0]["HGovStatus"].ToString().Trim();
                omodel.HBloodType = DS.Tables[0].Rows[0]["HBloodType"].ToString().Trim();
                omodel.HStature = DS.Tables[0].Rows[0]["HStature"].ToString().Trim();
                omodel.HAvoird = DS.Tables[0].Rows[0]["HAvoird"].ToString().Trim();
                omodel.HKnowLev = DS.Tables[0].Rows[0]["HKnowLev"].ToString().Trim();
                omodel.HProTitleID = DS.Tables[0].Rows[0]["HProTitleID"].ToString().Trim();
                // The column name differs in case from the model property. DataRow lookup by name
                // falls back to a case-insensitive match when no exact match exists.
                omodel.HGradSchool = DS.Tables[0].Rows[0]["HGraDSchool"].ToString().Trim();
                omodel.HEngLev = DS.Tables[0].Rows[0]["HEngLev"].ToString().Trim();
                omodel.HCompLev = DS.Tables[0].Rows[0]["HCompLev"].ToString().Trim();
                omodel.HSpec = DS.Tables[0].Rows[0]["HSpec"].ToString().Trim();
                omodel.HNowAdd = DS.Tables[0].Rows[0]["HNowAdd"].ToString().Trim();
                omodel.HHomeAdd = DS.Tables[0].Rows[0]["HHomeAdd"].ToString().Trim();
                omodel.HOldCompany = DS.Tables[0].Rows[0]["HOldCompany"].ToString().Trim();
                omodel.HInsuranceNo = DS.Tables[0].Rows[0]["HInsuranceNo"].ToString().Trim();
                omodel.HJobCardNo = DS.Tables[0].Rows[0]["HJobCardNo"].ToString().Trim();
                omodel.HArchivesNo = DS.Tables[0].Rows[0]["HArchivesNo"].ToString().Trim();
                omodel.HInComDate = DS.Tables[0].Rows[0]["HInComDate"].ToString().Trim();
                omodel.HRelDate = DS.Tables[0].Rows[0]["HRelDate"].ToString().Trim();
                omodel.HSignDate = DS.Tables[0].Rows[0]["HSignDate"].ToString().Trim();
                omodel.HDimissionDate = DS.Tables[0].Rows[0]["HDimissionDate"].ToString().Trim();
                omodel.HLinkPhone = DS.Tables[0].Rows[0]["HLinkPhone"].ToString().Trim();
                omodel.HSex = DS.Tables[0].Rows[0]["HSex"].ToString().Trim();
                omodel.HIDCard = DS.Tables[0].Rows[0]["HIDCard"].ToString().Trim();
                omodel.HBirthDay = DS.Tables[0].Rows[0]["HBirthDay"].ToString().Trim();
                omodel.HPostID = ClsPub.isLong(DS.Tables[0].Rows[0]["HPostID"].ToString());
                omodel.HMobilePhone = DS.Tables[0].Rows[0]["HMobilePhone"].ToString().Trim();
                omodel.HFax = DS.Tables[0].Rows[0]["HFax"].ToString().Trim();
                omodel.HPostalCode = DS.Tables[0].Rows[0]["HPostalCode"].ToString().Trim();
                omodel.HEmail = DS.Tables[0].Rows[0]["HEmail"].ToString().Trim();
                omodel.HBank = DS.Tables[0].Rows[0]["HBank"].ToString().Trim();
                omodel.HBankAccount = DS.Tables[0].Rows[0]["HBankAccount"].ToString().Trim();
                omodel.HGroupID = ClsPub.isLong(DS.Tables[0].Rows[0]["HGroupID"].ToString());
                omodel.HDeptID = ClsPub.isLong(DS.Tables[0].Rows[0]["HDeptID"].ToString());
                omodel.HCTPrjID = ClsPub.isLong(DS.Tables[0].Rows[0]["HCTPrjID"].ToString());
                omodel.HWorkTypeID = ClsPub.isLong(DS.Tables[0].Rows[0]["HWorkTypeID"].ToString());
                omodel.HHighestPay = ClsPub.isSingle(DS.Tables[0].Rows[0]["HHighestPay"]);
                omodel.HOverPayRate = ClsPub.isSingle(DS.Tables[0].Rows[0]["HOverPayRate"]);
                omodel.HLeftMoneyRate = ClsPub.isSingle(DS.Tables[0].Rows[0]["HLeftMoneyRate"]);
                omodel.HInsuranceSubsidy = ClsPub.isSingle(DS.Tables[0].Rows[0]["HInsuranceSubsidy"]);
                // HExamLevPostMoney is converted from its string form with isDoule.
                omodel.HExamLevPostMoney = ClsPub.isDoule(DS.Tables[0].Rows[0]["HExamLevPostMoney"].ToString());
                omodel.HAddress = DS.Tables[0].Rows[0]["HAddress"].ToString().Trim();

                // GetInfo disposes the DataSet it was given. Setting DS to null clears only the
                // local parameter, not the caller's variable.
                DS.Dispose();
                DS = null;
                return true;

            }
            catch (Exception err)
            {
                throw err;
            }
		}
	}
}
