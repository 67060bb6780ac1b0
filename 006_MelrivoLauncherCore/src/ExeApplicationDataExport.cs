/*
 * Plain export record for one exe application revision, with its ids, application name and list of
 * run-epoch exports.
 */
using System.Collections.Generic;

namespace Melrivo.Launcher.Core
{
	public class ExeApplicationDataExport
	{
		public string Id { get; set; }
		public string ExeApplicationRevId { get; set; }
		public string ApplicationName { get; set; }

		public List<ExeApplicationRevRunEpochDataExport> ListExeApplicationRevRunEpochDataExport { get; set; }

	}
}
