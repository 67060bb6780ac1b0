/*
 * Plain export record for one run epoch, with its ids, version number, process platform and
 * device, and its list of screen exports.
 */
using System.Collections.Generic;

namespace Melrivo.Launcher.Core
{
	public class ExeApplicationRevRunEpochDataExport
	{
		public string Id { get; set; }
		public string ExeApplicationRevId { get; set; }
		public string ApplicationRevId { get; set; }
		public int VersionNumber { get; set; }
		public string ProcessPlatform { get; set; }
		public string ProcessDevice { get; set; }
		public List<ExeScreenDataExport> ListExeScreenDataExport { get; set; }
	}
}
