/*
 * Adds and edits master-data records for purchase styles, departments and employees, and reads
 * holiday records. Each controller builds SQL text from the fields of its model object, passes
 * string values through a quote-doubling escape, and runs the statements on its own connection
 * object. The caller fills oModel, and for edits also HOldNumber, before calling AddNew or
 * ModifyByID. Each write runs between BeginTran and Commit, and any exception triggers RollBack
 * and a rethrow. For the tree-shaped tables, saving a child clears its parent's HEndflag, and
 * edits pass the code to h_p_Gy_UpdateNumber. The holiday view loads one row by ID or by code into
 * omodel.
 */
using System;
using System.Data;

namespace DAL
{
    /// <summary>
    /// SQL文本转义
    /// </summary>
    internal static partial class ClsSqlText
    {
        /// <summary>
        /// Doubles each single quote so the value can sit inside a '...' SQL literal. A null value
        /// becomes an empty string, and non-string values go through ToString first. Example:
        /// O'Neil becomes O''Neil, and the literal 'O''Neil' reads back as O'Neil.
        /// </summary>
        public static string Escape(object value)
        {
            return value == null ? "" : value.ToString().Replace("'", "''");
        }
    }

    #region 基础资料
    /// <summary>
    /// 采购方式控制
    /// </summary>
    public class ClsGy_PoStockStyle_Ctl : DBUtility.ClsGy_Base_Ctl 
    {
        /// <summary>
        /// 操作前编码
        /// </summary>
        public string HOldNumber = null;	

        /// <summary>
        /// 数据模型
        /// </summary>
        /// 
        SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
        /// <summary>
        /// Holds the values that AddNew and ModifyByID write. HavParentCode also stores the ID of a
        /// duplicate row here, so the caller must refill it before saving.
        /// </summary>
        public Model.ClsGy_PoStockStyle_Model oModel = new Model.ClsGy_PoStockStyle_Model();	
        
        /// <summary>
        /// 构造函数
        /// </summary>
        public ClsGy_PoStockStyle_Ctl()
        {
            // MvarItemKey is used directly as the table name in every statement this class builds.
            // It is also the first argument passed to h_p_Gy_UpdateNumber.
            this.MvarItemKey = "Gy_PoStockStyle";
            this.MvarReportTitle = "采购方式设置";
            this.oModel = new Model.ClsGy_PoStockStyle_Model();
        }
        /// <summary>
        /// 增加操作
        /// </summary>
        /// <returns></returns>
        public override bool AddNew()
        {
            try
            {
                #region

                // The insert and the parent update share one transaction, so they succeed or fail
                // together. Booleans are written as 1 or 0, text is escaped and quoted, and IDs
                // and levels are written unquoted. HItemID is not in the column list, so its value
                // comes from the table itself.
                oCn.BeginTran();
                //新增数据
                oCn.RunProc("Insert into " + this.MvarItemKey + "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark)" +
                     "  Values('"+ClsSqlText.Escape(oModel.HNumber)+"','"+ClsSqlText.Escape(oModel.HName)+"','"+ClsSqlText.Escape(oModel.HHelpCode)+"','"+ClsSqlText.Escape(oModel.HShortNumber)+"',"+
                     oModel.HParentID.ToString() + "," + oModel.HLevel.ToString() + ","+System.Convert.ToString(oModel.HEndFlag ? 1 : 0)+","+
                     System.Convert.ToString(oModel.HStopflag ? 1 : 0)+",'"+ClsSqlText.Escape(oModel.HRemark)+"')", ref Pub_Class.ClsPub.sExeReturnInfo);

                // The parent of the new item gets HEndflag 0, which marks it as no longer a leaf.
                // Example: adding an item with HParentID 5 clears the flag on the row whose
                // HItemID is 5.
                oCn.RunProc("Update " + this.MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID,
                   ref Pub_Class.ClsPub.sExeReturnInfo);
                
                // The commit happens only after both statements have run. The method returns true
                // only on this path; every failure surfaces as an exception.
                oCn.Commit();


                return true;

	            #endregion
            }
            catch (Exception ex)
            {
                // Undoes whichever of the two statements already ran, then rethrows. AddNew
                // therefore never returns false.
                oCn.RollBack();
                throw ex;
            }
	    
        }
        /// <summary>
        /// 修改操作
        /// </summary>
        /// <param name="sItemID">传入项目ID</param>
        /// <returns></returns>
        public override bool ModifyByID(long sItemID)
        {

            try
            {
                #region

                // Three statements share this transaction: the row update, the code renumbering
                // call and the parent-flag update.
                oCn.BeginTran();
                // Overwrites every editable column of the row whose HItemID equals sItemID.
                // HItemID itself is left unchanged.
                oCn.RunProc("Update " + this.MvarItemKey + " set  HNumber='" + ClsSqlText.Escape(oModel.HNumber) + "',HName='" + ClsSqlText.Escape(oModel.HName) + "',HShortNumber='" + ClsSqlText.Escape(oModel.HShortNumber) +
                    "',HHelpCode='"+ClsSqlText.Escape(oModel.HHelpCode)+"',HLevel=" + oModel.HLevel.ToString() + ",HParentID=" + oModel.HParentID.ToString() + ",HEndflag=" +
                    System.Convert.ToString(oModel.HEndFlag ? 1 : 0) + ",HStopflag=" + System.Convert.ToString(oModel.HStopflag ? 1 : 0) +  ",HRemark= '" + ClsSqlText.Escape(oModel.HRemark)+ "'"+
                    " Where HItemID=" + sItemID ,
                    ref Pub_Class.ClsPub.sExeReturnInfo);
    	      
                // Passes the table name and the new and old codes, each with a trailing dot
                // appended. Example: changing code 01.02 to 01.05 sends '01.05.' and '01.02.'.
                // HOldNumber must therefore hold the code from before the edit.
                oCn.RunProc("exec h_p_Gy_UpdateNumber '"+this.MvarItemKey+"','" + ClsSqlText.Escape(oModel.HNumber) + ".','"+ClsSqlText.Escape(this.HOldNumber)+".'",ref Pub_Class.ClsPub.sExeReturnInfo);
                
                //上级改为非明细
                oCn.RunProc("Update " + this.MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID ,
                    ref Pub_Class.ClsPub.sExeReturnInfo);

                // The item may have been moved under a new parent, so that parent is also marked
                // as non-leaf before the commit.
                oCn.Commit();
                return true;
	            #endregion
            }
            catch (Exception ex)
            {
                // Rolls back the update, the renumbering and the parent flag together, then
                // rethrows.
                oCn.RollBack();
                throw ex;
            }
        }

