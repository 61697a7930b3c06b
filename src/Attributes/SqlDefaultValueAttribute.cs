/*
 * Property-only attribute, allowed once per property, that holds a default value as a string in
 * DefaultValue.
 */
using System;

namespace Dallanix.Data.Attributes
{
    [AttributeUsageAttribute(AttributeTargets.Property, AllowMultiple = false)]
    public class SqlDefaultValueAttribute : Attribute
    {
        public string DefaultValue { get; set; }

        public SqlDefaultValueAttribute() { }
    }
}
