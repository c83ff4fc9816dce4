using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_ConveyType_Model  运输方式设置
    /// </summary>
    public class ClsGy_ConveyType_Model : ClsGy_Base_Model
    {
        #region Model


        #endregion Model
    }
}