        /// <summary>
        /// 判断是否存在同名编码
        /// </summary>
        /// <param name="sCode">编码</param>
        /// <param name="sItemID">项目ID</param>
        /// <returns></returns>
        public override bool HavParentCode(string sCode, long sItemID)
        {
            try
            {
                #region

                DataSet sdt;
                // Looks for an active row (HStopflag 0) with the same code but a different
                // HItemID. A code held only by stopped rows therefore does not count as taken.
                // Example: checking code 03 while editing item 7 matches any active row numbered
                // 03 except item 7.
                sdt = oCn.RunProcReturn("Select * from " + this.MvarItemKey + " Where HStopflag=0 and HNumber='" + ClsSqlText.Escape(sCode) + "' and HItemID<>" + sItemID ,
                    this.MvarItemKey, ref Pub_Class.ClsPub.sExeReturnInfo);
                // No match means the code is free. On a match, the first row's HItemID overwrites
                // oModel.HItemID before true is returned.
                if (sdt.Tables[0].Rows.Count == 0) return false ;
                //已有该编码情况
                oModel.HItemID = Convert.ToInt64(sdt.Tables[0].Rows[0]["HItemID"]);

                return true;
                #endregion
	
            }
            catch(Exception e)
            {
                throw e;
            }
        }

    }


    /// <summary>
    /// 部门控制
    /// </summary>
    public class ClsGy_Department_Ctl : DBUtility.ClsGy_Base_Ctl
    {
        /// <summary>
        /// 操作前编码
        /// </summary>
        public string HOldNumber = null;	

        /// <summary>
        /// 数据模型
        /// </summary>
        /// 
        SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
        /// <summary>
        /// Same role as in the purchase-style controller. It is filled by the caller and receives
        /// the duplicate row's ID from HavParentCode.
        /// </summary>
        public Model.ClsGy_Department_Model oModel = new Model.ClsGy_Department_Model();	
        
