using Melrivo.DataModel;
using Melrivo.DataModel.Edit;
using Melrivo.Editor.Controllers;
using Melrivo.Editor.Core;
using MoellonToolkit.CommonDlgs.Defs;
using MoellonToolkit.CommonDlgs.Impl.Components;
using MoellonToolkit.MVVMBase;
using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Input;

namespace Melrivo.Editor.ViewModels
{
	/// <summary>
	/// View model of the translation screen of one application. The language list and text code
	/// grid are only filled when the application is already multi-language, or once multi-language
	/// mode is turned on from here.
	/// </summary>
	public class AppDetail_I18nVM : ViewModelBase
	{
		private EditApplication _editApplication = null;

		// href
		private Application _application = null;

		// href
		private PrirevelEditorCore _prirevelEditorCore = null;

		// href
		private LanguageCodeInListVM _selectedLanguageCodeInListVM = null;

		private bool _defaultLanguageCodeIsChecked = false;

		// href
		private LangTranslatedTextCode _selectedLangTranslatedTextCode = null;

		// href
		private ICommand _addLanguageCodeCmd = null;
		private ICommand _delLanguageCodeCmd = null;
		private ICommand _createTranslatedTextCodeCmd = null;
		private ICommand _editTranslatedTextCodeCmd = null;
		private ICommand _deleteTranslatedTextCodeCmd = null;

		/// <summary>
		/// The application must not be null, and its I18nMgr is read at once by Init, which also
		/// needs a default language code present in the list when multi-language is already on.
		/// </summary>
		public AppDetail_I18nVM(PrirevelEditorCore prirevelEditorCore, EditApplication editApplication, Application application)
		{
			// href
			_prirevelEditorCore = prirevelEditorCore;

			// href
			_editApplication = editApplication;

			// href
			_application = application;

			// Both collections are created before Init because Init and the fill methods clear and
			// add to them.
			CollLanguageCodeInListVM = new ObservableCollectionExt<LanguageCodeInListVM>();

			CollTranslatedTextCodeInListVM = new ObservableCollectionExt<TranslatedTextCodeInListVM>();

			Init();
		}


		/// <summary>
		/// Called when a TextCode is added/deleted.
		/// </summary>
		public void EventListTextCodeChanged()
		{
			// Refresh  CollTextCode
			FillCollTextCodeAndTranslated();

			// Display 
			DisplayListTranslatedTextCode(this.SelectedLanguageCodeInListVM.LanguageCode);
		}



		/// <summary>
		/// Reads straight from the model, so turning the mode on only shows once
		/// ActivateMultiLanguage has changed the settings; setting false does nothing.
		/// </summary>
		public Boolean IsMultiLanguage
		{
			get { return _application.I18nMgr.IsMultiLanguage; }
			set { SetIsMultiLanguage(value); }
		}


		public ObservableCollectionExt<LanguageCodeInListVM> CollLanguageCodeInListVM { get; private set; }

		public LanguageCodeInListVM SelectedLanguageCodeInListVM
		{
			get { return _selectedLanguageCodeInListVM; }
			// A null value throws here because LanguageCode is read before any check, so callers
			// must pass a row that exists in the list.
			set
			{
				_selectedLanguageCodeInListVM = value;

				// Set the default page language
				if (_selectedLanguageCodeInListVM.LanguageCode.Id.Equals(_application.I18nMgr.DefaultLanguageCodeId))
					_defaultLanguageCodeIsChecked = true;
				else
					_defaultLanguageCodeIsChecked = false;
				// The backing field is set directly and notified by hand, so the setter below,
				// which would run the default change logic, is not triggered.
				this.RaisePropertyChanged("DefaultLanguageCodeIsChecked");

				// Display the table of translated text code
				DisplayListTranslatedTextCode(_selectedLanguageCodeInListVM.LanguageCode);

			}
		}

		public Boolean CollLanguageCodeIsEnabled { get; private set; }
		public Boolean DefaultIsEnabled { get; private set; }


		public Boolean DefaultLanguageCodeIsChecked
		{
			get { return _defaultLanguageCodeIsChecked; }
			set
			{
				// Clicks on the checkbox are ignored while the application is single-language.
				if (!_application.I18nMgr.IsMultiLanguage) return;

				// Change 
				ChangeDefaultLanguageCode(_selectedLanguageCodeInListVM, value);
			}
		}



