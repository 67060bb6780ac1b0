/*
 * View model for a clickable button whose always-enabled command passes the button's description
 * and model link to the ActionButtonFire callback.
 */
using Melrivo.DataModel;
using Melrivo.Launcher.Core;
using System;
using System.Windows.Input;

namespace Melrivo.Launcher.ViewModels
{
	public class UIButtonVM : UIFinalComponentBaseVM
	{
		public ExeUIButton ExeUIButton { get; private set; }
		public string Text { get; set; }
		public int Width { get; set; }
		public int Height { get; set; }

		public ICommand Cmd
		{
			get
			{
				// Created on first read and reused afterwards, so every binding gets the same
				// command object.
				if (_cmd == null)
				{
					_cmd = new MoellonToolkit.MVVMBase.RelayCommand(param => this.DoActionButton(), param => this.CanDoActionButton());
				}
				return _cmd;
			}
		}

		public UIButtonVM(string name, ExeUIButton exeUIButton, LinkToModelBase linkToModel)
			: base(name)
		{
			this.ExeUIButton = exeUIButton;
			_linkToModel = linkToModel;

			// Default size of 60 by 25, which callers can overwrite through the public setters.
			this.Width = 60;
			this.Height = 25;
		}

		#region private

		#region Actions

		public Action<ExeUIButton, LinkToModelBase> ActionButtonFire = null;			

		private bool CanDoActionButton()
		{
			return true;
		}

		private void DoActionButton()
		{
			this.ActionButtonFire(this.ExeUIButton, _linkToModel);
		}

		#endregion

		private LinkToModelBase _linkToModel = null;
		private ICommand _cmd;
		#endregion
	}
}
