using System;


namespace Melrivo.DataModel
{
    /// <summary>
    /// This object is never used By any "Run" mechanisms/cases.
    /// </summary>
    public class TranslatedTextCode
    {
        /// <summary>
        /// One translation of one text code; its language comes from the LangTranslatedTextCode
        /// that lists its id.
        /// </summary>
        public string Id { get; set; }
        public string ApplicationId { get; set; }

        public string TextCodeId { get; set; }

        public string Text { get; set; }
  

        /// <summary>
        /// Constructor objet. 
        /// </summary>
        public TranslatedTextCode()
        {
        }
    }
}
