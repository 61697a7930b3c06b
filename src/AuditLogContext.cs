/*
 * Entity Framework 6 context over a single audit-log table. The constructor switches off proxy
 * creation and lazy loading, so queried rows are plain objects whose related data loads only when
 * requested explicitly. OnModelCreating runs when the model is first built and replaces the
 * naming, cascade, decimal and annotation conventions.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Data.Entity.ModelConfiguration.Conventions;
using System.Linq;

namespace Dallanix.Data
{
    public class AuditLogContext : DbContext
    {
        public AuditLogContext(string connectionString)
            : base(connectionString)
        {
            Configuration.ProxyCreationEnabled = false;
            Configuration.LazyLoadingEnabled = false;
        }
        public virtual DbSet<Dallanix.Data.Models.AuditLog> AuditLog { get; set; }
        protected override void OnModelCreating(DbModelBuilder modelBuilder)
        {
            // Each property marked with DBCollationAttribute gets a "COLLATE" column annotation
            // holding the attribute's Name; Single throws if a property carries more than one.
            modelBuilder.Conventions.Add(new AttributeToColumnAnnotationConvention<DBCollationAttribute, string>(
            "COLLATE",
            (property, attributes) => attributes.Single().Name));

            modelBuilder.Conventions.Remove<PluralizingTableNameConvention>();
            modelBuilder.Conventions.Remove<ManyToManyCascadeDeleteConvention>();
            modelBuilder.Conventions.Remove<OneToManyCascadeDeleteConvention>();
            // Every decimal maps to precision 23, scale 8 instead of EF's default of 18 and 2, so
            // 1234.56789012 keeps all eight fractional digits.
            modelBuilder.Conventions.Remove<DecimalPropertyConvention>();
            modelBuilder.Conventions.Add(new DecimalPropertyConvention(precision: 23, scale: 8));

            modelBuilder.Conventions.Add(new AttributeToColumnAnnotationConvention<System.ComponentModel.DefaultValueAttribute, string>(
                   "SqlDefaultValue",
                   (p, attributes) => attributes.SingleOrDefault().Value.ToString()));

            // SourceDocument is stored inline in the audit row: its navigation properties stay out,
            // and its base VATRate gets a column apart from its own VatRate.
            modelBuilder.ComplexType<Dallanix.Data.Models.SourceDocument>().Ignore(d => d.Gallery).Ignore(d => d.Contact);
            modelBuilder.ComplexType<Dallanix.Data.Models.SourceDocument>().Property(d => d.VATRate).HasColumnName("SourceDocument_BaseVATRate");
        }
    }
}