		public ObservableCollectionExt<TranslatedTextCodeInListVM> CollTranslatedTextCodeInListVM { get; private set; }

		public TranslatedTextCodeInListVM SelectedTranslatedTextCodeInListVM { get; set; }


		public ICommand AddLanguageCodeCmd
		{
			get
			{
				if (_addLanguageCodeCmd == null)
				{
					_addLanguageCodeCmd = new RelayCommand(param => DoAddLanguageCode(),
														   param => CanDoAddLanguageCode());
				}
				return _addLanguageCodeCmd;
			}
		}

		public ICommand DelLanguageCodeCmd
		{
			get
			{
				if (_delLanguageCodeCmd == null)
				{
					_delLanguageCodeCmd = new RelayCommand(param => DoDelLanguageCode(),
														   param => CanDoDelLanguageCode());
				}
				return _delLanguageCodeCmd;
			}
		}

		public ICommand CreateTranslatedTextCodeCmd
		{
			get
			{
				if (_createTranslatedTextCodeCmd == null)
				{
					_createTranslatedTextCodeCmd = new RelayCommand(param => DoCreateTranslatedTextCode(),
														   param => CanDoCreateTranslatedTextCode());
				}
				return _createTranslatedTextCodeCmd;
			}
		}

		public ICommand EditTranslatedTextCodeCmd
		{
			get
			{
				if (_editTranslatedTextCodeCmd == null)
				{
					_editTranslatedTextCodeCmd = new RelayCommand(param => DoEditTranslatedTextCode(),
														   param => CanDoEditTranslatedTextCode());
				}
				return _editTranslatedTextCodeCmd;
			}
		}

		public ICommand DeleteTranslatedTextCodeCmd
		{
			get
			{
				if (_deleteTranslatedTextCodeCmd == null)
				{
					_deleteTranslatedTextCodeCmd = new RelayCommand(param => DoDeleteTranslatedTextCode(),
														   param => CanDoDeleteTranslatedTextCode());
				}
				return _deleteTranslatedTextCodeCmd;
			}
		}



		// --------------------------------------------

		//--- AddLanguageCodeCmd

		private bool CanDoAddLanguageCode()
		{
			if (!_application.I18nMgr.IsMultiLanguage) return false;

			return true;
		}

		/// <summary>
		/// The language is saved in the application first, then the row is built from the
		/// repository copy found by id, not from the choice object returned by the dialog.
		/// </summary>
		private void DoAddLanguageCode()
		{
			// Select a LanguageCode in the system list
			LanguageCode languageCode = SelectLanguageCodeForApplication(_application);
			if (languageCode == null) return;

			// Add to the application settings
			_prirevelEditorCore.I18nCore.AddLanguageToApplication(_application, languageCode);

			// Add to the view
			LanguageCode languageCodeInReposit = _prirevelEditorCore.PrirevelReposit.SettingsMgr.FindLanguageCodeById(languageCode.Id);
			LanguageCodeInListVM langVM = new LanguageCodeInListVM(languageCodeInReposit);
			this.CollLanguageCodeInListVM.Add(langVM);
		}



		//--- DelLanguageCodeCmd

		private bool CanDoDelLanguageCode()
		{
			if (this.SelectedLanguageCodeInListVM == null) return false;
			return true;
		}

		private void DoDelLanguageCode()
		{
			LanguageCodeInListVM removedVM = this.SelectedLanguageCodeInListVM;
			if (!_prirevelEditorCore.I18nCore.RemoveLanguageFromApplication(_application, removedVM.LanguageCode)) return;

			// Another row is selected first, since the selection setter does not take null.
			this.SelectedLanguageCodeInListVM = this.CollLanguageCodeInListVM.First(vm => vm != removedVM);
			this.RaisePropertyChanged("SelectedLanguageCodeInListVM");
			this.CollLanguageCodeInListVM.Remove(removedVM);
		}



		//--- CreateTextCodeCmd

		private bool CanDoCreateTranslatedTextCode()
		{
			if (!_application.I18nMgr.IsMultiLanguage) return false;

			return true;
		}

