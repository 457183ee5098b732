/*
 * One admin account row. The change-password action matches Id and Password against the session,
 * and Password holds the Base64 MD5 text it computes.
 */
namespace CalroVio
{
    using System;
    
    public partial class AdminLogin
    {
        public long Id { get; set; }
        public string UserName { get; set; }
        public string Password { get; set; }
        public Nullable<long> Role { get; set; }
        public Nullable<long> IsActive { get; set; }
    }
}
