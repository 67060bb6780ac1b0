/*
 * Per-step export holding subtitle media, a button, and a combo box with its selected item and
 * item list, plus step results; both lists start empty, not null.
 */
using System.Collections.Generic;
using Melrivo.DataModel;

namespace Melrivo.Launcher.Core
{
	public class ExeComponentsData_ExeStepDataExport
	{
		public AppMediaRev SubtitleAppMediaRev;
		public ExeUIButton ExeUIButton;
		public ExeUIComboBox ExeUIComboBox;
		public ExeUIComboBoxItem ExeUIComboBoxItemSelected;
		public List<ExeUIComboBoxItem> ListExeUIComboBoxItem = new List<ExeUIComboBoxItem>();
		public List<StepResultBeanExport> ExeDataTableExportStepResult = new List<StepResultBeanExport>();
	}
}
