/*
 * Read-only view model for one executed application revision, combining the execution record with
 * its application description and revision; each property reads through to those objects when
 * accessed.
 */
using Melrivo.Core.Common;
using Melrivo.DataModel;
using Melrivo.Launcher.Core;
using Melrivo.Reposit.Contract;
using MoellonToolkit.MVVMBase;
using System;

namespace Melrivo.Launcher.ViewModels
{
	public class ExeApplicationRevVM : ViewModelBase
	{
		private ExeApplicationRev _exeApplicationRev;
		private Application _appDesc;
		private ApplicationRev _appRev;

		public ExeApplicationRevVM(Application appDesc, ApplicationRev appRev, ExeApplicationRev exeResAppRev)
		{
			_appDesc = appDesc;
			_appRev = appRev;
			_exeApplicationRev = exeResAppRev;
		}

		public ExeApplicationRev ExeApplicationRev
		{
			get
			{
				return _exeApplicationRev;
			}
		}

		public Application ApplicationDesc
		{
			get
			{
				return _appDesc;
			}
		}

		public ApplicationRev ApplicationRev
		{
			get
			{
				return _appRev;
			}
		}

		public string Name
		{
			get
			{
				return _exeApplicationRev.Name;
			}
		}

		public string ApplicationModel
		{
			get
			{
				return _appDesc.Name;
			}
		}

		public string NumRev
		{
			get
			{
				return _appRev.RevNum.ToString();
			}
		}

		public string Title
		{
			get
			{
				return "";
			}
		}

		/// <summary>
		/// Yields DTEnd's value, or null when DTEnd has none, so a run without an end time shows no
		/// date.
		/// </summary>
		public DateTime? DateTime
		{
			get
			{
				DateTime? dTEnd = _exeApplicationRev.DTEnd;
				if (dTEnd.HasValue)
				{
					dTEnd = _exeApplicationRev.DTEnd;
					return new DateTime?(dTEnd.Value);
				}
				else
				{
					dTEnd = null;
					return dTEnd;
				}
			}
		}

		public string Termination
		{
			get
			{
				// Maps Normal, Abort and Error to Success, Aborted and Error; any other
				// termination value displays as Not Set.
				if (_exeApplicationRev.Termination == ExeApplicationTermination.Normal)
					return "Success";
				else if (_exeApplicationRev.Termination == ExeApplicationTermination.Abort)
					return "Aborted";
				else if (_exeApplicationRev.Termination == ExeApplicationTermination.Error)
					return "Error";
				else
					return "Not Set";
			}
		}
	}
}
