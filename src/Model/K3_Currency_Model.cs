/*
 * Currency setting model extending ClsGy_Base_Model with just one added string, HhgNumber.
 */
using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsK3_Currency_Model  币别设置
    /// </summary>
    public class ClsK3_Currency_Model : ClsGy_Base_Model
    {
        #region Model

        public string HhgNumber { get; set; }

        #endregion Model
    }
}
