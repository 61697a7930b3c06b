/*
 * Attribute that tags a property with a named collation; AllowMultiple lets one property carry
 * several.
 */
using System;

namespace Dallanix.Data
{
    [AttributeUsage(AttributeTargets.Property, AllowMultiple = true)]
    public class DBCollationAttribute : Attribute
    {		
        public string Name { get; set; }

        public DBCollationAttribute(string Name)
        {
            this.Name = Name;
        }
    }
}
