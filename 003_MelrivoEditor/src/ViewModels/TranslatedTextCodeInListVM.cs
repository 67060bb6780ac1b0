/*
 * Represents one grid row pairing a text code with its translation in one language, keeping
 * TextCode_Text and Text in step with the wrapped objects; a null translation shows as empty text.
 */
using Melrivo.DataModel;
using MoellonToolkit.MVVMBase;
using System;

namespace Melrivo.Editor.ViewModels
{
	public class TranslatedTextCodeInListVM : ViewModelBase
	{
		private TextCode _textCode = null;
		private TranslatedTextCode _translatedTextCode = null;

		public TranslatedTextCodeInListVM(LanguageCode languageCode, TextCode textCode)
		{
			this.LanguageCode = languageCode;
			_textCode = textCode;
			this.TextCode_Text = textCode.Code;
		}

		public LangTranslatedTextCode LangTranslatedTextCode { get; set; }
		public LanguageCode LanguageCode { get; private set; }

		public String TextCode_Text { get; private set; }

		public TextCode TextCode
		{
			get { return _textCode; }
			set
			{
				_textCode = value;
				this.TextCode_Text = _textCode.Code;
			}
		}

		public TranslatedTextCode TranslatedTextCode
		{
			get { return _translatedTextCode; }
			set
			{
				_translatedTextCode = value;
				if (_translatedTextCode == null)
				{
					this.Text = "";
				}
				else
					this.Text = _translatedTextCode.Text;
			}
		}

		public String Text { get; private set; }


		public void Refresh()
		{
			this.TextCode_Text = this.TextCode.Code;
			// Reassigning the same object reruns the setter, so Text is reread after the
			// translation was changed in place.
			this.TranslatedTextCode = this.TranslatedTextCode;
		}
	}
}
