/*
 * Turns the executable UI description (ExeUI objects) into a matching tree of view models.
 * BuildUIComponentVM is the recursive entry point. It sends containers to BuildUIContainerVM and
 * everything else to BuildUIFinalComponentVM. The dock panel, stack panel and two-column grid
 * builders call it back for each child, so a nested description yields a nested VM tree. Input
 * controls get a LauncherCore callback so user edits reach the core, and combo boxes read their
 * data table from the core's repository. FindUIComponent walks a built tree by name, and
 * AddToComponentVM appends to a stack panel after building.
 */
using Melrivo.DataModel;
using Melrivo.Launcher.Core;
using System.Linq;

namespace Melrivo.Launcher.ViewModels
{
	public class CommonVMBuilder
	{
		/// <summary>
		/// Shared by every VM this builder creates: its DoAction methods become the input
		/// callbacks, and its repository resolves combo box data tables.
		/// </summary>
		LauncherCore _prirevelRunnerCore = null;

		public CommonVMBuilder(LauncherCore prirevelRunnerCore)
		{
			_prirevelRunnerCore = prirevelRunnerCore;
		}

		/// <summary>
		/// Returns false with a null VM for any kind neither branch handles. A null component also
		/// ends there, since every cast yields null. The dock panel and grid builders ignore the
		/// result, so an unbuildable slot stays null.
		/// </summary>
		public bool BuildUIComponentVM(Application application, ExeUIComponentBase uiExeComponent, LinkToModelBase linkToModel, out UIComponentBaseVM uiComponentVM)
		{
			uiComponentVM = null;

			ExeUIContainerBase uiExeContainer = uiExeComponent as ExeUIContainerBase;
			if (uiExeContainer != null)
			{
				UIContainerBaseVM uiContainerVM = null;
				bool built = BuildUIContainerVM(application, uiExeContainer, linkToModel, out uiContainerVM);
				uiComponentVM = uiContainerVM;
				return built;
			}
			else
			{
				UIFinalComponentBaseVM uiFinalComponentVM = null;
				// Anything that is not a container is tried as a final component; a non-final type
				// becomes null through the cast and is rejected there.
				bool built = BuildUIFinalComponentVM(application, uiExeComponent as ExeUIFinalComponentBase, linkToModel, out uiFinalComponentVM);
				uiComponentVM = uiFinalComponentVM;
				return built;
			}
		}

		/// <summary>
		/// Tests dock panel, then stack panel, then two-column grid; any other container type gives
		/// false and a null VM.
		/// </summary>
		public bool BuildUIContainerVM(Application application, ExeUIContainerBase exeUIContainerBase, LinkToModelBase linkToModel, out UIContainerBaseVM uiContainerVM)
		{
			uiContainerVM = null;

			ExeUIDockPanel exeUIDockPanel = exeUIContainerBase as ExeUIDockPanel;
			if (exeUIDockPanel != null)
			{
				UIDockPanelVM uiDockPanelVM = BuildUIDockPanelVM(application, exeUIDockPanel, linkToModel);
				uiContainerVM = uiDockPanelVM;
				return true;
			}

			ExeUIStackPanel exeUIStackPanel = exeUIContainerBase as ExeUIStackPanel;
			if (exeUIStackPanel != null)
			{
				UIStackPanelVM uiStackPanelVM = BuildUIStackPanelVM(application, exeUIStackPanel, linkToModel);
				uiContainerVM = uiStackPanelVM;
				return true;
			}

			ExeUIGrid2Col1Line exeUIGrid2Col1Line = exeUIContainerBase as ExeUIGrid2Col1Line;
			if (exeUIGrid2Col1Line != null)
			{
				UIGrid2Col1LineVM uiGrid2Col1LineVM = BuildUIGrid2Col1LineVM(application, exeUIGrid2Col1Line, linkToModel);
				uiContainerVM = uiGrid2Col1LineVM;
				return true;
			}

			return false;
		}

