/*
 * Entity Framework mapping for ContactView that makes Id its key and binds it to the ContactView
 * table.
 */
namespace Dallanix.Data.Models
{
    using System.Data.Entity;
    using System.Data.Entity.ModelConfiguration;

    public class ContactViewConfiguration : EntityTypeConfiguration<ContactView>
    {
        public ContactViewConfiguration()
        {
            this.HasKey(t => t.Id);
            this.ToTable("ContactView");
        }
    }
}
