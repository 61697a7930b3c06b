/*
 * Defines a named unit of measure that products point to as their main or sub unit, and implements
 * ICategory. Its three collections are virtual for EF lazy loading and marked JsonIgnore, so
 * serializing a product together with its units does not recurse back into every product that
 * shares them.
 */
using Dallanix.Data.Interfaces;
using Dallanix.Data.Models;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Data.Entity.Spatial;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Dallanix.Data
{
    public class ProductUnit : Dallanix.Data.Interfaces.ICategory
    {
        [Key]
        [Column(Order = 0)]
        public long Id { get; set; }

        [Required]
        [StringLength(255)]
        public string Name { get; set; }

        public bool IsShare { get; set; }

        [JsonIgnore]
        public virtual IList<ProductList> ProductListMainUnit { get; set; }

        [JsonIgnore]
        public virtual IList<ProductList> ProductListSubUnit { get; set; }

        [JsonIgnore]
        public virtual IList<CompanyProductUnit> CompanyProductUnit { get; set; }

        public bool IsDelete { get; set; }
    }
}
