/*
 * Runtime button with no members beyond the final component base.
 */
namespace Melrivo.DataModel
{
    public class ExeUIButton : ExeUIFinalComponentBase
    {
        public ExeUIButton() { }

        public ExeUIButton(string uiComponentId, string name, bool exportIt) : base(uiComponentId, name, exportIt) { }
    }
}
