/*
 * Link record that places a screen in an application revision at a given Order. The constructor
 * leaves Id unset, and Order is not checked for range or uniqueness.
 */
namespace Melrivo.DataModel
{
    public class ScreenInAppRev
    {
        public ScreenInAppRev() { }

        public ScreenInAppRev(string applicationRevId, string screenId, int order)
        {
            ApplicationRevId = applicationRevId;
            ScreenId = screenId;
            Order = order;
        }

        public string Id { get; set; }

        public string ApplicationRevId { get; set; }
        public string ScreenId { get; set; }
        public int Order { get; set; }
    }
}
