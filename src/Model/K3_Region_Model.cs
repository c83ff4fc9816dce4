using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsK3_Region_Model  区域设置
    /// </summary>
    public class ClsK3_Region_Model : ClsGy_Base_Model
    {
        #region Model


        #endregion Model
    }
}
