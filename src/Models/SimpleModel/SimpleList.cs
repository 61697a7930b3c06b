using System.Linq;
using System.Collections.Generic;

namespace Dallanix.Data.Models.SimpleModel
{
    /// <summary>
    /// This object list queries that need to return a simple object response
    /// </summary>
    public class SimpleList<T> where T : class
    {
        /// <summary>
        /// Pages are 1-based, so a new list starts at page 1.
        /// </summary>
        public SimpleList()
        {
            CurrentPage = 1;
        }
        public IEnumerable<T> List { get; set; }
        public int Total { get; set; }
        public int CurrentPage { get; set; }

        public decimal TotalValue { get; set; }
        
        /// <summary>
        /// An untyped query left for the caller to page or total further.
        /// </summary>
        public IQueryable Query { get; set; }

    }

}
