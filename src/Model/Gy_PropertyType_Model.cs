using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_PropertyType_Model  辅助属性类别设置
    /// </summary>
    public class ClsGy_PropertyType_Model : ClsGy_Base_Model
    {
        #region Model


        #endregion Model
    }
}
