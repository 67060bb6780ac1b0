/*
 * Opens or creates the application's repository at startup. A caller builds it with the
 * application-data folder path, may pick a back end through UseRepositoryTarget (LiteDB by
 * default), and then calls Start. For the LiteDB target, Start first prepares the data folder and
 * its connection string, then builds the repository. It then either creates the store and seeds
 * built-in data through CreateDataSystem or opens the existing store. RepositoryCreated reports
 * whether that creation branch ran.
 */
using System;
using Melrivo.Reposit.Contract;
using NLog;
using Melrivo.Reposit.LiteDB;
using Melrivo.Reposit.InMemory;
using Melrivo.DataModel;
using Melrivo.Core.Common;

namespace Melrivo.UI.common
{
    public class AppBootstrap
    {
        // properties -----------------------------------------------------------------------------
        public Boolean RepositoryCreated { get; private set; }
        
        // public methods -------------------------------------------------------------------------
        public AppBootstrap(string specialFolderApplicationData)
        {
            RepositoryCreated = false;
            _specialFolderApplicationData = specialFolderApplicationData;
        }

        /// <summary>
        /// The target is only read inside Start, so this must be called before Start to take
        /// effect.
        /// </summary>
        public void UseRepositoryTarget(AppBootstrapDef.RepositoryTarget target)
        {
            _repositoryTarget = target;
        }

        public void Start(out IPrirevelReposit prirevelReposit)
        {
            prirevelReposit = null;

            // Stays empty for the InMemory target, which needs no folder or file.
            string stringConnection = "";

            // Create the AppData folder
            if (_repositoryTarget != AppBootstrapDef.RepositoryTarget.InMemory)
            {
                // ConfigureApplicationData runs before the connection string is read, so the
                // folder is set up before the database path inside it is handed to LiteDB.
                AppDataMgr appDataMgr = new AppDataMgr(_specialFolderApplicationData, DataModelDef.AppDataFolderName, DataModelDef.DataBaseName);
                appDataMgr.ConfigureApplicationData();
                stringConnection = appDataMgr.GetRepositoryStringConnection();
            }

            // Create the repository
            if (_repositoryTarget == AppBootstrapDef.RepositoryTarget.LiteDB)
            {
                prirevelReposit = new PrirevelRepositLiteDB(stringConnection);
                _logger.Info("Use the LiteDB repository");
            }
            // Only the two enum values are handled; any other target leaves prirevelReposit null and
            // the IsCreated check below throws.
            if (_repositoryTarget == AppBootstrapDef.RepositoryTarget.InMemory)
            {
                prirevelReposit = new PrirevelRepositInMemory();
            }

            // Check if the repository is already created
            if (!prirevelReposit.IsCreated)
            {
                _logger.Info("Create the repository");
                if (!prirevelReposit.Create())
                    throw new Exception("The repository could not be created: " + stringConnection);
                CreateDataSystem(prirevelReposit);
                RepositoryCreated = true;
            }
            else
            {
                if (!prirevelReposit.Open())
                    throw new Exception("The repository could not be opened: " + stringConnection);
            }
        }

        /// <summary>
        /// Fills the repository with system data through SystemDataBuilder, then calls
        /// SetBuiltInDataIsDone on the repository. It returns true whenever no exception escapes.
        /// </summary>
        public Boolean CreateDataSystem(IPrirevelReposit prirevelReposit)
        {
            SystemDataBuilder systemDataBuilder = new SystemDataBuilder(prirevelReposit);
            systemDataBuilder.Build();

            prirevelReposit.SetBuiltInDataIsDone();
            return true;
        }

        // private data members -------------------------------------------------------------------
        string _specialFolderApplicationData = "";
        /// <summary>
        /// Used by Start when UseRepositoryTarget is never called.
        /// </summary>
        AppBootstrapDef.RepositoryTarget _repositoryTarget = AppBootstrapDef.RepositoryTarget.LiteDB;

        // logger ---------------------------------------------------------------------------------
        private static Logger _logger = LogManager.GetCurrentClassLogger();
    }
}
