/*
 * Abstract design-time component that starts with an empty name, Position -1 and export off, while
 * Id stays null until assigned.
 */
namespace Melrivo.DataModel
{
    public abstract class UIComponentBase
    {
        public UIComponentBase()
        {
            Name = "";
            Position = -1;
            ExportIt = false;
        }
 
        public string Id { get; set; }
        public string Name { get; set; }
        public int Position { get; set; }
        public bool ExportIt { get; set; }
    }
}