		/// <summary>
		/// Each recognised control is built from its name, description and model link. Text boxes,
		/// radio buttons and combo boxes are also wired to a LauncherCore callback.
		/// </summary>
		public bool BuildUIFinalComponentVM(Application application, ExeUIFinalComponentBase uiFinalComponent, LinkToModelBase linkToModel, out UIFinalComponentBaseVM uiFinalComponentVM)
		{
			uiFinalComponentVM = null;

			ExeUILabel exeUILabel = uiFinalComponent as ExeUILabel;
			if (exeUILabel != null)
			{
				uiFinalComponentVM = new UILabelVM(uiFinalComponent.Name, exeUILabel, linkToModel);
				return true;
			}

			ExeUIComboBox exeUIComboBox = uiFinalComponent as ExeUIComboBox;
			if (exeUIComboBox != null)
			{
				UIComboBoxVM uiComboBoxVM = null;
				BuildComboBoxVM(application, exeUIComboBox, linkToModel, out uiComboBoxVM);
				uiFinalComponentVM = uiComboBoxVM;
				return true;
			}

			ExeUITextBox exeUITextBox = uiFinalComponent as ExeUITextBox;
			if (exeUITextBox != null)
			{
				// The callback is attached after construction, and the constructor writes the
				// initial text straight to its field, so no input is reported while building.
				uiFinalComponentVM = new UITextBoxVM(uiFinalComponent.Name, exeUITextBox, linkToModel);
				(uiFinalComponentVM as UITextBoxVM).ActionTextBoxInput = _prirevelRunnerCore.DoActionUITextBoxInput;
				return true;
			}

			ExeUIRadioButton exeUIRadioButton = uiFinalComponent as ExeUIRadioButton;
			if (exeUIRadioButton != null)
			{
				// Set after construction, so the constructor's IsChecked assignment runs with a
				// null callback and the initial state is not reported to the core.
				uiFinalComponentVM = new UIRadioButtonVM(uiFinalComponent.Name, exeUIRadioButton, linkToModel);
				(uiFinalComponentVM as UIRadioButtonVM).ActionRadioButtonIsChecked = _prirevelRunnerCore.DoActionUIRadioButtonIsChecked;
				return true;
			}

			return false;
		}

		/// <summary>
		/// Depth-first search that returns the first VM whose Name equals the given name, checking
		/// the node itself before its children. Dock slots are searched Center, Bottom, Top, Left,
		/// Right, and stack panels in collection order; null means no match.
		/// </summary>
		public UIComponentBaseVM FindUIComponent(UIComponentBaseVM uiComponentVM, string name)
		{
			// Check the UiComponent directly
			if (uiComponentVM.Name.Equals(name)) return uiComponentVM;

			UIDockPanelVM uiDockPanelVM = uiComponentVM as UIDockPanelVM;
			if (uiDockPanelVM != null)
			{
				return FindUIComponentInDockPanel(uiDockPanelVM, name);
			}

			UIStackPanelVM uiStackPanelVM = uiComponentVM as UIStackPanelVM;
			if (uiStackPanelVM != null)
			{
				return FindUIComponentInStackPanel(uiStackPanelVM, name);
			}

			UIFinalComponentBaseVM uiFinalComponentVM = uiComponentVM as UIFinalComponentBaseVM;
			if (uiFinalComponentVM != null)
			{
				if (uiFinalComponentVM.Name.Equals(name)) return uiFinalComponentVM;
			}

			// not found
			return null;
		}

		/// <summary>
		/// Returns true only for a UIStackPanelVM parent, appending to its observable collection so
		/// a bound view updates; any other parent gets nothing and false.
		/// </summary>
		public bool AddToComponentVM(UIComponentBaseVM componentParent, UIComponentBaseVM componentToAdd)
		{
			UIContainerBaseVM uiContainerBaseVM = componentParent as UIContainerBaseVM;
			if (uiContainerBaseVM == null) return false;

			UIStackPanelVM uiStackPanelVM = uiContainerBaseVM as UIStackPanelVM;
			if (uiStackPanelVM != null)
			{
				uiStackPanelVM.ColComponentVM.Add(componentToAdd);
				return true;
			}

			return false;
		}

