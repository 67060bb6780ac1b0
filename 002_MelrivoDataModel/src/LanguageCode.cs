using System;


namespace Melrivo.DataModel
{
    /// <summary>
    /// After research : http://fr.wikipedia.org/wiki/Liste_des_codes_ISO_639-2#Notations
    /// We have find : 
    ///    http://www.loc.gov/standards/iso639-2/php/code_list.php
    ///    that manipulate ISO 639 codes.
    /// So if we describe as a ListLanguageCode, text dialect 
    /// for example classic_French isn't a language, is a dialect of french 
    /// and we would like to say that one is equivalent to an another one, 
    /// we be able to make a equivalence link with software application texts.
    /// 
    /// Note : in english language, the "closest" thing that i found in "MicroSoft World" is 
    /// http://msdn.microsoft.com/library/bb401045.aspx
    /// Microsoft uses a different notation 
    ///  RFC 1766 identifier and consists of a language identifier defined in ISO 639 alone or in ISO 639 combined with a region identifier defined in ISO 3166 with a hyphen separating the two. For example, use "en-US" for English (United States) or "fr-FR" for French (France). 
    ///  "local-id" is a case-insensitive string and is language-dialect maintained.
    ///  
    /// </summary>
    public class LanguageCode
    {
        /// <summary>
        /// DTCreation uses local time.
        /// </summary>
        public LanguageCode()
        {
            DTCreation = DateTime.Now;
        }

        /// <summary>
        /// Identity - primary key
        /// </summary>
        public string Id { get; set; }

        /// <summary>
        /// ISO 639 Code. NOT more.
        /// Also a ISO code of combining the code ISO 639 with an "Infix"   ISO 3166 code. Ex : France/FR 
        /// </summary>
        public string Code { get; set; }

        /// <summary>
        /// Language name 
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// DateTime of Creation 
        /// </summary>
        public DateTime DTCreation { get; set; }

        /// <summary>
        /// Returns Code, which can be null when it was never set.
        /// </summary>
        public override string ToString()
        {
            return Code;
        }
    }
}
