/*
 * Reads package rows from an Entity Framework context held by this handler. Lookups query the
 * PackageList set by id, by exact name or by name fragments, and FindByName maps two AIS enum
 * values to fixed database names. Changes made to returned entities are stored only when
 * SaveChanges is called. Dispose releases the context, including one a caller passed in.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.Entity;
using Dallanix.Data.Mongo;
using Dallanix.Data.Models.Mongo;
using Dallanix.Data.Handlers;
using System.Linq.Expressions;

namespace Dallanix.Data.Handlers
{
    public class PackageListDataHandler : IDisposable
    {

        protected InvoicingEntities db;


        public PackageListDataHandler()
        {
            db = new InvoicingEntities();
        }

        /// <summary>
        /// Takes a context from the caller, but Dispose on this handler still disposes it.
        /// </summary>
        public PackageListDataHandler(InvoicingEntities db)
        {
            this.db = db;
        }

        public InvoicingEntities Context()
        {
            return this.db;
        }

        public void SaveChanges()
        {
            db.SaveChanges();
        }

        public void Dispose()
        {
            db.Dispose();
        }


        public List<PackageList> GetList()
        {
            // Drops every package whose lower-cased name contains "ais", "early birds" or "free",
            // so names such as "Free Trial" and "AIS-..." are left out of the list.
            var display = db.PackageList.Where(c => !c.PackageName.ToLower().Contains("ais") && !c.PackageName.ToLower().Contains("early birds") && !c.PackageName.ToLower().Contains("free") ).ToList();
            return display;
        }

        public PackageList FindById(int id)
        {
            return db.PackageList.Where(c => c.Id == id).FirstOrDefault();
        }

        public PackageList FindByPackageName(string name)
        {
            return db.PackageList.Where(c => c.PackageName == name).FirstOrDefault();
        }

        public PackageList FindByName(string name)
        {
            // Enum.Parse throws if name is not an AISPackages member, so every name must be a
            // valid member name. Two members map to fixed package names, and any other parsed name
            // is looked up as given. A missing row throws instead of returning null as FindById
            // does.
            var type = (AISPackages)AISPackages.Parse(typeof(AISPackages), name);
            PackageList result = null;
            if (type == AISPackages.AIS_Pack_60_60B)
            {
                result = db.PackageList.Where(c => c.PackageName == "AIS-DALLANIX_60B").FirstOrDefault();
            }
            else if (type == AISPackages.AIS_70_75B)
            {
                result = db.PackageList.Where(c => c.PackageName == "AIS-DALLANIX_75B").FirstOrDefault();
            }
            else
            {
                result = db.PackageList.Where(c => c.PackageName == name).FirstOrDefault();
            }
            if (result == null)
            {
                throw new Exception(name + " does not exist package");
            }
            else
            {
                return result;
            }
        }


        /// <summary>
        /// Uses an exact, case-sensitive match: only "Free Trial" and "Early Birds" return false,
        /// and any other string, null included, returns true.
        /// </summary>
        public bool IsPremiumPackage(string name)
        {
            if (name == "Free Trial" || name == "Early Birds")
                return false;
            else
                return true;
        }

        public PackageList GetFreeTrialPackage()
        {
            return FindByName("FreeTrial");
        }
        public List<PackageList> FindAisPackageList()
        {
            var packageLists = db.PackageList.Where(c => c.PackageName.Contains("AIS-")).ToList();
            if (packageLists.Count == 0)
            {
                throw new Exception("AIS Package not found");
            }
            else
            {
                return packageLists;
            }
        }
    }
}
