/*
 * Adds a string HBarCode to the members inherited from ClsGy_Base_Model.
 */
using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsA3_Customer_Model  客户设置
    /// </summary>
    public class ClsA3_Customer_Model : ClsGy_Base_Model
    {
        #region Model

        public string HBarCode { get; set; }

        #endregion Model
    }
}
