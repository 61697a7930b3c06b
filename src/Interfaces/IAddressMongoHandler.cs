using Core.Interface;
using System.Collections.Generic;

namespace Dallanix.Data.Interfaces
{
    /// <summary>
    /// Reads Thai address lookup data from the document store.
    /// </summary>
    public interface IAddressMongoHandler
    {
        /// <summary>
        /// Exposes the store context; callers wrap the handler in using so Dispose runs.
        /// </summary>
        IMongoDBContext Context();

        /// <summary>
        /// Dispose Total DB Context, should be called right before send back. Should always wrap with using.
        /// </summary>
        void Dispose();

        List<Province> FindProvince();

        List<Amphur> FindAmphur();

        /// <summary>
        /// Narrows a province to its amphurs, and an amphur to its districts.
        /// </summary>
        List<Amphur> FindAmphurByProvinceCode(long provinceCode);

        List<District> FindDistrictByAmphurCode(long amphurCode);
    }

}