        /// <summary>
        /// 构造函数
        /// </summary>
        public ClsGy_Department_Ctl()
        {
            // Gy_Department is both the table name in the SQL and the key passed to
            // h_p_Gy_UpdateNumber.
            this.MvarItemKey = "Gy_Department";
            this.MvarReportTitle = "部门设置";
            this.oModel = new Model.ClsGy_Department_Model();
        }
        /// <summary>
        /// 增加操作
        /// </summary>
        /// <returns></returns>
        public override bool AddNew()
        {
            try
            {
                #region

                // Works like the purchase-style insert and also writes HEmpID, HBarCode and
                // HEntityID. HEmpID and HEntityID are unquoted numbers, and HBarCode is escaped
                // text.
                oCn.BeginTran();
                //新增数据
                oCn.RunProc("Insert into " + this.MvarItemKey + "  (HNumber,HName,HHelpCode,HShortNumber,HParentID,HLevel,HEndFlag,HStopflag,HRemark,HEmpID,HBarCode,HEntityID)" +
                     "  Values('" + ClsSqlText.Escape(oModel.HNumber) + "','" + ClsSqlText.Escape(oModel.HName) + "','" + ClsSqlText.Escape(oModel.HHelpCode) + "','" + ClsSqlText.Escape(oModel.HShortNumber) + "'," +
                     oModel.HParentID.ToString() + "," + oModel.HLevel.ToString() + "," + System.Convert.ToString(oModel.HEndFlag ? 1 : 0) + "," +
                     System.Convert.ToString(oModel.HStopflag ? 1 : 0) + ",'" + ClsSqlText.Escape(oModel.HRemark) + "'," + oModel.HEmpID + ",'" + 
                     ClsSqlText.Escape(oModel.HBarCode) + "'," + oModel.HEntityID.ToString() + ")", ref Pub_Class.ClsPub.sExeReturnInfo);

                // Marks the parent department as non-leaf within the same transaction as the
                // insert.
                oCn.RunProc("Update " + this.MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID,
                    ref Pub_Class.ClsPub.sExeReturnInfo);
                
                oCn.Commit();

                return true;
	            #endregion

             }
            catch (Exception ex)
            {
                oCn.RollBack();
                throw ex;
            }
	    
        }
        /// <summary>
        /// 修改操作
        /// </summary>
        /// <param name="sItemID">传入项目ID</param>
        /// <returns></returns>
        public override bool ModifyByID(long sItemID)
        {

            try
            {
                #region

                oCn.BeginTran();
                // Rewrites the shared tree columns plus HEmpID, HBarCode and HEntityID for the row
                // sItemID. Numeric values are appended through implicit ToString.
                oCn.RunProc("Update " + this.MvarItemKey + " set  HNumber='" + ClsSqlText.Escape(oModel.HNumber) + "',HName='" + ClsSqlText.Escape(oModel.HName) + "',HShortNumber='" + ClsSqlText.Escape(oModel.HShortNumber) +
                    "',HHelpCode='" + ClsSqlText.Escape(oModel.HHelpCode) + "',HLevel=" + oModel.HLevel + ",HParentID=" + oModel.HParentID  + ",HEmpID=" + oModel.HEmpID + ","+
                    "HBarCode='"+ClsSqlText.Escape(oModel.HBarCode)+"',HEntityID="+oModel.HEntityID+",HEndflag=" +
                    System.Convert.ToString(oModel.HEndFlag ? 1 : 0) + ",HStopflag=" + System.Convert.ToString(oModel.HStopflag ? 1 : 0) + ",HRemark= '" + ClsSqlText.Escape(oModel.HRemark) + "'" +
                    " Where HItemID=" + sItemID,
                    ref Pub_Class.ClsPub.sExeReturnInfo);
    	      
                // Sends the new and old department codes, each with a trailing dot, so HOldNumber
                // must be set before calling.
                oCn.RunProc("exec h_p_Gy_UpdateNumber '" + this.MvarItemKey + "','" + ClsSqlText.Escape(oModel.HNumber) + ".','" + ClsSqlText.Escape(this.HOldNumber) + ".'", ref Pub_Class.ClsPub.sExeReturnInfo);
                
                //上级改为非明细
                oCn.RunProc("Update " + this.MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID,
                    ref Pub_Class.ClsPub.sExeReturnInfo);

                oCn.Commit();
                return true;
	            #endregion
            }
            catch (Exception ex)
            {
                oCn.RollBack();
                throw ex;
            }
        }

