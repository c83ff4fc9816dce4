using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_ConveyComp_Model  运输公司设置
    /// </summary>
    public class ClsGy_ConveyComp_Model : ClsGy_Base_Model
    {
        #region Model


        #endregion Model
    }
}
