/*
 * Saves production-resource records (Gy_Source) of a coded tree, with SQL built from the public
 * oModel. AddNew inserts a row and ModifyByID updates one; each then marks the row's parent as a
 * non-leaf, all inside one transaction on oCn. ModifyByID also runs the h_p_Gy_UpdateNumber
 * procedure with the new and old codes, so a caller must set HOldNumber before calling it.
 * HavParentCode looks up another active row by code and writes its ID into oModel. Failures roll
 * back the transaction and rethrow.
 */
using System;
using System.Data;
using DBUtility;
using Pub_Class;
using Model;
using SQLHelper;
namespace DAL
{
	/// <summary>
	/// 类名：Gy_Source
	/// 描述：Gy_Source增删改查操作类。
	/// </summary>
	public class ClsGy_Source_Ctl:ClsGy_Base_Ctl
	{
		private SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
		public Model.ClsGy_Source_Model oModel = new Model.ClsGy_Source_Model();
		/// <summary>
		/// Must hold the code stored before the edit when ModifyByID runs. If it is null, the
		/// concatenation passes just "." to the procedure.
		/// </summary>
		public string HOldNumber;//原来编码用于修改的时候能找到原来的子节点来修改
		#region 构造函数

		public ClsGy_Source_Ctl()
		{
			MvarItemKey="Gy_Source";
			MvarReportTitle = "生产资源设置";
			
			// Replaces the instance made by the field initializer, so every new controller starts
			// with an empty model.
			oModel = new ClsGy_Source_Model();
		}
		#endregion 构造函数

		/// <summary>
		/// 转义SQL字符串中的单引号
		/// </summary>
		private static string SqlStr(string sValue)
		{
			return sValue == null ? sValue : sValue.Replace("'", "''");
		}

		#region 新增信息
		///<summary>
		///<para>方法:新增基础资料信息(Gy_Source)数据实例        </para>
		///<para>功能:根据Gy_Source实义字段</para>
		///<para>返回: bool 成功与否        </para>
		///<para>最后修改日期：2009-04-21 </para>  
		///</summary>
		public override bool AddNew()
		{
			try
			{
				oCn.BeginTran();
				// String fields are quoted and escaped, and numbers are concatenated as is.
				// Booleans become 1 or 0: HEndFlag true is written as 1.
				oCn.RunProc("Insert into "+MvarItemKey + "  " 
				+"(HNumber,HName,HHelpCode,HShortNumber,HParentID,HType,HRelationID,HCenterID,HEquipFileID_K3,HDeptID,HLevel,HEndFlag,HStopflag,HRemark,HProcID,HBarCode,HOverTimes ,HWorkTimes,HMaxWorkTimes,HMinAdd,HClassCount,HGroupID,HGroupK3ID) " 
				+" Values('"
				+ SqlStr(oModel.HNumber) + "'"
				+",'"+ SqlStr(oModel.HName) + "'"
				+",'"+ SqlStr(oModel.HHelpCode) + "'"
				+",'"+ SqlStr(oModel.HShortNumber) + "'"
				+","+ oModel.HParentID + ""
				+",'"+ SqlStr(oModel.HType) + "'"
				+","+ oModel.HRelationID + ""
				+","+ oModel.HCenterID + ""
				+","+ oModel.HEquipFileID_K3 + ""
				+","+ oModel.HDeptID + ""
				+","+ oModel.HLevel + ""
				+","+  Convert.ToString(oModel.HEndFlag?1:0) + ""
				+","+ Convert.ToString(oModel.HStopflag?1:0) + ""
				+",'"+ SqlStr(oModel.HRemark) + "'"
				+","+ oModel.HProcID + ","
				+"'"+ SqlStr(oModel.HBarCode) + "',"
				+""+ oModel.HOverTimes + ","
				+"" + oModel.HWorkTimes + ","
				+"" + oModel.HMaxWorkTimes + ","
				+"" + oModel.HMinAdd + ","
				+"" + oModel.HClassCount  + ","
				+"" + oModel.HGroupID  + ","
				+"" + oModel.HGroupK3ID  + ""
				+")"
				,ref ClsPub.sExeReturnInfo
				);
				//修改父节点为非末级
				oCn.RunProc("Update "+MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID,ref ClsPub.sExeReturnInfo);
				// The insert and the parent update commit together. If either throws, the catch
				// rolls both back.
				oCn.Commit();
				return true;
			}
			catch(System.Exception e)
			{
				oCn.RollBack();
				throw e;
			}
		}
		#endregion 新增信息