		private void DoCreateTranslatedTextCode()
		{
			TextCode textCodeOut = null;
			TranslatedTextCode translatedTextCode = null;

			// In Create mode no text code or translation is passed in; the dialog returns the new
			// ones through the out parameters when closed with OK.
			CommonDlgResult result = AppCtrlLocator.AppCtrl.AppDlg.ShowDlgEditTranslatedTextCode(_prirevelEditorCore, DlgEditTranslatedTextCodeAction.Create, _application, _selectedLangTranslatedTextCode, this.SelectedLanguageCodeInListVM.LanguageCode, null, null, out textCodeOut, out translatedTextCode);
			if (result != CommonDlgResult.Buttonok) return;

            // Add to collection
            TranslatedTextCodeInListVM tVM = new TranslatedTextCodeInListVM(this.SelectedLanguageCodeInListVM.LanguageCode, textCodeOut);

			tVM.TranslatedTextCode = translatedTextCode;

			this.CollTranslatedTextCodeInListVM.Add(tVM);

			this.SelectedTranslatedTextCodeInListVM = tVM;
			this.RaisePropertyChanged("CollTranslatedTextCodeInListVM");
			this.RaisePropertyChanged("SelectedTranslatedTextCodeInListVM");
		}


		//--- EditTextCodeCmd

		private bool CanDoEditTranslatedTextCode()
		{
			if (!_application.I18nMgr.IsMultiLanguage) return false;
			if (this.SelectedTranslatedTextCodeInListVM == null) return false;

			return true;
		}

		private void DoEditTranslatedTextCode()
		{
			TextCode textCodeOut = null;
			TranslatedTextCode translatedTextCodeOut = null;
			CommonDlgResult result = AppCtrlLocator.AppCtrl.AppDlg.ShowDlgEditTranslatedTextCode(_prirevelEditorCore, DlgEditTranslatedTextCodeAction.Edit, _application, _selectedLangTranslatedTextCode, this.SelectedLanguageCodeInListVM.LanguageCode, this.SelectedTranslatedTextCodeInListVM.TextCode, this.SelectedTranslatedTextCodeInListVM.TranslatedTextCode, out textCodeOut, out translatedTextCodeOut);

			if (result != CommonDlgResult.Buttonok) return;

            // Display in CollTranslated
            // Raise notifications
            TranslatedTextCodeInListVM tVM = this.CollTranslatedTextCodeInListVM.Where(vm => (vm.TextCode.Id.Equals(textCodeOut.Id))).FirstOrDefault();
            tVM.TranslatedTextCode = translatedTextCodeOut;

            // Refresh recomputes the display texts, and RaiseCollectionChanges makes the grid
            // redraw rows whose items did not change.
            tVM.Refresh();
            CollTranslatedTextCodeInListVM.RaiseCollectionChanges();


            this.RaisePropertyChanged("CollTranslatedTextCodeInListVM");
			this.RaisePropertyChanged("SelectedTranslatedTextCodeInListVM");
		}


		//--- DeleteTextCodeCmd

		private bool CanDoDeleteTranslatedTextCode()
		{
			if (!_application.I18nMgr.IsMultiLanguage) return false;
			if (this.SelectedTranslatedTextCodeInListVM == null) return false;

			return true;
		}

		private void DoDeleteTranslatedTextCode()
		{

			// TextCode cannot be suppressed if it is used by an UI component
			SearchResultInUIComponents r = _prirevelEditorCore.SearchInUIComponentTextCode(_application, this.SelectedTranslatedTextCodeInListVM.TextCode);
			// Deletion is refused while any UI component still uses the text code, and the error
			// shows the count of uses.
			if (r.ListSearchResultIn.Count() > 0)
			{
				AppCtrlLocator.AppCtrl.CommonDlg.ShowError("Delete a TextCode", " Can't delete the TextCode, is used " + r.ListSearchResultIn.Count() + " time(s).");
				return;
			}

			// OK to delete textCode : user commands also translatedText
			CommonDlgResult result = AppCtrlLocator.AppCtrl.CommonDlg.ShowQuestion(WHSize.WHS_Middle, "Do you confirm the deletion of the textCode?");
			if (result != CommonDlgResult.ButtonYes) return;

			// Delete in model
			_prirevelEditorCore.I18nCore.DeleteTextCode(_application, this.SelectedTranslatedTextCodeInListVM.TextCode);

			// Delete in list
			this.CollTranslatedTextCodeInListVM.Remove(this.SelectedTranslatedTextCodeInListVM);
		}

