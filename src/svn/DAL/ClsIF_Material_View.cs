/*
 * Looks up materials in the h_v_IF_Material view and loads the matched row into the public omodel
 * field. Lookups by ID, number, drawing number (HPicNo) or short number each run a query. They
 * return false on no rows and otherwise hand the DataSet to GetInfo, which rebuilds omodel from
 * row 0. GetInfoByChartNum converts half-width periods to full-width before searching and accepts
 * only a single match. RefreshView instead fills omodel from the row a user picks in a help
 * dialog. AllowNumber is a standalone check on a code string.
 */
using System;
using SQLHelper;
using DBUtility;

namespace DAL
{
    public class ClsIF_Material_View : ClsGy_Base_View
    {
        /// <summary>
        /// Shared result of every lookup and of RefreshView. GetInfo replaces it with a new model,
        /// while RefreshView overwrites only some fields of the existing one.
        /// </summary>
        public  Model.ClsGy_Material_Model omodel = new Model.ClsGy_Material_Model();

        private ClsCN oCn = new ClsCN();

        public  ClsIF_Material_View()
        {
            MvarReportTitle = "物料设置";
            MvarItemKey = "h_v_IF_Material";
            //默认的查询sql
            SQLName = "Select HItemID,Hnumber 物料代码,Hname 物料名称,HModel 规格型号,HPicNo 图号,HUnitNumber 单位代码,Hunitname 计量单位,HUnitID from h_v_IF_Material where HStopflag=0 Order by HItemID ";
        }
        #region IDisposable 成员
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }
        #endregion 


