/*
 * The Entity Framework context for the admin, email-lead and enquiry tables. Its model and
 * database come from the connection string named CalroVio_DBEntities.
 */
namespace CalroVio
{
    using System.Data.Entity;
    using System.Data.Entity.Infrastructure;
    
    public partial class CalroVio_DBEntities : DbContext
    {
        public CalroVio_DBEntities()
            : base("name=CalroVio_DBEntities")
        {
        }
    
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // Throwing here blocks Code First model building, so the model must come from the
            // metadata in that connection string.
            throw new UnintentionalCodeFirstException();
        }
    
        public virtual DbSet<AdminLogin> AdminLogins { get; set; }
        public virtual DbSet<Tbl_EmailLeads> Tbl_EmailLeads { get; set; }
        public virtual DbSet<Tbl_Enquiry> Tbl_Enquiry { get; set; }
    }
}
