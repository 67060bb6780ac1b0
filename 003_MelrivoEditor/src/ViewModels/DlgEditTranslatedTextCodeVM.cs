/*
 * Backs the dialog that creates or edits a text code together with its translation in one
 * language. The constructor stores the context and calls Init, which sets the title and button
 * label for the action and, for Edit, preloads both text fields. Generating a text code from the
 * translated text enables OK. DoOk then calls the I18n core to create or update the model, stores
 * the returned objects in TextCode and TranslatedTextCode for the caller, records the OK result
 * and asks the view to close through DoCloseView. Cancel only records the cancel result and
 * closes.
 */
using Melrivo.DataModel;
using Melrivo.Editor.Controllers;
using Melrivo.Editor.Core;
using MoellonToolkit.CommonDlgs.Defs;
using MoellonToolkit.MVVMBase;
using System;
using System.Windows.Input;

namespace Melrivo.Editor.ViewModels
{
	public class DlgEditTranslatedTextCodeVM : ViewModelBase
	{
		private PrirevelEditorCore _editorCore = null;  // href

		/// <summary>
		/// Chooses both the Init branch and the DoOk branch; Create, Edit and CreateOrUse are each
		/// tested separately.
		/// </summary>
		private DlgEditTranslatedTextCodeAction _action = DlgEditTranslatedTextCodeAction.Create;

		#region Commands
		private ICommand _okCmd = null;
		private ICommand _cancelCmd = null;
		private ICommand _createTextCodeCmd = null;
		#endregion Commands

		/// <summary>
		/// Starts as Cancel, so a dialog closed any way other than through OK reads as cancelled.
		/// </summary>
		private CommonDlgResult _dlgResult = CommonDlgResult.ButtonCancel;
		private String _textCode_Text = null;
		private String _translatedText_Text = null;

		/// <summary>
		/// Set by the view to close the window; it is invoked with ?. so an unset delegate still
		/// updates DlgResult.
		/// </summary>
		public Action DoCloseView;

		private Application _application = null;                            // href
		private LangTranslatedTextCode _langTranslatedTextCode = null;  // href
		private LanguageCode _languageCode = null;                          // href

		/// <summary>
		/// TRUE when the textCode is into data model. Can be generated or imported. FALSE for just creation edition.
		/// </summary>
		private Boolean _isTextCodeCreated = false;


		public DlgEditTranslatedTextCodeVM(
			PrirevelEditorCore core,
			DlgEditTranslatedTextCodeAction action,
			Application application,
			LangTranslatedTextCode langTranslatedTextCode,
			LanguageCode languageCode,
			TextCode textCodeIn,
			TranslatedTextCode translatedTextCodeIn)
		{
			_editorCore = core;
			_action = action;
			_application = application;
			_langTranslatedTextCode = langTranslatedTextCode;
			_languageCode = languageCode;

			// Display text such as the language code followed by its name, separated by a space.
			this.LanguageCode = _languageCode.Code + " " + _languageCode.Name;
			this.TextCode = textCodeIn;
			this.TranslatedTextCode = translatedTextCodeIn;

			Init();
		}




		/// <summary>
		/// Window title
		/// </summary>
		public String DlgBoxTitle { get; private set; }


		public CommonDlgResult DlgResult { get { return _dlgResult; } }


		/// <summary>
		/// Language Code Id (Card catalog of LanguageCode).
		/// </summary>
		public String LanguageCode { get; set; }

		/// <summary>
		/// TextCode Id (Card catalog of TextCode)
		/// </summary>
		public TextCode TextCode { get; private set; }

		/// <summary>
		/// Translated text into langage code
		/// </summary>
		public TranslatedTextCode TranslatedTextCode { get; private set; }

		/// <summary>
		/// The setter raises no change notification, so DoCreateTextCode raises it itself after
		/// writing the field.
		/// </summary>
		public String TextCode_Text
		{
			get { return _textCode_Text; }
			set { _textCode_Text = value; }
		}

		public String TranslatedText_Text
		{
			get { return _translatedText_Text; }
			set { _translatedText_Text = value; }
		}

		public String SelectOrGenerateTxtBtn { get; private set; }

		// ---------------------------------------------


		public ICommand OkCmd
		{
			get
			{
				if (_okCmd == null)
				{
					_okCmd = new RelayCommand(param => DoOk(), param => CanDoOk());
				}

				return _okCmd;
			}
		}

		public ICommand CancelCmd
		{
			get
			{
				if (_cancelCmd == null)
				{
					_cancelCmd = new RelayCommand(param => DoCancel(), param => CanDoCancel());
				}

				return _cancelCmd;
			}
		}


