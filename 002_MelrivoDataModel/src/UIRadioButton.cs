/*
 * Design-time radio button with text, checked flag and group name; the named constructor sets only
 * Name, leaving Text and GroupName null.
 */
namespace Melrivo.DataModel
{
    public class UIRadioButton : UIFinalComponentBase
    {
        /// <summary>
        /// Constructor
        /// </summary>
        public UIRadioButton() { }

        /// <summary>
        /// Constructor
        /// </summary>
        public UIRadioButton( string name )
        {
            Name = name;
        }
        public string Text { get; set; }

        public bool IsChecked { get; set; }

        public string GroupName { get; set; }
    }
}
