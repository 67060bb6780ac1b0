/*
 * Design-time text box; the named constructor sets only Name, so Text starts null.
 */
namespace Melrivo.DataModel
{
    public class UITextBox : UIFinalComponentBase
    {
        public UITextBox() { }

        /// <summary>
        /// Constructor
        /// </summary>
        public UITextBox( string name )
        {
            Name = name;
        }

        public string Text { get; set; }
    }
}
