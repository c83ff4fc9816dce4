/*
 * Public-field data record with no behaviour: bill and customer ids, a back-by name and date, five
 * check stages each with a checker, date and note, then current and next checker and a numeric
 * status.
 */
using System;

namespace DAL
{
    public class ClsK3_SeOrderBill_CheckExtend_Model
    {
        public long HItemID;               
        public long HInterID;              
        public string HBillNo;             
        public string HCusNumber;          
        public long HCusID;                
        public string HBacker;             
        /// <summary>
        /// Unlike the check dates below, which are strings and default to null, this is a DateTime
        /// value and defaults to DateTime.MinValue when never set.
        /// </summary>
        public DateTime HBackDate;         
        public string HDataChecker;        
        public string HDataCheckDate;      
        public string HDataCheckNote;      
        public string HOverRateChecker;    
        public string HOverRateCheckDate;  
        public string HOverRateCheckNote;  
        public string HProdAbilityChecker; 
        public string HProdAbilityCheckDate;
        public string HProdAbilityCheckNote;
        public string HCostChecker;        
        public string HCostCheckDate;      
        public string HCostCheckNote;      
        public string HAccAgeChecker;      
        public string HAccAgeCheckDate;    
        public string HAccAgeCheckNote;    
        public string HNowChecker;         
        public string HNextChecker;        
        public long HStatus;
    }
}