		#region Private

		#region BuildUIDockPanelVM functions

		/// <summary>
		/// Each call resets the out variable to null, so a missing or unbuildable slot stays null
		/// instead of inheriting the previous slot's VM.
		/// </summary>
		private UIDockPanelVM BuildUIDockPanelVM(Application application, ExeUIDockPanel exeUIDockPanel, LinkToModelBase linkToModel)
		{
			UIDockPanelVM uiDockPanelVM = new UIDockPanelVM(exeUIDockPanel.Name);

			UIComponentBaseVM uiComponentVM = null;
			BuildUIComponentVM(application, exeUIDockPanel.UIComponentCenter, linkToModel, out uiComponentVM);
			uiDockPanelVM.Center = uiComponentVM;

			BuildUIComponentVM(application, exeUIDockPanel.UIComponentTop, linkToModel, out uiComponentVM);
			uiDockPanelVM.Top = uiComponentVM;

			BuildUIComponentVM(application, exeUIDockPanel.UIComponentBottom, linkToModel, out uiComponentVM);
			uiDockPanelVM.Bottom = uiComponentVM;

			BuildUIComponentVM(application, exeUIDockPanel.UIComponentLeft, linkToModel, out uiComponentVM);
			uiDockPanelVM.Left = uiComponentVM;

			BuildUIComponentVM(application, exeUIDockPanel.UIComponentRight, linkToModel, out uiComponentVM);
			uiDockPanelVM.Right = uiComponentVM;

			return uiDockPanelVM;
		}

		#endregion

		#region BuildUIStackPanelVM functions

		/// <summary>
		/// Layout enums are copied as their ToString names, replacing the constructor defaults.
		/// Every child is added even when its build fails, so the collection keeps one entry,
		/// possibly null, per ListUIComponent item, in the same order.
		/// </summary>
		public UIStackPanelVM BuildUIStackPanelVM(Application application, ExeUIStackPanel exeUIStackPanel, LinkToModelBase linkToModel)
		{
			UIStackPanelVM uiStackPanelVM = new UIStackPanelVM(exeUIStackPanel.Name);

			uiStackPanelVM.Orientation = exeUIStackPanel.Orientation.ToString();
			uiStackPanelVM.HorizontalAlignment = exeUIStackPanel.HorAlignement.ToString();
			uiStackPanelVM.VerticalAlignment = exeUIStackPanel.VertAlignement.ToString();

			foreach (ExeUIComponentBase exeUIComponent in exeUIStackPanel.ListUIComponent)
			{
				UIComponentBaseVM uiComponentVM = null;
				BuildUIComponentVM(application, exeUIComponent, linkToModel, out uiComponentVM);
				uiStackPanelVM.AddUIComponentVM(uiComponentVM);
			}

			return uiStackPanelVM;
		}

		#endregion

		#region BuildUIGrid2Col1LineVM functions

		private UIGrid2Col1LineVM BuildUIGrid2Col1LineVM(Application application, ExeUIGrid2Col1Line exeUIGrid2Col1Line, LinkToModelBase linkToModel)
		{
			UIGrid2Col1LineVM uiGrid2Col1LineVM = new UIGrid2Col1LineVM(exeUIGrid2Col1Line.Name, linkToModel);

			UIComponentBaseVM uiComponentVM = null;
			BuildUIComponentVM(application, exeUIGrid2Col1Line.UIComponentLeft, linkToModel, out uiComponentVM);
			uiGrid2Col1LineVM.ComponentLeftVM = uiComponentVM;

			BuildUIComponentVM(application, exeUIGrid2Col1Line.UIComponentRight, linkToModel, out uiComponentVM);
			uiGrid2Col1LineVM.ComponentRightVM = uiComponentVM;

			return uiGrid2Col1LineVM;
		}

		#endregion

		#region BuildComboBoxVM functions

