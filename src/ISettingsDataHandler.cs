using System;
using System.Linq;
using System.Linq.Expressions;

namespace Dallanix.Data
{
    /// <summary>
    /// Interface contract of a Database Getting Functionality for any U.I. Implementation on Next Gen base system will have options to switching from SQL Server to Mongos.
    /// </summary>
    public interface ISettingsDataHandler<T>
    {
        /// <summary>
        /// Saves Document.
        /// </summary>
        /// <param name="item"></param>
        void SaveSettings(CreateUpdateMode mode, T item);
        
        /// <summary>
        /// Returns first document that matches the criteria
        /// </summary>
        /// <param name="where"></param>
        /// <param name="navigationProperties"></param>
        /// <returns></returns>
        CompanyPreferences FindSettings(Expression<Func<T, bool>> where, params Expression<Func<T, object>>[] navigationProperties);

    }
}
