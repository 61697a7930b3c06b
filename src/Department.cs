/*
 * Entity Framework row for a company department, with audit fields and a collection of its
 * employees.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Data.Entity;

namespace Dallanix.Data
{    
    public class Department
    {
        /// <summary>
        /// The constructor leaves Employees null, so assign or load it before adding employees.
        /// </summary>
        public Department()
        {
            
        }

        [Key]
        public long Id { get; set; }

        [Required]
        public string Name { get; set; }

        /// <summary>
        /// Code allows up to 2000 characters; Name is required but has no length limit.
        /// </summary>
        [StringLength(2000)]
        public string Code { get; set; }

        [DefaultValue(false)]
        public bool IsDelete { get; set; }

        public long CompanyId { get; set; }

        public long CreatedBy { get; set; }

        public long ModifiedBy { get; set; }

        /// <summary>
        /// DisplayFormat changes only how the date is shown and edited, as day/month/year, not how
        /// it is stored.
        /// </summary>
        [DataType(DataType.Date)]
        [DisplayFormat(DataFormatString = "{0:dd/MM/yyyy}", ApplyFormatInEditMode = true)]
        public DateTime CreatedOn { get; set; }

        [DisplayFormat(DataFormatString = "{0:dd/MM/yyyy}", ApplyFormatInEditMode = true)]
        public DateTime ModifiedOn { get; set; }

        public virtual Company Company { get; set; }

        /// <summary>
        /// DepartmentId names the key property on Employee that links each employee to this
        /// department.
        /// </summary>
        [ForeignKey("DepartmentId")]
        public virtual IList<Employee> Employees { get; set; }
    }
}
