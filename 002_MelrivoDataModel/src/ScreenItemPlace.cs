namespace Melrivo.DataModel
{ 
    /// <summary>
    /// This place is used when loading a model for a specified screen item type.
    /// </summary>
    public class ScreenItemPlace
    {
        /// <summary>
        /// Pairs a screen item type with the panel that holds it.
        /// </summary>
        public ScreenItemPlace() { }

        /// <summary>
        /// Screen item type.
        /// </summary>
        public ScreenItemType ScreenItemType { get; set; }

        /// <summary>
        /// Panel name.
        /// </summary>
        public string PanelName { get; set; }
    }
}
