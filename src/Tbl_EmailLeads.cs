/*
 * One email-signup row. IsActive 1 shows it, 0 hides it, and Get_Date is when it was saved.
 */
namespace CalroVio
{
    using System;
    
    public partial class Tbl_EmailLeads
    {
        public long Id { get; set; }
        public string Email { get; set; }
        public Nullable<long> IsActive { get; set; }
        public Nullable<System.DateTime> Get_Date { get; set; }
    }
}
