/*
 * Console demo that inserts one record through a maintenance object and reads it back through a
 * view object, printing HItemID, HNumber and HName. It returns 1 if the code is already taken or
 * the read fails, and 0 otherwise.
 */
using System;
using DAL;

namespace Example
{
    /// <summary>
    /// 示例：通过仓位组的维护类新增一条基础资料，再通过其查询类读回并打印
    /// </summary>
    public static class Program
    {
        public static int Main(string[] args)
        {
            // With no arguments the code is G followed by the current time, so 14:05:09 gives
            // G140509.
            string sNumber = args.Length > 0 ? args[0] : "G" + DateTime.Now.ToString("HHmmss");
            ClsGy_StockPlaceGroup_Ctl oCtl = new ClsGy_StockPlaceGroup_Ctl();
            if (oCtl.HavParentCode(sNumber, 0))
            {
                Console.WriteLine("代码已存在：" + sNumber);
                return 1;
            }
            oCtl.oModel.HNumber = sNumber;
            oCtl.oModel.HName = args.Length > 1 ? args[1] : "示例仓位组";
            oCtl.oModel.HEndFlag = true;
            oCtl.AddNew();

            ClsGy_StockPlaceGroup_View oView = new ClsGy_StockPlaceGroup_View();
            if (!oView.GetInfoByNumber(sNumber))
            {
                Console.WriteLine("没有读回：" + sNumber);
                return 1;
            }
            Console.WriteLine("HItemID=" + oView.omodel.HItemID + " HNumber=" + oView.omodel.HNumber + " HName=" + oView.omodel.HName);
            return 0;
        }
    }
}