		public ICommand CreateTextCodeCmd
		{
			get
			{
				if (_createTextCodeCmd == null)
				{
					_createTextCodeCmd = new RelayCommand(param => DoCreateTextCode(), param => CanDoCreateTextCode());
				}

				return _createTextCodeCmd;
			}
		}



		// --------------------------------------------

		//--- OkCmd

		private Boolean CanDoOk()
		{
			// OK stays disabled until a text code exists: set by generation, or at once by Init in
			// Edit mode.
			if (!_isTextCodeCreated) return false;

			return true;
		}

		private void DoOk()
		{
			// On the Edit method, textCode and texttranslated can be updated and passed out.

			// Create
			if(_action == DlgEditTranslatedTextCodeAction.Create)
			{
				// The core receives the raw field texts; the returned objects replace the
				// properties the caller reads after the dialog closes.
				_editorCore.I18nCore.CreateTextCodeAndTranslatedText(_application, _langTranslatedTextCode, this._textCode_Text, this._translatedText_Text, out TextCode textCodeOut, out TranslatedTextCode translatedTextCodeOut);
				this.TextCode = textCodeOut;
				this.TranslatedTextCode = translatedTextCodeOut;
			}
			// Edit
			if (_action == DlgEditTranslatedTextCodeAction.Edit)
			{
				// Edit passes the existing objects plus the new texts; only the translation is
				// replaced, TextCode keeps the original object.
				_editorCore.I18nCore.UpdateTextCodeAndTranslatedText(_application, _langTranslatedTextCode, this.TextCode, this.TranslatedTextCode, this._textCode_Text, this._translatedText_Text, out TranslatedTextCode translatedTextCodeOut);
				this.TranslatedTextCode = translatedTextCodeOut;
				this.TranslatedText_Text = this._translatedText_Text;
			}

			if(_action == DlgEditTranslatedTextCodeAction.CreateOrUse)
			{
			}

			// The result is set before closing so the caller sees OK when it reads DlgResult after
			// the view returns.
			_dlgResult = CommonDlgResult.Buttonok;
			this.DoCloseView?.Invoke();
		}
	

		//---
		
		private Boolean CanDoCancel()
		{

			return true;
		}

		private void DoCancel()
		{
			_dlgResult = CommonDlgResult.ButtonCancel;
			this.DoCloseView?.Invoke();
		}


		/// <summary>
		/// Generate the textcode thanks to the translated text proposed by user. The textCode include the language code id prefix.
		/// NOTA : if a text code exists, overwrite is detected, a new textcode is generated.
		/// </summary>
		private Boolean CanDoCreateTextCode()
		{
			// A text code is generated from the translated text, so blank or whitespace-only input
			// disables generation.
			if (String.IsNullOrWhiteSpace(this._translatedText_Text)) return false;

			return true;
		}

		private void DoCreateTextCode()
		{
			// The out argument writes the backing field directly; on a false return the flag is
			// unchanged, so in Create mode OK stays disabled.
			if (!_editorCore.I18nCore.GenerateTextCodeFromText(_application, this._translatedText_Text, out _textCode_Text)) return;

			_isTextCodeCreated = true;
			RaisePropertyChanged("TextCode_Text");
		}


		//---

		/// <summary>
		/// Initialize view depending on the action (create, edit).
		/// </summary>
		private void Init()
		{
			if(_action == DlgEditTranslatedTextCodeAction.Create)
			{
				this.DlgBoxTitle = "Create a TextCode and Text";
				this.SelectOrGenerateTxtBtn = "Generate";
			}
			
			if (_action == DlgEditTranslatedTextCodeAction.Edit)
			{
				this.DlgBoxTitle = "Edit a TextCode and Text";
				this.SelectOrGenerateTxtBtn = "Generate";
				// Edit expects a non-null TextCode; a missing translation shows as an empty
				// string.
				this.TextCode_Text = this.TextCode.Code;
				if (this.TranslatedTextCode != null)
					this.TranslatedText_Text = this.TranslatedTextCode.Text;
				else
					this.TranslatedText_Text = "";
				_isTextCodeCreated = true;
			}

			if(_action == DlgEditTranslatedTextCodeAction.CreateOrUse)
			{
				this.DlgBoxTitle = "Create or use an existing TextCode and Text";

				if(this.TextCode == null)
				{
					this.SelectOrGenerateTxtBtn = "Generate";
				}
				else
				{
					this.SelectOrGenerateTxtBtn = "Generate";
			}
			}
		}
	}
}
