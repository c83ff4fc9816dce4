/*
 * Like the supplier record, adds just an HBarCode string to the base fields.
 */
using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsA3_WareHouse_Model  仓库设置
    /// </summary>
    public class ClsA3_WareHouse_Model : ClsGy_Base_Model
    {
        #region Model

        public string HBarCode { get; set; }

        #endregion Model
    }
}