        public override bool GetInfoByID(long sItemID)
        {
              try
            {
                // The ID is formatted into a quoted literal, so 42 gives HItemID='42'.
                System.Data.DataSet dS=oCn.RunProcReturn("Select * from " + MvarItemKey+ " Where HItemID='"+sItemID.ToString()+"'",MvarItemKey, ref Pub_Class.ClsPub.sExeReturnInfo);
                if (dS.Tables[0].Rows.Count ==0)
                    return false;
                else
                    return this.GetInfo(dS);

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        public override bool GetInfoByNumber(string sNumber)
        {
            try
            {
                System.Data.DataSet dS = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HNumber='" + (sNumber ?? "").Replace("'", "''") + "'", MvarItemKey, ref Pub_Class.ClsPub.sExeReturnInfo);
                if (dS.Tables[0].Rows.Count == 0)
                    return false;
                else
                    return this.GetInfo(dS);

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        //根据图号获取基本资料信息
        public bool GetInfoByPicNo(string sPicNo)
        {
            try
            {
                // Several materials can share a drawing number. Here any count above zero is
                // accepted and only the first returned row is loaded.
                System.Data.DataSet dS = oCn.RunProcReturn("Select * from " + MvarItemKey + " Where HPicNo='" + (sPicNo ?? "").Replace("'", "''") + "'", MvarItemKey, ref Pub_Class.ClsPub.sExeReturnInfo);
                if (dS.Tables[0].Rows.Count == 0)
                    return false;
                else
                    return this.GetInfo(dS);

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }



        /// <summary>
        /// Fills the material model from row 0. Name, number, model and unit text use
        /// ToString().Trim(), which turns DBNull into an empty string, while the ID goes through
        /// Convert.ToInt64 and throws on DBNull.
        /// </summary>
        public override bool GetInfo(System.Data.DataSet DS)
        {
            try
            {
                omodel=new Model.ClsGy_Material_Model();
                omodel.HItemID = Convert.ToInt64(DS.Tables[0].Rows[0]["HItemID"]);
                omodel.HNumber = DS.Tables[0].Rows[0]["HNumber"].ToString().Trim();
                omodel.HName = DS.Tables[0].Rows[0]["Hname"].ToString().Trim();
                omodel.HModel = DS.Tables[0].Rows[0]["HModel"].ToString().Trim();
                omodel.HUnitID = Pub_Class.ClsPub.isLong(DS.Tables[0].Rows[0]["HUnitID"]);
                omodel.HUnitNumber = DS.Tables[0].Rows[0]["HUnitNumber"].ToString().Trim();
                omodel.HUnitName = DS.Tables[0].Rows[0]["HUnitName"].ToString().Trim();
                omodel.HErpclsID = Pub_Class.ClsPub.isLong(DS.Tables[0].Rows[0]["HErpclsID"]);
                omodel.HParentID = Pub_Class.ClsPub.isLong(DS.Tables[0].Rows[0]["HParentID"]);
                omodel.HPicNo = Pub_Class.ClsPub.isStrNull(DS.Tables[0].Rows[0]["HPicNo"]);
                omodel.HShortNumber = Pub_Class.ClsPub.isStrNull(DS.Tables[0].Rows[0]["HShortNumber"]);
                omodel.HUnitGroupID = Pub_Class.ClsPub.isLong(DS.Tables[0].Rows[0]["HUnitGroupID"]);
                omodel.HRemark = Pub_Class.ClsPub.isStrNull(DS.Tables[0].Rows[0]["HRemark"]);
                return true;
            }
            catch (Exception ex)
            {
               throw ex;
            }
        }

        

        

        /// <summary>
        /// Opens the help dialog with the report title and bill name, and prefills its search box
        /// with WherePart. Only an OK result with a current grid row returns true. Cancel, or OK
        /// with no selected row, returns false and leaves omodel untouched.
        /// </summary>
        public override bool RefreshView()
        {
            try
            {
                Pub_Control.frmHlpInfo fr = new Pub_Control.frmHlpInfo();
                String sTmpSQLName = SQLName;
                fr.sTitle = MvarReportTitle;
                fr.sBill = "h_v_IF_Material";
                fr.txtFindInfo.Text = WherePart;
                fr.grdShow.RowTemplate.Height = 20;
                fr.ShowDialog();

                //用户选中了信息
                if (fr.OKTag == Pub_Class.ClsPub.Enum_OKTag.OK)
                {
                    if (fr.grdShow.CurrentRow == null)
                    {
                        return false;
                    }

                    //取简码 名称 ID
                    omodel.HItemID = Pub_Class.ClsPub.isLong(fr.grdShow.Rows[fr.grdShow.CurrentRow.Index].Cells[0].Value);
                    omodel.HNumber = Pub_Class.ClsPub.isStrNull(fr.grdShow.Rows[fr.grdShow.CurrentRow.Index].Cells[1].Value);
                    omodel.HName = Pub_Class.ClsPub.isStrNull(fr.grdShow.Rows[fr.grdShow.CurrentRow.Index].Cells[2].Value);
                    omodel.HModel = Pub_Class.ClsPub.isStrNull(fr.grdShow.Rows[fr.grdShow.CurrentRow.Index].Cells[3].Value);
                    omodel.HUnitID = Pub_Class.ClsPub.isLong(fr.grdShow.Rows[fr.grdShow.CurrentRow.Index].Cells[6].Value.ToString());
                    omodel.HUnitNumber = Pub_Class.ClsPub.isStrNull(fr.grdShow.Rows[fr.grdShow.CurrentRow.Index].Cells[4].Value);
                    omodel.HUnitName = Pub_Class.ClsPub.isStrNull(fr.grdShow.Rows[fr.grdShow.CurrentRow.Index].Cells[5].Value);
                }
                else
                {
                    return false;
                }
                // The dialog is disposed only on the success path reaching this point.
                fr.Dispose();
                fr = null;
              
                return true;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }


        //根据短助记码获取基本资料信息
        public bool GetInfoByShortNum(String sShortNum)
        {
            try
            {
                // The view name is written directly rather than taken from MvarItemKey, though
                // both name the same view. Quotes are doubled and null becomes empty.
                System.Data.DataSet dS = oCn.RunProcReturn("Select * from h_v_IF_Material Where HShortNumber='" + (sShortNum ?? "").Replace("'", "''") + "'", MvarItemKey,ref Pub_Class.ClsPub.sExeReturnInfo);
                if (dS.Tables[0].Rows.Count == 0)
                    return false;
                else
                    return this.GetInfo(dS);

            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        //检查物料代码是否合法
        public  bool AllowNumber(String sCode)
        {
            // Surrounding spaces are ignored, so a blank or whitespace-only code is allowed. Any
            // code containing a half-width period is rejected: "A.1" returns false and "A1"
            // returns true.
            sCode = sCode.Trim();
            if (sCode == "")
            {
                return true;
            }
            else if (sCode.Contains("."))
            {//代码中不能含有.
                return false;
            }
                return true;
        }
        //用来查找凸轮机的图号


        public bool GetInfoByChartNum(String sShortNum)
        {
             try
            {
                //ERP系统的图号全角句点，本系统的查询语句图号是半角的，所以要将半角句点转换成全角句点用到查询中
                sShortNum = sShortNum.Replace(Convert.ToChar("."), Convert.ToChar("。"));
                // Limited to rows with HStopflag=0, and the column list covers exactly the columns
                // GetInfo reads.
                System.Data.DataSet dS = oCn.RunProcReturn("Select HItemID,HNumber,Hname,HModel,HUnitID,HUnitNumber,HUnitName,HErpclsID,HParentID,HPicNo,HShortNumber,HUnitGroupID,HRemark from h_v_IF_Material Where HStopflag=0 and HPicNo='" + sShortNum.Replace("'", "''") + "'", MvarItemKey, ref Pub_Class.ClsPub.sExeReturnInfo);

                //特殊凸轮圆柱端图号会有多个, 则不处理
                if (dS.Tables[0].Rows.Count == 0 || dS.Tables[0].Rows.Count >= 2)
                    return false;
                else
                    return GetInfo(dS);
            }
             catch (Exception ex)
             {
                 throw ex;
             }
            
            
        }


    }
}
