/*
 * The editor's start page: it lists the editable applications of the current project, shows
 * details of the selected one, and lets the user create, open or delete applications. Each
 * ApplicationVM pairs an edit application and its edit revision with the stored Application and
 * ApplicationRev they point to. The selection drives the ScreensCount, PublishStage and
 * Consistency strings, which are re-announced when it changes. The constructor also registers for
 * application-changed events from the app controller, so a changed Application replaces the one
 * held by its row.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using MoellonToolkit.MVVMBase;
using NLog;
using MoellonToolkit.CommonDlgs.Defs;


using Melrivo.DataModel;
using Melrivo.Editor.Core;
using Melrivo.Editor.Controllers;
using Melrivo.DataModel.Edit;
using static Melrivo.DataModel.DataModelDef;
using Melrivo.Core.Common;
using Melrivo.Reposit.Contract;
using MoellonToolkit.CommonDlgs.Impl.Components;



namespace Melrivo.Editor.ViewModels
{
   public class EditorStartVM: ContentBaseVM
   {
      private static NLog.Logger logger = NLog.LogManager.GetCurrentClassLogger();

      /// <summary>
      /// Taken from the app controller once and used for removing applications; the other calls go
      /// through AppCtrlLocator directly.
      /// </summary>
      private PrirevelEditorCore            _editorCore;

      private ICommand                 _createApplicationCmd;
      private ICommand                 _editApplicationCmd;
      private ICommand                 _deleteApplicationCmd;    
      
      private ApplicationVM            _selectedApplicationVM = null;

      public EditorStartVM()
      {
         _editorCore                   = AppCtrlLocator.AppCtrl.EditorCore;

         ListApplicationVM             = new ObservableCollectionExt<ApplicationVM>();

         // Assigned rather than added with +=, and done before Init fills the list.
         AppCtrlLocator.AppCtrl.EventApplicationChanged = ProcessEventApplicationChanged;
         Init();
      }


      public ICommand                  CreateApplicationCmd
      {
         get { return _createApplicationCmd ?? (_createApplicationCmd = new RelayCommand(param => DoCreateApplication(), param => CanDoCreateApplication())); }
      }


      public ICommand                  EditApplicationCmd
      {
         get { return _editApplicationCmd ?? (_editApplicationCmd = new RelayCommand(param => DoEditApplication(), param => CanDoEditApplication())); }
      }


      public ICommand                  DeleteApplicationCmd
      {
         get { return _deleteApplicationCmd ?? (_deleteApplicationCmd = new RelayCommand(param => DoDeleteApplication(), param => CanDoDeleteApplication())); }
      }


      public ObservableCollectionExt<ApplicationVM>            ListApplicationVM { get; set; }


      public ApplicationVM                                     SelectedApplicationVM
      {
         get { return _selectedApplicationVM; }
         // A new selection tells the bound details to read it.
         set
         {
            _selectedApplicationVM = value;
            RaisePropertyChanged("ScreensCount");
            RaisePropertyChanged("PublishStage");
            RaisePropertyChanged("Consistency");
         }
      }


      /// <summary>
      /// Each detail string is empty while nothing is selected; otherwise it is the selected row's
      /// value as text.
      /// </summary>
      public string        ScreensCount
      {
         get
         {
            if(_selectedApplicationVM == null)
            {
               return "";
            }
            return _selectedApplicationVM.ScreensCount.ToString();
         }
      }


      public string        PublishStage
      {
         get
         {
            if(_selectedApplicationVM == null)
            {
               return "";
            }
            return _selectedApplicationVM.PublishStage.ToString();
         }
      }


      public string        Consistency
      {
         get
         {
            if(_selectedApplicationVM == null)
            {
               return "";
            }
            return _selectedApplicationVM.Consistency.ToString();
         }
      }


      /// <summary>
      /// Re-reads each row's ApplicationRev using the Id held in its edit revision. It then tells
      /// bindings that the list, the selection and the detail strings may have changed.
      /// DoDeleteApplication calls it after a removal.
      /// </summary>
      public void  Refresh()
      {
         // The detail view edits copies read from the store, so each row reads its revision again.
         foreach (ApplicationVM appVM in ListApplicationVM)
            appVM.ApplicationRev = AppCtrlLocator.AppCtrl.PrirevelReposit.EditMgr.FindApplicationRevById(appVM.EditApplicationRev.ApplicationRevId);
         ListApplicationVM.RaiseCollectionChanges();

         RaisePropertyChanged("SelectedApplicationVM");
         RaisePropertyChanged("ScreensCount");
         RaisePropertyChanged("PublishStage");
      }

      #region UI Event Handlers

      private bool CanDoCreateApplication()
      {
         return true;
      }


      /// <summary>
      /// Asks for a name using a localized caption and prompt, proposing "MyApp". On OK the editor
      /// core creates the edit application and an edit revision; on failure the error code is
      /// looked up as a localized message and shown. A new application is appended to the list,
      /// selected and opened in the detail view.
      /// </summary>
      private void DoCreateApplication()
      {
         CommonDlgResult               res;
         string                        appName;
         string                        title;
         string                        message;

         title                         = AppCtrlLocator.AppCtrl.EditorCore.MainResxProvider.GetText(SystemTextCode.msgInputTextCaption.ToString());
         message                       = AppCtrlLocator.AppCtrl.EditorCore.MainResxProvider.GetText(SystemTextCode.msgInputTextMessage.ToString());
         res                           = AppCtrlLocator.AppCtrl.CommonDlg.ShowDlgInputText(title, message, "MyApp", out appName);
         if( res != CommonDlgResult.OK)
         {
            return ;
         }


         ErrorEditor                   error;
         EditApplication               editApp;
         EditApplicationRev            editAppRev;
         ApplicationVM                 appVM;

         if(!AppCtrlLocator.AppCtrl.EditorCore.CreateEditApplicationByName(appName, out editApp, out editAppRev, out error))
         {
            title                      = AppCtrlLocator.AppCtrl.EditorCore.MainResxProvider.GetText(SystemTextCode.DlgBoxErrorTitle.ToString());
            message                    = AppCtrlLocator.AppCtrl.EditorCore.MainResxProvider.GetText(error.Code);
            AppCtrlLocator.AppCtrl.CommonDlg.ShowError(title, message);
            return;
         }

         // The revision returned by creation is passed on, so AddToListApplicationVM does not need
         // to look one up.
         appVM                         = AddToListApplicationVM(editApp, editAppRev);
         SelectedApplicationVM         = appVM;

         AppCtrlLocator.AppCtrl.ShowViewApplicationDetail(SelectedApplicationVM.EditApplication, SelectedApplicationVM.EditApplicationRev);
      }


      private bool CanDoEditApplication()
      {
         if(SelectedApplicationVM == null)
         {
            return false;
         }
         return true;
      }


      /// <summary>
      /// Enabled only while something is selected, so SelectedApplicationVM is set here.
      /// </summary>
      private void DoEditApplication()
      {
         AppCtrlLocator.AppCtrl.EditorCore.EditApplicationRev(SelectedApplicationVM.EditApplication, SelectedApplicationVM.EditApplicationRev);     // Set the current edited app (needed to launch a app edit revision)
         AppCtrlLocator.AppCtrl.ShowViewApplicationDetail(SelectedApplicationVM.EditApplication, SelectedApplicationVM.EditApplicationRev);
      }


      private bool CanDoDeleteApplication()
      {
         if(SelectedApplicationVM == null)
         {
            return false;
         }
         return true;
      }


      /// <summary>
      /// After a Yes, the application is removed from the store through the editor core, then its
      /// row is removed from the list. Clearing the selection empties the detail strings before
      /// Refresh re-reads the remaining rows.
      /// </summary>
      private void DoDeleteApplication()
      {
         string                           title;
         string                           message;
         CommonDlgResult                  res;

         title                            = "Remove the Application";
         message                          = "Do you confirm the deletion of the selected application?";

         res                              = AppCtrlLocator.AppCtrl.CommonDlg.ShowQuestion(WHSize.Normal, title, message);
         if( res != CommonDlgResult.Yes)
         {
            return ;
         }

         _editorCore.RemoveEditApplication(_selectedApplicationVM.EditApplication);
         ListApplicationVM.Remove(_selectedApplicationVM);
         SelectedApplicationVM                         = null;
         Refresh();
      }



      #endregion




      /// <summary>
      /// Fills the list from the current project's edit applications, each with its latest edit
      /// revision, and selects the first one. With no applications the selection stays null.
      /// </summary>
      private void Init()
      {
         IEnumerable<EditApplication> listEditApplication;

         listEditApplication        = AppCtrlLocator.AppCtrl.PrirevelReposit.EditMgr.GetListEditApplication(_editorCore.CurrProject);
         foreach (EditApplication editApp in listEditApplication)
         {
            ApplicationVM           appVm;

            appVm = AddToListApplicationVM(editApp, null);

            if(SelectedApplicationVM == null)
            {
               SelectedApplicationVM = appVm;
            }
         }
      }




      /// <summary>
      /// With no revision given, the application's latest edit revision is used. The Application
      /// and ApplicationRev are then read by the Ids held in the edit objects,
      /// editApp.ApplicationId and editAppRev.ApplicationRevId, and the new row is appended.
      /// </summary>
      private ApplicationVM AddToListApplicationVM(EditApplication editApp, EditApplicationRev editAppRev)
      {
         if(editAppRev == null)
            editAppRev              = AppCtrlLocator.AppCtrl.PrirevelReposit.EditMgr.GetLastEditApplicationRev(editApp);

         Application                app = AppCtrlLocator.AppCtrl.PrirevelReposit.EditMgr.FindApplicationById(editApp.ApplicationId);
         ApplicationRev             appRev = AppCtrlLocator.AppCtrl.PrirevelReposit.EditMgr.FindApplicationRevById(editAppRev.ApplicationRevId);
         ApplicationVM              appVM = new ApplicationVM(editApp, editAppRev, app, appRev);
      

         ListApplicationVM.Add(appVM);
         return appVM;
      }



      /// <summary>
      /// Finds the row whose Application has the same Id as the changed one, swaps in the new
      /// object, and re-raises the list so bound rows redraw.
      /// </summary>
      private void  ProcessEventApplicationChanged(Application application)
      {
         ApplicationVM appVM;

         appVM                           = ListApplicationVM.Where(vm => vm.Application.Id.Equals(application.Id)).FirstOrDefault();
         appVM.Application               = application;
         
         ListApplicationVM.RaiseCollectionChanges();
      }

   }


}