        /// <summary>
        /// 判断是否存在同名编码
        /// </summary>
        /// <param name="sCode">编码</param>
        /// <param name="sItemID">项目ID</param>
        /// <returns></returns>
        public override bool HavParentCode(string sCode, long sItemID)
        {
            try
            {
                #region

                DataSet sdt;
                // Finds another active department using code sCode, excluding the row sItemID
                // itself.
                sdt = oCn.RunProcReturn("Select * from " + this.MvarItemKey + " Where HStopflag=0 and HNumber='" + ClsSqlText.Escape(sCode) + "' and HItemID<>" + sItemID,
                    this.MvarItemKey, ref Pub_Class.ClsPub.sExeReturnInfo);
                // Returns false when the code is free. Otherwise it copies the clashing row's
                // HItemID into oModel and returns true.
                if (sdt.Tables[0].Rows.Count == 0)
                {
                    return false; 
                }
                else
                {
                    //已有该编码情况
                    oModel.HItemID = Convert.ToInt64(sdt.Tables[0].Rows[0]["HItemID"]);
                   
                    return true;
                }
                #endregion
	
            }
            catch(Exception e)
            {
                throw e;
            }
        }

    }


    /// <summary>
    /// 职员控制
    /// </summary>
    public class ClsK3_Employee_Ctl : DBUtility.ClsGy_Base_Ctl
    {

        /// <summary>
        /// 数据模型
        /// </summary>
        /// 
        SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
        /// <summary>
        /// This field has no initializer; the constructor creates the model.
        /// </summary>
        public Model.ClsK3_Employee_Model oModel;

