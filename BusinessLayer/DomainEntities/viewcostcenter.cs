/*
 * A flat record of one cost centre's details: code, name, type and subtype, final offer and
 * reference numbers with their dates, phone numbers, the person in charge and address.
 */
using System;

namespace TalvaroLocalApplication.BusinessLayer.DomainEntities
{
    public class viewcostcenter
    {
        public String CC_Code { get; set; }
        public String CC_Name { get; set; }
        public String CC_Type { get; set; }
        public String CC_SubType { get; set; }
        public String Final_Offerno { get; set; }
        public DateTime Final_Offerdate { get; set; }
        public String Ref_No { get; set; }
        public DateTime Ref_Date { get; set; }
        public String CC_Phoneno { get; set; }
        public String CC_Inchargename { get; set; }
        public String Address { get; set; }
        public String CC_Incharge_Phno { get; set; }
    }
}
