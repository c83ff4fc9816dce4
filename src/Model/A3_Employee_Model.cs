/*
 * Adds a string HBarCode to the members inherited from ClsGy_Base_Model.
 */
using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsA3_Employee_Model  职员设置
    /// </summary>
    public class ClsA3_Employee_Model : ClsGy_Base_Model
    {
        #region Model

        public string HBarCode { get; set; }

        #endregion Model
    }
}
