namespace Melrivo.DataModel
{
    /// <summary>
    /// Named by the launcher's export shapes; it carries no member yet.
    /// </summary>
    public class Count
    {
    }
}