        /// <summary>
        /// 构造函数
        /// </summary>
        public ClsK3_Employee_Ctl()
        {
            // The insert and update statements name K3_Employee_Extend literally. MvarItemKey
            // reaches the renumbering call and the base class.
            this.MvarItemKey = "K3_Employee_Extend";
            this.MvarReportTitle = "职员设置";
            this.oModel = new Model.ClsK3_Employee_Model();
        }
        /// <summary>
        /// 增加操作
        /// </summary>
        /// <returns></returns>
        public override bool AddNew()
        {
            try
            {
                #region

                oCn.BeginTran();

                // Calls the base class's DeleteByID with the HItemID that the following insert
                // writes explicitly. Here the caller supplies the ID, not the table.
                base.DeleteByID(oModel.HItemID);

                //新增数据
                string sqlStr = "Insert into K3_Employee_Extend (HItemID,HNumber,HName,HShortNumber,HEmpRate,HExamRate,HBirthday,HInsuranceDate,HContractBDate,HContractEDate,HJobCardEDate,"
                              + "HCheckCardEDate,HHealthCardEDate,HContractYear,HInsuranceStatus,HSignStatus,HSex,HMarr,HEmail,HNowAdd,HHomeAdd,HIDCard,HLinkPhone,HMobilePhone,HFax,HOldCompany,"
                              + "HInsuranceNo,HJobCardNo,HArchivesNo,HWorkType,HDimissionReason,HDimissionDate,HInComDate,HSignDate,HPostID,HDormID,HEmpType,HPayType,HOverType,"
                              + "HNoBrushFlag,HShiftFlag,HStopwagesFlag,HPostalCode,HBank,HBasePay,HOtherDeduct3,HInsurance,HMedicare,HDrydock,HBankAccount,HGroupID,"
                              + "HDeptID,HWorkTypeID,HCTPrjID)" +
                     "  Values(" + oModel.HItemID + ",'" + ClsSqlText.Escape(oModel.HNumber) + "','" + ClsSqlText.Escape(oModel.HName) + "','" + ClsSqlText.Escape(oModel.HShortNumber) + "'," + oModel.HEmpRate.ToString() + "," + oModel.HExamRate.ToString() + ",'" + oModel.HBirthDay.ToShortDateString() + "','"
                              + oModel.HInsuranceDate.ToShortDateString() + "','" + oModel.HContractBDate.ToShortDateString() + "','" + oModel.HContractEDate.ToShortDateString() + "','" + oModel.HJobCardEDate.ToShortDateString() + "','" 
                              + oModel.HCheckCardEDate.ToShortDateString() + "','" + oModel.HHealthCardEDate.ToShortDateString() + "','" + ClsSqlText.Escape(oModel.HContractYear) + "','" + ClsSqlText.Escape(oModel.HInsuranceStatus) + "',"
                              + Convert.ToString(oModel.HSignStatus ? 1 : 0) + ",'" + ClsSqlText.Escape(oModel.HSex) + "','" + ClsSqlText.Escape(oModel.HMarr) + "','" + ClsSqlText.Escape(oModel.HEmail) + "','" + ClsSqlText.Escape(oModel.HNowAdd) + "','" + ClsSqlText.Escape(oModel.HHomeAdd) + "','" + ClsSqlText.Escape(oModel.HIDCard) + "','" + ClsSqlText.Escape(oModel.HLinkPhone) +"','" 
                              + ClsSqlText.Escape(oModel.HMobilePhone) + "','" + ClsSqlText.Escape(oModel.HFax) + "','" + ClsSqlText.Escape(oModel.HOldCompany) + "','" + ClsSqlText.Escape(oModel.HInsuranceNo) + "','" + ClsSqlText.Escape(oModel.HJobCardNo) + "','" + ClsSqlText.Escape(oModel.HArchivesNo) + "','" + ClsSqlText.Escape(oModel.HWorkType) + "','" 
                              + ClsSqlText.Escape(oModel.HDimissionReason) + "','" + oModel.HDimissionDate.ToShortDateString() + "','" + oModel.HInComDate.ToShortDateString() + "','" + oModel.HSignDate.ToShortDateString() + "'," + oModel.HPostID.ToString() + "," 
                              + oModel.HDormID.ToString() + ",'" + ClsSqlText.Escape(oModel.HEmpType) + "','" + ClsSqlText.Escape(oModel.HPayType) + "'," + Pub_Class.ClsPub.BoolToString(oModel.HOverType) + "," + Pub_Class.ClsPub.BoolToString(oModel.HNoBrushFlag) + ","
                              + Pub_Class.ClsPub.BoolToString(oModel.HShiftFlag) + "," + Pub_Class.ClsPub.BoolToString(oModel.HStopwagesFlag) + ",'" + ClsSqlText.Escape(oModel.HPostalCode) + "','" + ClsSqlText.Escape(oModel.HBank) + "'," + oModel.HBasePay.ToString() + "," 
                              + oModel.HOtherDeduct3.ToString() + "," + oModel.HInsurance.ToString() + "," + oModel.HMedicare.ToString() + "," + oModel.HDrydock.ToString() + ",'" + ClsSqlText.Escape(oModel.HBankAccount) + "',"
                              + oModel.HGroupID.ToString() + "," + oModel.HDeptID.ToString() + "," + oModel.HWorkTypeID.ToString() + "," + oModel.HCTPrjID.ToString() + ")";
                // Dates are quoted ToShortDateString text, flags are 1 or 0 through a ternary or
                // BoolToString, and text is escaped. This RunProc overload takes no return-info
                // argument.
                oCn.RunProc(sqlStr);                
                oCn.Commit();

                return true;
                #endregion

            }
            catch (Exception ex)
            {
                oCn.RollBack();
                throw ex;
            }

        }
        /// <summary>
        /// 修改操作
        /// </summary>
        /// <param name="sItemID">传入项目ID</param>
        /// <returns></returns>
        public override bool ModifyByID(long sItemID)
        {

            try
            {
                #region

                oCn.BeginTran();
                // Updates personal, contract, pay and bank columns for row sItemID. Most dates are
                // concatenated with the default DateTime ToString, which includes the time.
                // HDimissionDate and HInComDate use ToShortDateString instead. Both formats follow
                // the current culture. HGroupID, HWorkTypeID, HCTPrjID and HDeptID are written
                // inside quotes.
                oCn.RunProc("Update K3_Employee_Extend set  HNumber='" + ClsSqlText.Escape(oModel.HNumber) + "',HName='" + ClsSqlText.Escape(oModel.HName) + "',HShortNumber='" + ClsSqlText.Escape(oModel.HShortNumber) +
                    "',HEmpRate=" + oModel.HEmpRate + ",HExamRate=" + oModel.HExamRate + ",HBasePay=" + oModel.HBasePay + ",HInsuranceStatus='" + ClsSqlText.Escape(oModel.HInsuranceStatus) + "',HNoBrushFlag=" +
                    Convert.ToString(oModel.HNoBrushFlag ? 1 : 0) + ",HOverType=" + Convert.ToString(oModel.HOverType ? 1 : 0) + ",HShiftFlag=" + Convert.ToString(oModel.HShiftFlag ? 1 : 0) + ",HStopwagesFlag=" +
                    Convert.ToString(oModel.HStopwagesFlag ? 1 : 0) + ",HRemark='" + ClsSqlText.Escape(oModel.HRemark) + "',HEmpType='" + ClsSqlText.Escape(oModel.HEmpType) + "',HPayType='" + ClsSqlText.Escape(oModel.HPayType) + "',HContractYear='" + 
                    ClsSqlText.Escape(oModel.HContractYear) + "',HBirthday='" + oModel.HBirthDay + "',HInsuranceDate='" + oModel.HInsuranceDate + "',HContractBDate='" + oModel.HContractBDate + "',HContractEDate='" +
                    oModel.HContractEDate + "',HJobCardEDate='" + oModel.HJobCardEDate + "',HCheckCardEDate='" + oModel.HCheckCardEDate + "',HHealthCardEDate='" + oModel.HHealthCardEDate + "',HSex='" + ClsSqlText.Escape(oModel.HSex) + "',HMarr='" +
                    ClsSqlText.Escape(oModel.HMarr) + "',HEmail='" + ClsSqlText.Escape(oModel.HEmail) + "',HNowAdd='" + ClsSqlText.Escape(oModel.HNowAdd) + "',HHomeAdd='" + ClsSqlText.Escape(oModel.HHomeAdd) + "',HIDCard='" + ClsSqlText.Escape(oModel.HIDCard) + "',HPostalCode='" + ClsSqlText.Escape(oModel.HPostalCode) + "',HLinkPhone='" +
                    ClsSqlText.Escape(oModel.HLinkPhone) + "',HMobilePhone='" + ClsSqlText.Escape(oModel.HMobilePhone) + "',HFax='" + ClsSqlText.Escape(oModel.HFax) + "',HOldCompany='" + ClsSqlText.Escape(oModel.HOldCompany) + "',HInsuranceNo='" + ClsSqlText.Escape(oModel.HInsuranceNo) + "',HJobCardNo='" +
                    ClsSqlText.Escape(oModel.HJobCardNo) + "',HArchivesNo='" + ClsSqlText.Escape(oModel.HArchivesNo) + "',HDimissionReason='" + ClsSqlText.Escape(oModel.HDimissionReason) + "',HDimissionDate='" + oModel.HDimissionDate.ToShortDateString() + "',HInComDate='" +
                    oModel.HInComDate.ToShortDateString() + "',HPostID =" + oModel.HPostID.ToString() + ",HDormID =" + oModel.HDormID.ToString() + ",HBank='" + ClsSqlText.Escape(oModel.HBank) + "',HBankAccount='" + ClsSqlText.Escape(oModel.HBankAccount) + "',HGroupID='" + 
                    oModel.HGroupID + "',HInsurance=" + oModel.HInsurance.ToString() + ",HOtherDeduct3=" + oModel.HOtherDeduct3.ToString() + ",HMedicare=" + oModel.HMedicare.ToString() + ",HDrydock=" + oModel.HDrydock.ToString() +
                    ",HWorkType='" + ClsSqlText.Escape(oModel.HWorkType) + "',HWorkTypeID='" + oModel.HWorkTypeID.ToString() + "',HCTPrjID='" + oModel.HCTPrjID.ToString() + "',HDeptID= '" + oModel.HDeptID +
                    "' Where HItemID=" + sItemID);

                // Here only the table key and the new code with a trailing dot are passed; no old
                // code is sent.
                oCn.RunProc("exec h_p_Gy_UpdateNumber '" + this.MvarItemKey + "','" + ClsSqlText.Escape(oModel.HNumber) + ".'", ref Pub_Class.ClsPub.sExeReturnInfo);
                               
                oCn.Commit();
                return true;
                #endregion
            }
            catch (Exception ex)
            {
                // Rolls back the update and the renumbering call, then rethrows.
                oCn.RollBack();
                throw ex;
            }
        }


    }
    #endregion

 
    #region  节假日设置
	/// <summary>
	/// Read-only access to holidays: SQLName supplies the list query, and the GetInfo methods load
	/// one record into omodel.
	/// </summary>
	public class ClsGy_Holiday_View:DBUtility.ClsGy_Base_View
	{

