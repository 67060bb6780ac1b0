/*
 * Final component whose shown text is referenced by TextCodeId. The name constructor leaves
 * TextCodeId null.
 */
namespace Melrivo.DataModel
{
    public class UILabel : UIFinalComponentBase
    {
        public UILabel()
        {}

        public UILabel(string name) { Name = name; }

        /// <summary>
        /// TextCodeId : Obligatoire
        /// </summary>
        public string TextCodeId { get; set; }
    }
}
