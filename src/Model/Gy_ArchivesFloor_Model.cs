using DBUtility;

namespace Model
{
    /// <summary>
    ///ClsGy_ArchivesFloor_Model  档案层设置
    /// </summary>
    public class ClsGy_ArchivesFloor_Model : ClsGy_Base_Model
    {
        #region Model


        #endregion Model
    }
}