		/// <summary>
		/// Adds one item per row, each showing the cell of the column whose Id equals
		/// DisplayedColumnId in the table found by DataTableId; if no such column exists, items get
		/// a null Column and null text.
		/// </summary>
		private void BuildComboBoxVM(Application application, ExeUIComboBox exeUIComboBox, LinkToModelBase linkToExeStep, out UIComboBoxVM componentVM)
		{
			componentVM = new UIComboBoxVM(exeUIComboBox.Name, exeUIComboBox, linkToExeStep);

			UIComboBoxItemVM uiComboBoxItemToSelect = null;

			DataTable dataTable = _prirevelRunnerCore.PrirevelReposit.BinMgr.FindDataById(application, exeUIComboBox.DataTableId) as DataTable;
			foreach (ExeDataTableRow exeDataTableRow in exeUIComboBox.ListExeDataTableRow)
			{
				// Find matching column to get the value
				DataTableColumnBase column = dataTable.ListColumn.Where(c => c.Id.Equals(exeUIComboBox.DisplayedColumnId)).FirstOrDefault();

				// Add item to combobox
				UIComboBoxItemVM uiComboBoxItemVM = new UIComboBoxItemVM(exeUIComboBox.Name, exeDataTableRow, column);
				componentVM.ColItems.Add(uiComboBoxItemVM);

				// is item selected?
				if (exeUIComboBox.ExeDataTableRowSelected != null)
				{
					// Rows match the preselected row by DataTableRowId, and the last match wins.
					// InitSelectedItem applies it below without calling
					// ActionComboBoxItemSelected, so the initial selection is not echoed to the
					// core.
					if (exeDataTableRow.DataTableRowId.Equals(exeUIComboBox.ExeDataTableRowSelected.DataTableRowId))
						uiComboBoxItemToSelect = uiComboBoxItemVM;
				}
			}

			// Init the actions
			componentVM.ActionComboBoxItemSelected = _prirevelRunnerCore.DoActionUIComboBoxItemSelected;

			// Init the UiComboBox
			if (uiComboBoxItemToSelect != null)
				componentVM.InitSelectedItem(uiComboBoxItemToSelect);
		}

		#endregion

		#region FindUIComponent functions

		/// <summary>
		/// Empty slots are skipped and the first hit ends the search, so a name present in both
		/// Center and Bottom resolves to the Center one.
		/// </summary>
		private UIComponentBaseVM FindUIComponentInDockPanel(UIDockPanelVM uiDockPanelVM, string name)
		{
			UIComponentBaseVM uiComponentVM = null;

			// search from most important to less important dock
			if (uiDockPanelVM.Center != null)
			{
				uiComponentVM = FindUIComponent(uiDockPanelVM.Center, name);
				if (uiComponentVM != null) return uiComponentVM;
			}

			if (uiDockPanelVM.Bottom != null)
			{
				uiComponentVM = FindUIComponent(uiDockPanelVM.Bottom, name);
				if (uiComponentVM != null) return uiComponentVM;
			}

			if (uiDockPanelVM.Top != null)
			{
				uiComponentVM = FindUIComponent(uiDockPanelVM.Top, name);
				if (uiComponentVM != null) return uiComponentVM;
			}

			if (uiDockPanelVM.Left != null)
			{
				uiComponentVM = FindUIComponent(uiDockPanelVM.Left, name);
				if (uiComponentVM != null) return uiComponentVM;
			}

			if (uiDockPanelVM.Right != null)
			{
				uiComponentVM = FindUIComponent(uiDockPanelVM.Right, name);
				if (uiComponentVM != null) return uiComponentVM;
			}

			return null;
		}

		private UIComponentBaseVM FindUIComponentInStackPanel(UIStackPanelVM uiStackPanelVM, string name)
		{
			UIComponentBaseVM uiComponentVM = null;

			foreach (UIComponentBaseVM componentVM in uiStackPanelVM.ColComponentVM)
			{
				// A child that could not be built is a null entry, skipped like an empty dock slot.
				if (componentVM == null) continue;
				uiComponentVM = FindUIComponent(componentVM, name);
				if (uiComponentVM != null) return uiComponentVM;
			}

			return null;
		}

		#endregion

		#endregion
	}
}
