/*
 * Forwards language selection and text lookups to a TextResxProvider that each instance creates
 * for itself, so every MediaResxProvider keeps its own current language, apart from other
 * instances.
 */
using Melrivo.DataModel;
using Melrivo.Reposit.Contract;

namespace Melrivo.Core.Common
{
    public class MediaResxProvider
    {
        private IPrirevelReposit _prirevelReposit;
        private TextResxProvider _textResxProvider;

        public MediaResxProvider(IPrirevelReposit prirevelReposit)
        {
            _prirevelReposit = prirevelReposit;
            _textResxProvider = new TextResxProvider();
        }

        public void SetCurrentLanguageCode(LanguageCode languageCode)
        {
            _textResxProvider.SetCurrentLanguageCode(languageCode);
        }

        public string GetText(string textCode)
        {
            return _textResxProvider.GetText(textCode);
        }
    }
}
