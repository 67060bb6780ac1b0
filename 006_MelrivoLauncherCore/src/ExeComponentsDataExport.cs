/*
 * Export of a screen's components: a background media revision, three titles, a list, and a list
 * of per-step exports.
 */
using System.Collections.Generic;
using Melrivo.DataModel;

namespace Melrivo.Launcher.Core
{
	public class ExeComponentsDataExport
	{
		public AppMediaRev ScreenBkgAppMediaRev;
		public ExeUITitle ExeUITitle;
		public ExeUITitle ExeUITitle2;
		public ExeUITitle ExeUITitle3;
		public ExeUIList ExeUIList;
		public List<ExeComponentsData_ExeStepDataExport> ListExeComponentsData_ExeStepDataExport { get; set; }

	}
}
