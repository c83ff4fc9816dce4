/*
 * Reads mould records from the h_v_K3_Mould view into the public omodel in three ways: by id, by
 * number, or by the user picking a row in a frmHlpInfo_View dialog. GetMouldLife then fills the
 * life figures from h_v_Sc_MouldStockBillList. GetInfo and RefreshView each replace or overwrite
 * omodel, so whichever call runs last decides its contents. RefreshView binds the SQLName query to
 * the dialog grid and copies the chosen row back cell by cell, by column position.
 */
using System;
using System.Data;
using System.Data.SqlClient; 
using Pub_Class;
using Model ;
using DBUtility;
namespace DAL
{	    
	public class ClsIF_Mould_View:ClsGy_Base_View
    {
        public Model.ClsK3_Mould_Model omodel = new ClsK3_Mould_Model();
        SQLHelper.ClsCN oCn = new SQLHelper.ClsCN();
        #region	构造函数
        public ClsIF_Mould_View()
        {
            this.MvarReportTitle = "模具设置";
            this.MvarItemKey = "h_v_K3_Mould";
            // The column order here fixes the cell indexes in RefreshView: 0 id, 1 number, 2 name,
            // 3 model, 4 design life. HPicNo at position 5 is never read back, and reordering
            // these columns breaks that mapping.
            this.SQLName = "Select HItemID,HNumber 模具代码,HName 模具名称, HModel 模具规格,HDesignLife  设计寿命,HPicNo 图号 from h_v_K3_Mould  Order by HNumber ";
        }
        #endregion
        #region	 Dispose 方法
        public void Dispose()
        {
            System.GC.SuppressFinalize(this);
        }
        #endregion
        #region	 GetInfoByID 方法  通过ID获取此项目的资料
        public override bool GetInfoByID(long sItemID)
        {
            System.Data.DataSet ds;
            try
            {
                ds = oCn.RunProcReturn("Select * from " + this.MvarItemKey + " Where HItemID='" + sItemID + "'", (this.MvarItemKey), ref ClsPub.sExeReturnInfo);
                if (ds.Tables[0].Rows.Count == 0)
                {
                    return false;
                }
                else
                {
                    return this.GetInfo(ds);
                }
            }
            catch (System.Exception errZ)
            { throw (errZ); }
            finally
            {       //关闭对象释放内存
                ds = null;
            }
        }
        #endregion
        public override bool GetInfoByNumber(string sNumber)
        {
            System.Data.DataSet ds;
            try
            {
                ds = oCn.RunProcReturn("Select * from " + this.MvarItemKey + " Where HNumber='" + (sNumber ?? "").Replace("'", "''") + "'", (this.MvarItemKey), ref ClsPub.sExeReturnInfo);
                if (ds.Tables[0].Rows.Count == 0)
                {
                    return false;
                }
                else
                {
                    return this.GetInfo(ds);
                }
            }
            catch (System.Exception errZ)
            { throw (errZ); }
            finally
            {       //关闭对象释放内存
                ds = null;
            }
        }

