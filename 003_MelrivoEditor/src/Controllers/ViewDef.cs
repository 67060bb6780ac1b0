/*
 * Names the views that IAppController shows, closes or builds view models for.
 */
namespace Melrivo.Editor.Controllers
{
  public enum ViewDef
  {
    Main,
    ViewApplicationDetail,
    ViewScreenDetail
  }
}
