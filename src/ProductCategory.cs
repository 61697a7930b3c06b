/*
 * Entity Framework entity for a product category implementing ICategory, with IsDelete and IsShare
 * flags and lazy-loadable links to its product lists and company assignments.
 */
using Dallanix.Data.Interfaces;
using Dallanix.Data.Models;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;

namespace Dallanix.Data
{
    public class ProductCategory : ICategory
    {
        [Key]
        [Column(Order = 0)]

        public long Id { get; set; }

        public string Name { get; set; }

        public bool IsDelete { get; set; }

        public bool IsShare { get; set; }

        public long? ResetTransactionId { get; set; }

        /// <summary>
        /// JsonIgnore keeps Newtonsoft from serializing these lazy collections, which would
        /// otherwise load them.
        /// </summary>
        [JsonIgnore]
        public virtual IList<ProductList> ProductList { get; set; }

        [JsonIgnore]
        public virtual IList<CompanyProductCategory> CompanyProductCategory { get; set; }
    }
}
