/*
 * View model hierarchy for built UI. Every node carries a Name, and containers and final controls
 * derive from two abstract branches. Each final control wraps one executable description plus the
 * model link. Input controls report user changes through an Action field that the builder sets to
 * a LauncherCore method, while initial values are copied from the description at construction.
 */
using Melrivo.DataModel;
using Melrivo.Launcher.Core;
using MoellonToolkit.MVVMBase;
using System;
using System.Linq;

namespace Melrivo.Launcher.ViewModels
{
	public abstract class UIFinalComponentBaseVM : UIComponentBaseVM
	{
		public UIFinalComponentBaseVM(string name) : 
			base(name)
		{
		}
	}

	/// <summary>
	/// Root of every UI view model; its Name is what FindUIComponent compares against.
	/// </summary>
	public abstract class UIComponentBaseVM : ViewModelBase
	{
		public UIComponentBaseVM(string name)
		{
			this.Name = name;
		}

		public string Name { get; set; }
	}

	public abstract class UIContainerBaseVM : UIComponentBaseVM
	{
		public UIContainerBaseVM(string name) :
			base(name)
		{
		}
	}

	public class UIComboBoxItemVM : UIFinalComponentBaseVM
	{
		public UIComboBoxItemVM(string name, ExeDataTableRow row, DataTableColumnBase column)
			: base(name)
		{
			_row = row;
			_column = column;
		}

		public ExeDataTableRow Row 
		{
			get
			{
				return _row;
			}
		}

		public DataTableColumnBase Column 
		{
			get
			{
				return _column;
			}
		}
		
		public string Text
		{
			get
			{
				return DisplayMember();
			}
		}

		#region private

		/// <summary>
		/// Finds the row's cell whose ColumnId equals the column's Id and converts it with
		/// ExeCommon.GetExeDataTableCellValue. With no column the text is null; with no matching
		/// cell the helper receives null.
		/// </summary>
		private string DisplayMember()
		{
			if (Column == null)
				return null;

			ExeDataTableCellBase exeDataTableCellBase = _row.ListExeDataTableCell.Where(c => c.ColumnId.Equals(Column.Id)).FirstOrDefault();
			string value = ExeCommon.GetExeDataTableCellValue(exeDataTableCellBase);

			return value;
		}

		private ExeDataTableRow _row = null;
		private DataTableColumnBase _column = null;

		#endregion
	}

	public class UIComboBoxVM : UIFinalComponentBaseVM
	{
		LinkToModelBase _linkToModel = null;
		UIComboBoxItemVM _selectedItem = null;

		public ExeUIComboBox ExeUIComboBox { get; private set; }
		public System.Collections.ObjectModel.ObservableCollection<UIComboBoxItemVM> ColItems { get; set; }

		public UIComboBoxItemVM SelectedItem
		{
			get
			{
				return _selectedItem;
			}

			// Unlike InitSelectedItem, a selection made through this setter also calls
			// ActionComboBoxItemSelected with the chosen item's row, reporting it to the core.
			set
			{
				_selectedItem = value;
				RaisePropertyChanged("SelectedItem");
				ActionComboBoxItemSelected(this.ExeUIComboBox, _selectedItem.Row, _linkToModel);
			}
		}

		/// <summary>
		/// Sets and announces the selection without calling the selection callback, for showing a
		/// preselected row.
		/// </summary>
		public void InitSelectedItem(UIComboBoxItemVM itemVM)
		{
			_selectedItem = itemVM;
			RaisePropertyChanged("SelectedItem");
		}

		public Action<ExeUIComboBox, ExeDataTableRow, LinkToModelBase> ActionComboBoxItemSelected = null;

		public UIComboBoxVM(string name, ExeUIComboBox exeUIComboBox, LinkToModelBase linkToModel)
			: base(name)
		{
			this.ExeUIComboBox = exeUIComboBox;
			_linkToModel = linkToModel;
			this.ColItems = new System.Collections.ObjectModel.ObservableCollection<UIComboBoxItemVM>();			
		}
	}

	public class UILabelVM : UIFinalComponentBaseVM
	{
		public ExeUILabel ExeUILabel { get; private set; }
		public string Text { get; set; }

		public UILabelVM(string name, ExeUILabel uiLabel, LinkToModelBase linkToModel) :
			base(name)
		{
			this.ExeUILabel = uiLabel;
			_linkToModel = linkToModel;
			// Copied once, so later changes to the description's Text do not appear here.
			this.Text = uiLabel.Text;
		}

		private LinkToModelBase _linkToModel = null;
	}

	public class UIRadioButtonVM : UIFinalComponentBaseVM
	{
		public UIRadioButtonVM(string name, ExeUIRadioButton exeUIRadioButton, LinkToModelBase linkToModel) :
			base(name)
		{
			this.ExeUIRadioButton = exeUIRadioButton;
			_linkToModel = linkToModel;
			this.Text = exeUIRadioButton.Text;
			// Goes through the property while the callback is still null. A description with
			// IsChecked true flips the field from false and raises IsChecked, and the
			// null-conditional call is skipped.
			this.IsChecked = exeUIRadioButton.IsChecked;
			this.GroupName = exeUIRadioButton.GroupName;
		}
		
		public ExeUIRadioButton ExeUIRadioButton { get; private set; }
		public string Text { get; set; }
		public string GroupName { get; set; }
		public bool IsChecked 
		{
			get
			{
				return _isChecked;
			}

			set
			{
				// Only a real change notifies and calls the callback with the new state;
				// reassigning the same value does nothing.
				if (value != _isChecked)
				{
					_isChecked = value;
					RaisePropertyChanged("IsChecked");
					ActionRadioButtonIsChecked?.Invoke(this.ExeUIRadioButton, _linkToModel, _isChecked);
				}
			}
		}

		public Action<ExeUIRadioButton, LinkToModelBase, bool> ActionRadioButtonIsChecked = null;

		LinkToModelBase _linkToModel = null;
		bool _isChecked = false;
	}

	public class UITextBoxVM : UIFinalComponentBaseVM
	{
		public UITextBoxVM(string name, ExeUITextBox uiTextBox, LinkToModelBase linkToModel) : 
			base(name)
		{
			_exeUITextBox = uiTextBox;
			_linkToModel = linkToModel;
			// Written to the field rather than the property, so construction neither raises Text
			// nor calls ActionTextBoxInput.
			_text = _exeUITextBox.Text;
		}

		public string Text 
		{
			get
			{
				return _text;
			}

			set
			{
				// Each differing value first notifies the view, then passes the new text to
				// ActionTextBoxInput.
				if (value != _text)
				{
					_text = value;
					this.RaisePropertyChanged("Text");
					ActionTextBoxInput.Invoke(_exeUITextBox, _linkToModel, _text);
				}
			}
		}

		public Action<ExeUITextBox, LinkToModelBase, string> ActionTextBoxInput = null;

		private ExeUITextBox _exeUITextBox = null;
		private LinkToModelBase _linkToModel = null;
		private string _text = string.Empty;
	}
}
