/*
 * Keeps a current language and a text source for it, starting with the en-GB provider before any
 * language is set. SetCurrentLanguageCode switches the source only for the code "en-GB"; for any
 * other code the old source stays. GetText then returns a not-implemented message naming the code,
 * e.g. "fr-FR" gives "LanguageCode not implemented!! Code=fr-FR".
 */
using Melrivo.DataModel;
using System;

namespace Melrivo.Core.Common
{
    public class TextResxProvider
    {
        private LanguageCode _currLanguageCode;

        private ITextResx_Base_Provider _currTextResxProvider = new TextResx_enGB_Provider();

        public void SetCurrentLanguageCode(LanguageCode languageCode)
        {
            _currLanguageCode = languageCode;
            if (_currLanguageCode.Code.Equals("en-GB"))
                _currTextResxProvider = new TextResx_enGB_Provider();

        }

        public string GetText(string textCode)
        {
            if (null == _currLanguageCode)
            {
                return _currTextResxProvider.GetText(textCode);
            }
            else if (_currLanguageCode.Code.Equals("en-GB"))
            {
                return _currTextResxProvider.GetText(textCode);
            }
            return "LanguageCode not implemented!! Code=" + _currLanguageCode.Code;
        }
    }
}
