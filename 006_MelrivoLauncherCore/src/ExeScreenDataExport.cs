/*
 * Plain export record for one screen, with its ids, its begin time and its components export.
 */
using System;

namespace Melrivo.Launcher.Core
{
	public class ExeScreenDataExport
	{
		public string Id { get; set; }
		public DateTime DateTimeBegin { get; set; }
		public string ExeApplicationRevId { get; set; }
		public ExeComponentsDataExport ExeComponentsDataExport { get; set; }
	}
}
