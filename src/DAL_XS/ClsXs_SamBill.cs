/*
 * Carries one sample bill's extended data as public fields with no behaviour: IDs, bill, inner
 * bill and customer numbers, a select type, received money and status, current and next checker,
 * and a numeric status, plus name, date and note groups for HRequester, HManager, HAccManager,
 * HLstManager and HProdMan.
 */
using System;
using System.Windows.Forms;

using Pub_Class;
using DBUtility;
using Model;
using SQLHelper;

namespace DAL
{
    public class ClsXs_SeSampleBill_Extend_Model
    {
        public Int64 HItemID;
        public Int64 HInterID;
        public String HBillNo;
        public String HInnerBillNo;
        public String HCusNumber;
        public String HBacker;
        /// <summary>
        /// HBackDate is a DateTime, while the group dates are strings.
        /// </summary>
        public DateTime HBackDate;

        public String HSelType;

        public String HRequester;
        public String HRequesterDate;
        public String HRequesterNote;

        public Double HReceiveMoney;
        public String HReceiveStatus;

        public String HManager;
        public String HManagerDate;
        public String HManagerNote;

        public String HAccManager;
        public String HAccManagerDate;
        public String HAccManagerNote;

        public String HLstManager;
        public String HLstManagerDate;
        public String HLstManagerNote;

        public String HProdMan;
        public String HProdManDate;
        public String HProdManNote;

        public String HNowChecker;
        public String HNextChecker;

        public Int64 HStatus;

    }
}