        #region	 GetInfo 方法- 返回数据集获取对象信息
        public override bool GetInfo(System.Data.DataSet DS)
        {
            //给Model对象赋值
			try
			{
            // A new model discards any HUseLife or HLeaveLife set earlier by GetMouldLife.
            omodel = new ClsK3_Mould_Model();   
			omodel.HItemID=ClsPub.isLong(DS.Tables[0].Rows[0]["HItemID"]);
			omodel.HNumber=ClsPub.isStrNull(DS.Tables[0].Rows[0]["HNumber"]);  
			omodel.HName=ClsPub.isStrNull(DS.Tables[0].Rows[0]["HName"]);
			omodel.HModel = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HModel"]);
            omodel.HDesignLife = ClsPub.isLong(DS.Tables[0].Rows[0]["HDesignLife"]);
            omodel.HPicNo = ClsPub.isStrNull(DS.Tables[0].Rows[0]["HPicNo"]);
            return true;
			}
			catch (System.Exception errZ)
			{throw(errZ);}
			finally
			{DS=null;}
        }
        #endregion
        #region RefreshView方法  列表单据
        public override bool RefreshView()
        {
            Pub_Control.frmHlpInfo_View ofrmHlp = new Pub_Control.frmHlpInfo_View();
            String strsql;
            System.Data.DataSet ds;
            try
            {
                strsql = this.SQLName;
                ofrmHlp.sTitle = this.MvarReportTitle;
                ofrmHlp.sBill = "h_v_K3_Mould";
                // Puts WherePart into the dialog's find box; it does not change strsql.
                ofrmHlp.txtFindInfo.Text = this.WherePart;
                // This local connection hides the oCn field for the rest of the method.
                ClsSqlHelper oCn = new ClsSqlHelper();
                ds = oCn.RunProcReturn(strsql, "h_v_K3_Mould");
                // Returns false without showing the dialog when the view has no rows.
                if (ds == null || ds.Tables[0].Rows.Count == 0)
                {
                    return false;
                }
                ofrmHlp.grdShow.DataSource = ds.Tables[0].DefaultView;
                ds.Dispose();
                ds = null;
                ofrmHlp.grdShow.SuspendLayout();
                // The id column is hidden from the user but is still read from cell 0 below.
                ofrmHlp.grdShow.Columns[0].Visible = false;
                // Blocks until the user closes the dialog.
                ofrmHlp.ShowDialog();
                // These indexes must match the column order of SQLName.
                int HItemID = 0;
                int HNumber = 1;
                int HName = 2;
                int HModel = 3;
                int HDesignLife = 4;
                // Only OK copies the chosen row; any other close returns false and leaves omodel
                // as it was.
                if (ofrmHlp.OKTag == ClsPub.Enum_OKTag.OK)
                {
                    // The grid's current row when the dialog closed counts as the user's choice.
                    omodel.HItemID = ClsPub.isLong(ofrmHlp.grdShow.Rows[ofrmHlp.grdShow.CurrentRow.Index].Cells[HItemID].Value);
                    omodel.HNumber = ClsPub.isStrNull(ofrmHlp.grdShow.Rows[ofrmHlp.grdShow.CurrentRow.Index].Cells[HNumber].Value);
                    omodel.HName = ClsPub.isStrNull(ofrmHlp.grdShow.Rows[ofrmHlp.grdShow.CurrentRow.Index].Cells[HName].Value);
                    omodel.HModel = ClsPub.isStrNull(ofrmHlp.grdShow.Rows[ofrmHlp.grdShow.CurrentRow.Index].Cells[HModel].Value);
                    omodel.HDesignLife = ClsPub.isLong(ofrmHlp.grdShow.Rows[ofrmHlp.grdShow.CurrentRow.Index].Cells[HDesignLife].Value);
                }
                else
                {
                    return false;
                }
                ofrmHlp.Dispose();
                ofrmHlp = null;
                return true;
            }
            catch (System.Exception errZ)
            { throw (errZ); }
            finally
            {
                ofrmHlp = null;
            }
        }
        #endregion
        /// <summary>
        /// 获取模具的寿命
        /// </summary>
        public bool GetMouldLife(long HMouldID)
        {
            System.Data.DataSet ds;
            try
            {
                // Filters a different view on HMaterID, so the id passed in is the mould's item id
                // as used in that view.
                ds = oCn.RunProcReturn("Select * from h_v_Sc_MouldStockBillList  Where HMaterID=" + HMouldID, (this.MvarItemKey), ref ClsPub.sExeReturnInfo);
                if (ds.Tables[0].Rows.Count == 0)
                {
                    return false;
                }
                else
                {
                    // Only the first matching row is read, and only these three life fields
                    // change; the other fields of omodel stay as they were.
                    omodel.HDesignLife = ClsPub.isLong(ds.Tables[0].Rows[0]["设计寿命"]);
                    omodel.HUseLife = ClsPub.isLong(ds.Tables[0].Rows[0]["使用寿命"]); 
                    omodel.HLeaveLife = ClsPub.isLong(ds.Tables[0].Rows[0]["剩余寿命"]);
                    return true;
                }
            }
            catch (System.Exception errZ)
            { throw (errZ); }
            finally
            {       //关闭对象释放内存
                ds = null;
            }
        }
        
	}
}
