/*
 * Declares an empty handler class; its only member is a constructor that does nothing.
 */
using System.Data.Entity;
using Dallanix.Data.Mongo;
using Dallanix.Data.Models.Mongo;
using Dallanix.Data.Handlers;

namespace Dallanix.Data.Handlers
{
    public class InventoryDataHandler
    {
        
        public InventoryDataHandler()
        {

        }


    }
}