		//----

		/// <summary>
		/// Init the view.
		/// </summary>
		private void Init()
		{
			// None multi language
			if (!_application.I18nMgr.IsMultiLanguage)
			{
				this.CollLanguageCodeIsEnabled = false;
				this.DefaultIsEnabled = false;
			}
			// Other case : multi language
			else
			{
				this.CollLanguageCodeIsEnabled = true;
				this.DefaultIsEnabled = true;

				// Fill collection with all language code defined for application
				FillCollAppLanguageCode();

				// Set the selected LanguageCode on the default one
				this.SelectedLanguageCodeInListVM = this.CollLanguageCodeInListVM.Where(vm => (vm.LanguageCode.Id.Equals(_application.I18nMgr.DefaultLanguageCodeId))).FirstOrDefault();

				// Fill the collection of all Text Code and Translated Text (for all Language Code)
				FillCollTextCodeAndTranslated();

				// Fill the grip : Translation table for the Language Code, selected accordingly to the default
				DisplayListTranslatedTextCode(this.SelectedLanguageCodeInListVM.LanguageCode);
			}
		}


		/// <summary>
		/// Activate or not multi language mode for the application. Update the view.
		/// </summary>
		private void SetIsMultiLanguage(Boolean newValue)
		{
			if (newValue == true)
			{
				// Select a first language
				ActivateMultiLanguage();
			}
		}

		/// <summary>
		/// Order matters: the first language is saved, the list is rebuilt from the settings, then
		/// the row is selected, and only then are the text code rows built, since they take the
		/// selected language.
		/// </summary>
		private void ActivateMultiLanguage()
		{
			// Select a LanguageCode in the system list
			LanguageCode selectedLanguageCode = SelectLanguageCodeForApplication(_application);
			// Cancelling the language choice leaves the application single-language and the view
			// unchanged.
			if (selectedLanguageCode == null) return;

			// Set the first language
			_prirevelEditorCore.I18nCore.SetFirstLanguageToApplication(_application, selectedLanguageCode);

			// Fill collection with all language code defined for application
			FillCollAppLanguageCode();

			// Set the selected LanguageCode
			this.SelectedLanguageCodeInListVM = this.CollLanguageCodeInListVM.Where(vm => (vm.LanguageCode.Id.Equals(selectedLanguageCode.Id))).FirstOrDefault();
			this.RaisePropertyChanged("SelectedLanguageCodeInListVM");

			// Set the first Language Code as default language code
			_defaultLanguageCodeIsChecked = true;
			this.RaisePropertyChanged("DefaultLanguageCodeIsChecked");

			// Fill the collection of all Text Code and Translated Text (for all Language Code)
			FillCollTextCodeAndTranslated();

			// Activate the UI Part
			DoActiveUIMultilanguage(selectedLanguageCode);
		}

		/// <summary>
		/// Fill CollAppLanguageCode collection in edit window . Source is application settings. 
		/// </summary>
		private void FillCollAppLanguageCode()
		{
			this.CollLanguageCodeInListVM.Clear();
			foreach (String languageCodeId in _application.I18nMgr.ListLanguageCodeId)
			{
				LanguageCode languageCode = _prirevelEditorCore.PrirevelReposit.SettingsMgr.FindLanguageCodeById(languageCodeId);
				LanguageCodeInListVM langVM = new LanguageCodeInListVM(languageCode);
				CollLanguageCodeInListVM.Add(langVM);
			}
		}

		/// <summary>
		/// Activate the side of view for multi-language mode.
		/// </summary>
		private void DoActiveUIMultilanguage(LanguageCode languageCode)
		{
			// Activate enabled aspect:
			this.CollLanguageCodeIsEnabled = true;
			this.DefaultIsEnabled = true;
			this.RaisePropertyChanged("CollLanguageCodeIsEnabled");
			this.RaisePropertyChanged("DefaultIsEnabled");

			this.CollLanguageCodeInListVM.RaiseCollectionChanges();

			// Set the grid with text translated for the Language Code
			DisplayListTranslatedTextCode(languageCode);
		}


