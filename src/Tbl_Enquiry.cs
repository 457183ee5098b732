/*
 * One contact enquiry with the sender's details and message. Public forms save it with IsActive 1
 * and the current time in Get_Date, and the admin GET Delete sets IsActive to 0.
 */
namespace CalroVio
{
    using System;
    
    public partial class Tbl_Enquiry
    {
        public long Id { get; set; }
        public string FullName { get; set; }
        public string Email { get; set; }
        public string Phone { get; set; }
        public string Message { get; set; }
        public Nullable<long> IsActive { get; set; }
        public Nullable<System.DateTime> Get_Date { get; set; }
    }
}
