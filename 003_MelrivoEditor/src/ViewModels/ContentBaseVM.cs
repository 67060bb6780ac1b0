/*
 * Empty base type for the view models shown as the main window's content.
 */
namespace Melrivo.Editor.ViewModels
{
  using MoellonToolkit.MVVMBase;

  public class ContentBaseVM : ViewModelBase
  {
    public ContentBaseVM()
    {
    }
  }
}
