using System;
using System.Linq;


namespace Melrivo.DataModel
{
    /// <summary>
    /// This objet describes what, from where and where the translation object
    /// TranslatedTextCode will be put in the UI.
    /// There's no "design" object. The "thing" like a bloc is dynamically drawn by the UIShell.
    /// The UIShell will implement more or less complex design bloc option.(left / right / center / center - middle / ...) 
    /// 
    /// The TextCode is an object that goes through the language mechanism exactly to be translated from the TitleId
    /// to the datamodel TranslatedTextCode[TitleId] in the user's language/culture
    /// </summary>
    public class TextCode
    {
        /// <summary>
        /// Object constructor.
        /// Set the Code attribute to BLANK.
        /// </summary>
        public TextCode()
        {
            // Code starts empty rather than null, so callers may read it without a null check.
            Code = "";
        }

        /// <summary>
        /// Identity - primary key
        /// </summary>
        public string Id { get; set; }

        public string ApplicationId { get; set; }

        /// <summary>
        /// A "code" that will be translated via TranslatedTextCode..
        /// </summary>
        public string Code { get; set; }

        /// <summary>
        /// Informations that will be replaced to the parameters on the text if exist.
        /// </summary>
        public string[] Params { get; set; }
    }
}