		#region 修改信息
			
		///<summary>
		///<para>方法:修改基础资料信息(Gy_Source)        </para>
		///<para>功能:根据Gy_Source实义字段</para>
		///<para>参数:Int64 HItemID 主键</para>
		///<para>返回: bool 成功与否        </para>
		///<para>最后修改日期：2009-04-21 </para>  
		///</summary>
		public override bool ModifyByID(Int64 sItemID)
		{
			try
			{
				//更新基础数据
				
				oCn.BeginTran();
				// Three steps share one transaction: update the row by sItemID, then call
				// h_p_Gy_UpdateNumber with the table name and both codes, each followed by a dot
				// (old 01 and new 02 give '02.' and '01.'), then clear HEndflag on the new parent.
				oCn.RunProc("Update "+MvarItemKey + " set  " 
					+" HNumber='"+ SqlStr(oModel.HNumber) + "'"
					+" ,HName='"+ SqlStr(oModel.HName) + "'"
					+" ,HShortNumber='"+ SqlStr(oModel.HShortNumber) + "'"
					+" ,HHelpCode='"+ SqlStr(oModel.HHelpCode) + "'"
					+" ,HLevel="+ oModel.HLevel + ""
					+" ,HParentID="+ oModel.HParentID + ""
					+" ,HProcID="+ oModel.HProcID + ""
					+" ,HEquipFileID_K3="+ oModel.HEquipFileID_K3 + ""	
					+" ,HRelationID="+ oModel.HRelationID + ""
					+" ,HCenterID="+ oModel.HCenterID + ""	
					+" ,HType='"+ SqlStr(oModel.HType) + "'"	
					+" ,HBarCode='"+ SqlStr(oModel.HBarCode) + "'"
					+" ,HOverTimes="+ oModel.HOverTimes + ""	
					+" ,HWorkTimes="+ oModel.HWorkTimes + ""	
					+" ,HMaxWorkTimes="+ oModel.HMaxWorkTimes + ""	
					+" ,HMinAdd="+ oModel.HMinAdd + ""
					+" ,HClassCount="+ oModel.HClassCount + ""
					+" ,HGroupID="+ oModel.HGroupID + ""
					+" ,HGroupK3ID="+ oModel.HGroupK3ID + ""
					+" ,HDeptID="+ oModel.HDeptID + ""	
					+" ,HEndflag="+ Convert.ToString(oModel.HEndFlag?1:0) +""
					+" ,HStopflag="+ Convert.ToString(oModel.HStopflag?1:0) +""
					+" ,HRemark= '"+ SqlStr(oModel.HRemark) +"'"
					+" Where HItemID="+sItemID + "",ref ClsPub.sExeReturnInfo
					);

				//修改该节点的子编码
				oCn.RunProc("exec h_p_Gy_UpdateNumber '"+MvarItemKey+"','"+SqlStr(oModel.HNumber)+".','"+SqlStr(this.HOldNumber)+".'"  
					,ref ClsPub.sExeReturnInfo
					);
				//修改父节点为非末级
				oCn.RunProc("Update "+MvarItemKey + " set HEndflag=0 where HItemID=" + oModel.HParentID,ref ClsPub.sExeReturnInfo);
				oCn.Commit();
				return true;
			}
			catch(System.Exception e)
			{
				// Undoes every statement run since BeginTran, then rethrows the exception so the
				// caller sees the failure and not a false result.
				oCn.RollBack();
				throw e;
			}
		}
		#endregion 修改信息

		/// <summary>
		/// 判断基础资料上级是否存在
		/// </summary>
		/// <param name="sCode">基础资料号</param>
		/// <param name="sItemID">基础资料ID</param>
		/// <returns></returns>
		public override bool HavParentCode(string sCode,Int64 sItemID)
		{
			try
			{
				// Searches only active rows (HStopflag=0) whose HNumber equals sCode and whose
				// HItemID differs from sItemID, so the record being edited never matches itself.
				DataSet Ds = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HStopflag=0 and HNumber='" + SqlStr(sCode) + "' and HItemID<>"+String.Concat(sItemID),MvarItemKey,ref ClsPub.sExeReturnInfo);
				if(Ds.Tables[0].Rows.Count==0)return false;
				// Side effect: oModel.HItemID is overwritten with the found row's ID. A caller
				// that still needs the model's own ID must save it first.
				oModel.HItemID = Convert.ToInt64(Ds.Tables[0].Rows[0]["HItemID"]);
				return true;
			}
			catch(Exception e)
			{
				throw e;
			}
		}
	}
}
