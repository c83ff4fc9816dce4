/*
 * Maintains material extension rows and creates derived K3 materials. AddNew begins a transaction
 * on oCn, calls the base delete with the model's HItemID, inserts the full model into
 * K3_Material_Extend, then commits. AddMaterial builds a material whose number is a base number
 * with sRoutingFlow appended. It returns true early if that number already exists and false if the
 * base material is missing. Otherwise it copies the base material's tree position, units and
 * class, and calls the K3 procedure h_p_K3_Gy_AddMaterial on a separate K3 connection, passing
 * result text back through sReturn.
 */
using System;
using System.Data;
using System.Data .SqlClient ;
using DBUtility ;
using SQLHelper;
using Pub_Class;
using Model;

namespace DAL
{
	/// <summary>
    /// 数据层：K3物料设置
	/// </summary>
	public class ClsK3_Material_Ctl : ClsGy_Base_Ctl
	{
		ClsCN  oCn =new ClsCN ();

        public Model.ClsK3_Material_Model oModel = null;
		/// <summary>
        /// 公共属性，使得架构完整性
		/// </summary>
		public ClsK3_Material_Ctl()
		{
			base.MvarItemKey="K3_Material_Extend";
			base.MvarReportTitle="物料设置";
            oModel = new Model.ClsK3_Material_Model();
		}

