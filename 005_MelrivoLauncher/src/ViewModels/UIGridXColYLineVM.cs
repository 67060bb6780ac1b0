/*
 * Container view models for docked and two-column layouts, holding child VMs in named slots that
 * the builder fills and FindUIComponent walks.
 */
using Melrivo.DataModel;
using Melrivo.Launcher.Core;
using MoellonToolkit.MVVMBase;

namespace Melrivo.Launcher.ViewModels
{
	public class UIDockPanelVM : UIContainerBaseVM
	{
		public UIDockPanelVM(string name) :
			base(name)
		{
		}

		/// <summary>
		/// Top, Left and Right are plain auto-properties, so changes after the view binds are not
		/// announced; Bottom and Center raise PropertyChanged when given a new reference.
		/// </summary>
		public UIComponentBaseVM Top { get; set; }

		public UIComponentBaseVM Bottom
		{
			get
			{
				return _bottom;
			}
			set
			{
				if (this._bottom != value)
				{
					this._bottom = value;
					RaisePropertyChanged("Bottom");
				}
			}
		}

		public UIComponentBaseVM Left { get; set; }
		public UIComponentBaseVM Right { get; set; }

		private UIComponentBaseVM _bottom = null;

		public UIComponentBaseVM Center
		{
			get
			{
				return _center;
			}
			set
			{
				if (this._center != value)
				{
					this._center = value;
					RaisePropertyChanged("Center");
				}
			}
		}

		private UIComponentBaseVM _center = null;
	}

	public class UIGrid2Col1LineVM : UIContainerBaseVM
	{
		private UIComponentBaseVM _componentLeftVM = null;

		/// <summary>
		/// Both column orientations start as Horizontal.
		/// </summary>
		public UIGrid2Col1LineVM(string name, LinkToModelBase linkToModel) :
			base(name)
		{
			OrientationLeft = "Horizontal";
			OrientationRight = "Horizontal";
		}

		public UIComponentBaseVM ComponentLeftVM
		{
			get
			{
				return _componentLeftVM;
			}

			set
			{
				if (this._componentLeftVM != value)
				{
					this._componentLeftVM = value;
					RaisePropertyChanged("ComponentLeftVM");
				}
			}
		}

		/// <summary>
		/// Only ComponentLeftVM notifies on change; this one is a plain auto-property.
		/// </summary>
		public UIComponentBaseVM ComponentRightVM { get; set; }

		public string OrientationLeft { get; set; }
		public string OrientationRight { get; set; }
	}
}
