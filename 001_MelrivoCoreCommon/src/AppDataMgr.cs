using Melrivo.DataModel;
using System.Security.Principal;

namespace Melrivo.Core.Common
{
    /// <summary>
    /// 
    ///     Class use to manage application data folder in user environment path
    ///     
    /// </summary>
    public class AppDataMgr
    {
        /// <summary>
        /// 
        ///     Root ApplicationData path 
        ///     e.g. : C:\Users\<user>\AppData\Roaming
        ///     
        /// </summary>
        private string _rootApplicationData;

        /// <summary>
        /// 
        ///     Application data in the root
        ///     e.g. : Melrivo
        ///     
        /// </summary>
        private string _applicationData;

        /// <summary>
        /// 
        ///     Database name of the repository
        ///     
        /// </summary>
        private string _dbName;

        /// <summary>
        /// 
        ///     ctor
        /// 
        /// </summary>
        public AppDataMgr(string rootApplicationData, string applicationData, string dbName)
        {
            _rootApplicationData = rootApplicationData;
            _applicationData = applicationData;
            _dbName = dbName;
        }

        /// <summary>
        /// 
        ///     Check that all the needed data are created and configured. Create and initialize the missing parts
        ///     
        /// </summary>
        public bool ConfigureApplicationData()
        {
            try
            {
                // Existence is checked first so repeated runs leave an existing folder and its
                // database untouched.
                if (System.IO.Directory.Exists(_rootApplicationData + @"\" + _applicationData) == false)
                {
                    System.IO.Directory.CreateDirectory(_rootApplicationData + @"\" + _applicationData);
                }
                return true;
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// 
        ///     Give back the string connection of the repository
        ///     
        /// </summary>
        public string GetRepositoryStringConnection()
        {
            // This is a file path built from the three parts, for example root, "Melrivo" and the
            // database name give root\Melrivo\dbName; it does not create the folder, so call
            // ConfigureApplicationData first.
            return _rootApplicationData + @"\" + _applicationData + @"\" + _dbName;
        }
    }
}
