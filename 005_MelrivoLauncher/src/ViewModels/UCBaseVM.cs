/*
 * Common base for user-control view models, adding nothing to ViewModelBase.
 */
using MoellonToolkit.MVVMBase;

namespace Melrivo.Launcher.ViewModels
{
	public class UCBaseVM : ViewModelBase
	{
		public UCBaseVM()
		{
		}
	}
}
