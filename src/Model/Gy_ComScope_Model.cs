using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_ComScope_Model  公司规模设置
    /// </summary>
    public class ClsGy_ComScope_Model : ClsGy_Base_Model
    {
        #region Model


        #endregion Model
    }
}