		/// <summary>
		/// Make, or change, the default page language of the application.
		/// </summary>
		private void ChangeDefaultLanguageCode(LanguageCodeInListVM languageCodeInListVM, Boolean selectIt)
		{
			// Unselect : nothing

			// Select it
			if (!selectIt) return;

			// Display error if missing translated text for the future default language code
			int cpt = _prirevelEditorCore.I18nCore.GetCountMissingTranslatedTextForLanguageCode(_application, _selectedLangTranslatedTextCode, languageCodeInListVM.LanguageCode);
			// A language can become the default only when every text code has a translation in it;
			// otherwise an error shows the missing count and nothing changes.
			if (cpt > 0)
			{
				AppCtrlLocator.AppCtrl.CommonDlg.ShowError("The new default language page has " + cpt + " translated text missing for Text Code.");
				// The checkbox reads back the unchanged value.
				this.RaisePropertyChanged("DefaultLanguageCodeIsChecked");
			}
			// Change!
			else
			{
				// Set the default page language code in settings.
				_prirevelEditorCore.I18nCore.ChangeDefaultLanguageCode(_application, languageCodeInListVM.LanguageCode, selectIt);

				_defaultLanguageCodeIsChecked = true;
			}
		}

		/// <summary>
		/// This method propose the Language Code to add to an application. Liste comes from system settings.
		/// </summary>
		private LanguageCode SelectLanguageCodeForApplication(Application application)
		{
			// Create the colllection
			List<DlgComboChoiceItem> collChoices = new List<DlgComboChoiceItem>();

			DlgComboChoiceItem defaultItem = null;
			IEnumerable<LanguageCode> collLanguageCodeFromReposit = _prirevelEditorCore.PrirevelReposit.SettingsMgr.ListLanguageCode();
			foreach (LanguageCode lang in collLanguageCodeFromReposit)
			{
				// Remove System settings that are already added to the application
				if (application.I18nMgr.ListLanguageCodeId.Contains(lang.Id)) continue;

				// Add Item
				DlgComboChoiceItem item = new DlgComboChoiceItem(lang.Code + " " + lang.Name, lang);
				collChoices.Add(item);

				// Memo the first item for the default
				if (defaultItem == null) defaultItem = item;
			}

			// Query user
			DlgComboChoiceItem itemChoosen = null;
			CommonDlgResult result = AppCtrlLocator.AppCtrl.CommonDlg.ShowDlgComboChoice("Select the Language Code", collChoices, defaultItem, out itemChoosen);
			if (result != CommonDlgResult.Buttonok) return null;

			// Return the language code selected by the user
			return (LanguageCode)itemChoosen.Object;
		}


		/// <summary>
		/// Fill CollTextCodeAndTranslated collection in edit window. Source is application settings.
		/// </summary>
		private void FillCollTextCodeAndTranslated()
		{
			this.CollTranslatedTextCodeInListVM.Clear();
            foreach (TextCode textCode in this._prirevelEditorCore.PrirevelReposit.BinMgr.GetListTextCode(this._application))
            {
                TranslatedTextCodeInListVM translatedTextCodeInListVM = new TranslatedTextCodeInListVM(this.SelectedLanguageCodeInListVM.LanguageCode, textCode);
                this.CollTranslatedTextCodeInListVM.Add(translatedTextCodeInListVM);
            }
        }

		/// <summary>
		/// Refresh the collection of translations used to display the translated texts table.
		/// </summary>
		private void DisplayListTranslatedTextCode(LanguageCode languageCode)
		{
			// Refresh the LangTranslatedTextCode (container of the set of the translated texts for the page language)
			// Find or create it
			_selectedLangTranslatedTextCode = _prirevelEditorCore.PrirevelReposit.BinMgr.FindLangTranslatedTextCodeByLanguageCode(_application, languageCode);

			// Fill the collection
			foreach (TranslatedTextCodeInListVM tVM in this.CollTranslatedTextCodeInListVM)
			{
                // Load the translation in the bin. Returns null if not exist.
                TranslatedTextCode tt = _prirevelEditorCore.PrirevelReposit.BinMgr.FindTranslatedTextByTextCodeAndLangCode(_application, tVM.TextCode.Id, _selectedLanguageCodeInListVM.LanguageCode);
				tVM.TranslatedTextCode = tt;
			}

			// Display it
			this.CollTranslatedTextCodeInListVM.RaiseCollectionChanges();
		}
	}
}
