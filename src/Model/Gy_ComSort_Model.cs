using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_ComSort_Model  公司类别设置
    /// </summary>
    public class ClsGy_ComSort_Model : ClsGy_Base_Model
    {
        #region Model


        #endregion Model
    }
}
