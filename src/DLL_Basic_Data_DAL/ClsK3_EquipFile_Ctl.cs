/*
 * Writes one equipment extension record from oModel into the K3_EquipFile_Extend table. AddNew
 * opens a transaction on its own connection, calls DeleteByID for the same HItemID, inserts the
 * new row and commits; on any exception it rolls back and rethrows.
 */
using Model;
using System;
using System.Windows.Forms;

using DBUtility;
using SQLHelper;
using Pub_Class;

namespace DAL
{
    /// <summary>
    /// 单据界面更新数据 ClsK3_EquipFile_Ctl
    /// </summary>
    public class ClsK3_EquipFile_Ctl : ClsGy_Base_Ctl
    {
        /// <summary>
        /// The caller fills this before calling AddNew; its HItemID, HNumber and HBarCode are the
        /// values written.
        /// </summary>
        public Model.ClsK3_EquipFile_Model oModel;

        ClsCN oCn = new ClsCN();

        #region 方法
        public ClsK3_EquipFile_Ctl()
        {
            MvarItemKey = "K3_EquipFile_Extend";
            MvarReportTitle = "设备设置";

            oModel = new Model.ClsK3_EquipFile_Model();
        }

        /// <summary>
        /// 新增设备扩展数据
        /// </summary>
        /// <returns></returns>
        public override bool AddNew()
        {
            try
            {
                oCn.BeginTran();

                DeleteByID(oModel.HItemID);

                // Null text becomes empty and single quotes are doubled, so A'B is stored from the
                // literal 'A''B'; HItemID goes into the SQL unquoted.
                oCn.RunProc("Insert into " + MvarItemKey + "  (HItemID,HNumber,HBarCode)" + 
                    "  Values(" + oModel.HItemID +  ",'" + (oModel.HNumber ?? "").Replace("'", "''") + "','" + (oModel.HBarCode ?? "").Replace("'", "''") + "')", ref ClsPub.sExeReturnInfo);

                oCn.Commit();
                return true;
            }
            catch (Exception exp)
            {
                // AddNew never returns false: it either returns true or rethrows after the
                // rollback.
                oCn.RollBack();
                throw exp;
            }
        }
        #endregion
    }
}
