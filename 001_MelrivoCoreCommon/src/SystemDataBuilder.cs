using Melrivo.DataModel;
using Melrivo.Reposit.Contract;

namespace Melrivo.Core.Common
{
    /// <summary>
    ///  
    ///     Create and initialize system data at first initialization
    ///  
    /// </summary>
    public class SystemDataBuilder
    {
        IPrirevelReposit _prirevelReposit = null;

        SysDataSettingsBuilder _sysDataSettingsBuilder = null;

        SysDataModelsBuilder _sysDataModelsBuilder = null;

        public SystemDataBuilder(IPrirevelReposit prirevelReposit)
        {
            _prirevelReposit = prirevelReposit;
            _sysDataSettingsBuilder = new SysDataSettingsBuilder(prirevelReposit);
            _sysDataModelsBuilder = new SysDataModelsBuilder(_prirevelReposit);
        }

        /// <summary>
        ///  
        ///     Build the all data needed to initialize the executable
        ///  
        /// </summary>
        public bool Build()
        {
            // Settings are built before models so that language codes already exist when model
            // data is created.
            _sysDataSettingsBuilder.Build();
            _sysDataModelsBuilder.Build();
            // Always true; the return values of both builders are ignored.
            return true;
        }
    }
}