		public Model.ClsGy_Holiday_Model omodel = new Model.ClsGy_Holiday_Model();

		/// <summary>
		/// This connection is used for the lookups in this class. Dispose does not close it.
		/// </summary>
		SQLHelper.ClsCN oCn=new SQLHelper.ClsCN();
		
		public ClsGy_Holiday_View()
		{

			this.MvarReportTitle="节假日设置";
			this.MvarItemKey="Gy_Holiday";
            // List query for active holidays only, ordered by HItemID. The code and name columns
            // carry Chinese column headings.
            this.SQLName = "Select HItemID,HNumber 节假日代码,HName 节假日 from Gy_Holiday where HStopflag=0 Order by HItemID ";
		}
		
		/// <summary>
		/// Only suppresses finalization; no resource is released here.
		/// </summary>
		public void Dispose()
		{
			GC.SuppressFinalize(this);
		}


		public override bool GetInfoByID(long sItemID)
		{

			//按ID取出该项目
			try
			{
				DataSet ds;
				// The ID is compared as a quoted literal. Zero rows give false; otherwise the
				// first row is loaded through GetInfo.
				ds=oCn.RunProcReturn("Select * from "+this.MvarItemKey+" Where HItemID='"+sItemID+"'",this.MvarItemKey,ref Pub_Class.ClsPub.sExeReturnInfo);
				if (ds.Tables [0].Rows.Count==0) return false;
				return (GetInfo(ds));	
			}
			catch(Exception e)
			{
				throw e;
			}
		}