        /// <summary>
        /// 重写增加函数
        /// </summary>
        /// <returns></returns>
        public override bool AddNew()
        {
            try
            {
                oCn.BeginTran();
                // The delete is keyed on HItemID here, so saving a changed HNumber under the same
                // ID replaces that ID's row.
                base.DeleteByID(oModel.HItemID);
                // The sixteen columns and sixteen values must stay in the same order; text values
                // are quote-doubled, numbers use ToString, and HPhaseFlag is written as 1 or 0.
                oCn.RunProc( "Insert into " + base.MvarItemKey  +
                    "  (HItemID,HNumber,HhgNumber,HBigPackPrice,HColorMidPackPrice,HWhiteMidPackPrice,HColorSmlPackPrice,HWhiteSmlPackPrice,HPaperCardPrice,HPlasticBagPrice,HPlasticCardPrice,HPhaseFlag,HBarCode,HProcID,HMaterID,HMaterNumber) " +
                    " Values(" + oModel.HItemID.ToString() + ",'" +
                    (oModel.HNumber ?? "").Replace("'", "''") + "','" +
                    (oModel.HhgNumber ?? "").Replace("'", "''") + "'," +
                    oModel .HBigPackPrice.ToString ()  + "," +
                    oModel.HColorMidPackPrice.ToString() + ","+
                    oModel.HWhiteMidPackPrice.ToString() + ","+
                    oModel.HColorSmlPackPrice.ToString() + ","+
                    oModel.HWhiteSmlPackPrice.ToString() + ","+
                    oModel.HPaperCardPrice.ToString() + ","+
                    oModel.HPlasticBagPrice.ToString() + ","+
                    oModel.HPlasticCardPrice.ToString() + ","+
                    Convert.ToString (oModel .HPhaseFlag?1:0)+",'"+
                    (oModel .HBarCode ?? "").Replace("'", "''") +"',"+
                    oModel.HProcID.ToString() + "," +
                    oModel.HMaterID.ToString() + ",'" +
                    (oModel.HMaterNumber ?? "").Replace("'", "''") + "')", ref ClsPub.sExeReturnInfo);

                oCn.Commit();
                return true;
            }
            catch (System.Exception f)
            {
                // Any failure rolls back the oCn transaction and rethrows, so AddNew never returns
                // false.
                oCn.RollBack();
                throw f;
            }
        }
        //新增物料
        public bool AddMaterial(string sMaterNumber, string sRoutingFlow, ref string sReturn)
        {
            // The two lookups below read through oCn; only the procedure call runs on this K3
            // connection and its transaction.
            ClsCNK3 oCnK3 = new ClsCNK3();
            DataSet DtS = new DataSet();
            long HUserID = 0;
            string HUserName = "";
            long HParentID = 0;
            long HLevel = 0;
            string HNumber = "";
            string HShortNumber = "";
            string HName = "";
            string HModel = "";
            long HUnitGroupID = 0;
            long HUnitID = 0;
            long HErpclsid = 0;
            long HAcctID =0;
            string HProcIDName = "";
            //判断是否已存在
            DtS = oCn.RunProcReturn("select * from h_v_IF_Material  where HNumber='" + (sMaterNumber + sRoutingFlow).Replace("'", "''")  + "'", "h_v_IF_Material");
            if (DtS.Tables[0].Rows.Count > 0)
            {
                sReturn = "物料已存在！";
                return true;
            }
            // The base material is found by sMaterNumber alone, and its row supplies every value
            // sent to K3.
            DtS = oCn.RunProcReturn("select * from h_v_IF_Material  where HNumber='" + (sMaterNumber ?? "").Replace("'", "''")  + "'", "h_v_IF_Material");
            if (DtS == null || DtS.Tables[0].Rows.Count == 0)
            {
                sReturn = "未查询到基础物料信息！";
                return false;
            }
            // The current user name is sent as text, and also through ClsPub.GetUser_K3 for the
            // numeric ID the procedure takes.
            HUserID = ClsPub.GetUser_K3(ClsPub.CurUserName);
            HUserName = ClsPub.CurUserName;
            HParentID = ClsPub.isLong(DtS.Tables[0].Rows[0]["HParentID"]);
            HLevel = ClsPub.isLong(DtS.Tables[0].Rows[0]["HLevel"]);
            // Number, short number, name and model all get sRoutingFlow appended, e.g. 'A01' gives
            // 'A01R1'; parent, level, unit group, unit, class and account are copied unchanged.
            HNumber = ClsPub.isStrNull(DtS.Tables[0].Rows[0]["HNumber"]) + sRoutingFlow;
            HShortNumber = ClsPub.isStrNull(DtS.Tables[0].Rows[0]["HShortNumber"]) + sRoutingFlow;
            HName = ClsPub.isStrNull(DtS.Tables[0].Rows[0]["HName"]) + sRoutingFlow;
            HModel = ClsPub.isStrNull(DtS.Tables[0].Rows[0]["HModel"]) + sRoutingFlow;
            HUnitGroupID = ClsPub.isLong(DtS.Tables[0].Rows[0]["HUnitGroupID"]);
            HUnitID = ClsPub.isLong(DtS.Tables[0].Rows[0]["HUnitID"]);
            HErpclsid = ClsPub.isLong(DtS.Tables[0].Rows[0]["HErpclsid"]);
            HAcctID = ClsPub.isLong(DtS.Tables[0].Rows[0]["HAcctID"]);
            try
            {
                oCnK3.BeginTran();     
                //调用K3接口增加物料
                oCnK3.RunProc("exec h_p_K3_Gy_AddMaterial " +
                        HUserID.ToString() + ",'" +
                        (HUserName ?? "").Replace("'", "''") + "'," +
                        HParentID.ToString() + "," +
                        HLevel.ToString() + ",'" +
                        HNumber.Replace("'", "''") + "','" +
                        HShortNumber.Replace("'", "''") + "','" +
                        HName.Replace("'", "''") + "','" +
                        HModel.Replace("'", "''") + "'," +
                        HUnitGroupID.ToString() + "," +
                        HUnitID.ToString() + "," +
                        HErpclsid.ToString() + "," +
                        HAcctID.ToString() + ",'"+
                        HProcIDName +"'" );
                oCnK3.Commit();
                sReturn = "新增成功！";
                return true;
            }
            catch (System.Exception f)
            {
                // Rolls back the K3 transaction, puts the message in sReturn and rethrows, so the
                // caller has both the text and the exception.
                oCnK3.RollBack();
                sReturn = f.Message;
                throw f;
            }
        }
    }
}
