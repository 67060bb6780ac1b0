/*
 * Stack panel view model whose children live in an observable collection, so additions appear in a
 * bound view.
 */
namespace Melrivo.Launcher.ViewModels
{
	public class UIStackPanelVM : UIContainerBaseVM
	{
		public System.Collections.ObjectModel.ObservableCollection<UIComponentBaseVM> ColComponentVM { get; private set; }
		public string Orientation { get; set; }
		public string HorizontalAlignment { get; set; }
		public string VerticalAlignment { get; set; }

		public UIStackPanelVM(string name) :
			base(name)
		{
			this.ColComponentVM = new System.Collections.ObjectModel.ObservableCollection<UIComponentBaseVM>();

			// Horizontal, Center and Top apply until BuildUIStackPanelVM overwrites them from the
			// description.
			this.Orientation = "Horizontal";
			HorizontalAlignment = "Center";
			VerticalAlignment = "Top";
		}

		public void AddUIComponentVM(UIComponentBaseVM component)
		{
			this.ColComponentVM.Add(component);
		}
	}
}
