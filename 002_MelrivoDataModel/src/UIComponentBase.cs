namespace Melrivo.DataModel
{
    /// <summary>
    /// Base of design-time components; ExportIt is copied into run-time components.
    /// </summary>
    public abstract class UIComponentBase
    {
        public string Id { get; set; }
        public string Name { get; set; }
        public bool ExportIt { get; set; }
    }
}
