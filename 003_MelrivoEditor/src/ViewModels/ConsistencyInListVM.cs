/*
 * Turns one run consistency item into string columns for a list row, filled once at construction;
 * Target, Name and Parent depend on whether the item points at a step or only at a screen, and
 * stay null when it points at neither.
 */
using Melrivo.DataModel;
using MoellonToolkit.MVVMBase;
using System;

namespace Melrivo.Editor.ViewModels
{
	public class ConsistencyInListVM : ViewModelBase
	{
		private Melrivo.DataModel.RunConsistencyItem _item = null;	// href

		public ConsistencyInListVM(Melrivo.DataModel.RunConsistencyItem item)
		{
			_item = item;

			Init();
		}

		public String Level { get; private set; }
		public String Code { get; private set; }
		public String Target { get; private set; }
		public String Name { get; private set; }
		public String Parent { get; private set; }


		private void Init()
		{
			this.Level = _item.Level.ToString();
			this.Code = _item.Code.ToString();

			if (_item.Step != null)
			{
				this.Target = "Step";
				this.Name = _item.Step.Name;
				this.Parent = "Screen=" + _item.Screen.Name;
			}

			// Only a screen item is described here; a step item was handled above and also names
			// its screen as parent.
			if (_item.Screen != null && _item.Step == null)
			{
				this.Target = "Screen";
				this.Name = _item.Screen.Name;
			}
		}
	}
}
