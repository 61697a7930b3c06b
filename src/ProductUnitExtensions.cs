/*
 * Reduces product units to id and name pairs. One unit is serialized to a JSON string, while a
 * list is mapped in order to objects that the caller serializes.
 */
using System.Collections.Generic;
using Core;

namespace Dallanix.Data
{
    public static class ProductUnitExtensions
    {
        public static string ToTokenInputJsonString(this ProductUnit unit)
        {
            return CustomJavaScriptSerializer.Serialize(new
            {
                id = unit.Id,
                name = unit.Name
            });
        }
        public static List<object> ToTokenInputJson(this List<ProductUnit> units)
        {
            var json = new List<object>();
            foreach (var u in units)
            {
                json.Add(new
                {
                    id = u.Id,
                    name = u.Name
                });
            }
            return json;
        }
    }
}