		/// <summary>
		/// 根据编码取证信息
		/// </summary>
		/// <param name="sNumber">编码</param>
		/// <returns>是否存在</returns>
		public override bool GetInfoByNumber(string sNumber)
		{
			//按编码取出该项目
			try
			{
				DataSet ds;
				// Unlike SQLName, this lookup does not filter on HStopflag, so a stopped holiday
				// is still found by its code.
				ds=oCn.RunProcReturn("Select * from "+this.MvarItemKey+" Where HNumber='"+ClsSqlText.Escape(sNumber)+"'",this.MvarItemKey,ref Pub_Class.ClsPub.sExeReturnInfo);
				if (ds.Tables [0].Rows.Count==0) return false;
				// GetInfo either returns true or throws, so the result is false only when no row
				// matched.
				return (GetInfo(ds));	
			}
			catch(Exception e)
			{
				throw e;
			}
			
		}
		
		/// <summary>
		/// 根据查询到的信息，刷新数据
		/// </summary>
		/// <param name="Ds"></param>
		/// <returns></returns>
		public override bool GetInfo(DataSet Ds)
		{
			try
			{
				// A fresh model is created so that values from an earlier load do not carry over.
				// Only row 0 is read, so if several rows share a code, the first one returned
				// wins.
				omodel = new Model.ClsGy_Holiday_Model ();
				omodel.HItemID =Pub_Class.ClsPub.isLong(Ds.Tables [0].Rows[0]["HItemID"])	;
				omodel.HNumber =Pub_Class.ClsPub.isStrNull(Ds.Tables [0].Rows[0]["HNumber"])	;
				omodel.HName =Pub_Class.ClsPub.isStrNull(Ds.Tables [0].Rows[0]["HName"])	;
				omodel.HShortNumber =Pub_Class.ClsPub.isStrNull(Ds.Tables [0].Rows[0]["HShortNumber"])	;
				omodel.HParentID =Pub_Class.ClsPub.isLong(Ds.Tables [0].Rows[0]["HParentID"])	;
				omodel.HLevel =Pub_Class.ClsPub.isLong(Ds.Tables [0].Rows[0]["HLevel"])	;
				omodel.HEndFlag =Pub_Class.ClsPub.isBool(Ds.Tables [0].Rows[0]["HEndFlag"])	;
				omodel.HStopflag =Pub_Class.ClsPub.isBool(Ds.Tables [0].Rows[0]["HStopflag"])	;
				omodel.HRemark =Pub_Class.ClsPub.isStrNull (Ds.Tables [0].Rows[0]["HRemark"] ) ;
				omodel.HHelpCode =Pub_Class.ClsPub.isStrNull (Ds.Tables [0].Rows[0]["HHelpCode"]);
                // HHolidayDate is read as a string, not converted to a date.
                omodel.HHolidayDate = Pub_Class.ClsPub.isStrNull(Ds.Tables[0].Rows[0]["HHolidayDate"]);
				return true;
			}
			catch(Exception ex)
			{
				throw ex;
			}
		}
	}
	#endregion
}
