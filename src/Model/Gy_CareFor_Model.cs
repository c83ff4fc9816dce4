using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_CareFor_Model  关怀项目设置
    /// </summary>
    public class ClsGy_CareFor_Model : ClsGy_Base_Model
    {
        #region Model


        #endregion Model
    }
}
