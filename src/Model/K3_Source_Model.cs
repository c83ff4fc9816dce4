/*
 * Production resource setting model adding just a string HBarCode to ClsGy_Base_Model.
 */
using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsK3_Source_Model  K3生产资源设置
    /// </summary>
    public class ClsK3_Source_Model : ClsGy_Base_Model
    {
        #region Model

        public string HBarCode { get; set; }

        #endregion Model
    }
}
