// Stand-in for MoellonToolkit: written from its callers in this repository.
using System.Collections.Generic;

namespace MoellonToolkit.CommonDlgs.Defs
{
    /// <summary>
    /// The common dialogs of the programs: messages, questions, errors, a text input, a choice in
    /// a list and a folder choice.
    /// </summary>
    public interface ICommonDlg
    {
        CommonDlgResult ShowDlg(WHSize size, string title, string message, CommonDlgIcon icon, CommonDlgButtons buttons);
        CommonDlgResult ShowDlg(string title, string message, CommonDlgIcon icon, CommonDlgButtons buttons);

        CommonDlgResult ShowQuestion(WHSize size, string title, string message);
        CommonDlgResult ShowQuestion(WHSize size, string message);
        CommonDlgResult ShowQuestion(string title, string message);

        CommonDlgResult ShowError(WHSize size, string title, string message);
        CommonDlgResult ShowError(string title, string message);
        CommonDlgResult ShowError(string message);

        CommonDlgResult ShowDlgInputText(string title, string message, string initialText, out string text);
        CommonDlgResult ShowDlgComboChoice(string title, List<DlgComboChoiceItem> items, DlgComboChoiceItem preselected, out DlgComboChoiceItem selected);
        CommonDlgResult ShowDlgSelectFolder(string initialPath, out string pathName, out string fileName);
    }
}
