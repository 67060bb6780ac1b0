/*
 * Wraps one application together with one of its revisions for display in a list, and exposes both
 * objects read-only along with the application's name and description. Both references are fixed
 * at construction. Name and Description read through to the application on every get, and a null
 * application is not checked.
 */
using Melrivo.DataModel;
using MoellonToolkit.MVVMBase;
using System;

namespace Melrivo.Launcher.ViewModels
{
    public class ApplicationDescVM : ViewModelBase
    {

        #region attributes ============================
        private Application _appDesc;
        private ApplicationRev _appRev;
        #endregion attributes ============================

        #region public methods ============================
        public ApplicationDescVM(Application appDesc, ApplicationRev appRev)
        {
            _appDesc = appDesc;
            _appRev = appRev;
        }
        //-------------------------
        public Application ApplicationDesc
        {
            get
            {
                return _appDesc;
            }
        }
        //-------------------------
        public ApplicationRev ApplicationRev
        {
            get
            {
                // The revision can differ from one wrapper to another; the models list passes the
                // latest one.
                return _appRev;
            }
        }
        //-------------------------
        public String Name
        {
            get
            {
                return _appDesc.Name;
            }
        }
        //-------------------------
        public String Description
        {
            get
            {
                return _appDesc.Description;
            }
        }
        #endregion public methods ============================
    }
}
