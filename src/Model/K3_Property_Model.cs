using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsK3_Property_Model  辅助属性设置
    /// </summary>
    public class ClsK3_Property_Model : ClsGy_Base_Model
    {
        #region Model


        #endregion Model
    }
}
