/*
 * Category contract with an id, a name, a share flag and a delete flag.
 */
using Dallanix.Data.Mongo;
using Dallanix.Data.Models.Mongo;

namespace Dallanix.Data.Interfaces
{
    public interface ICategory
    {
        long Id { get; set; }

        string Name { get; set; }

        bool IsShare { get; set; }

        bool IsDelete { get; set; }
    }
}
