/*
 * Answers dialogs in tests without showing any. Every Show call records one string in Asked, which
 * is the title, or the message or initial path where there is no title. It then returns the next
 * queued answer, or Answer once the queue is empty. Text input returns Input, or the initial text
 * when Input is null. A combo choice returns the item whose Name equals Choice, or else the first
 * item. Tests set these fields before the job runs, then read Asked to see which dialogs came up
 * and in what order.
 */
using System.Collections.Generic;
using System.Linq;
using MoellonToolkit.CommonDlgs.Defs;

namespace Melrivo.Tests
{
    /// <summary>
    /// Answers every dialog as a user would, with the answer, the typed text and the choice the
    /// test gives.
    /// </summary>
    public class AnsweringDlg : ICommonDlg
    {
        public CommonDlgResult Answer;
        public string Input;
        public string Choice;
        /// <summary>
        /// One entry per dialog, in the order the dialogs were asked.
        /// </summary>
        public readonly List<string> Asked = new List<string>();
        // Answers given in turn before Answer, for a job that asks more than once.
        public readonly Queue<CommonDlgResult> Answers = new Queue<CommonDlgResult>();

        /// <summary>
        /// With OK and Cancel queued, the first two dialogs get OK and Cancel in turn, and every
        /// later one gets Answer.
        /// </summary>
        private CommonDlgResult Ask(string title) { Asked.Add(title); return Answers.Count > 0 ? Answers.Dequeue() : Answer; }
        public CommonDlgResult ShowDlg(WHSize size, string title, string message, CommonDlgIcon icon, CommonDlgButtons buttons) { return Ask(title); }
        public CommonDlgResult ShowDlg(string title, string message, CommonDlgIcon icon, CommonDlgButtons buttons) { return Ask(title); }
        public CommonDlgResult ShowQuestion(WHSize size, string title, string message) { return Ask(title); }
        public CommonDlgResult ShowQuestion(WHSize size, string message) { return Ask(message); }
        public CommonDlgResult ShowQuestion(string title, string message) { return Ask(title); }
        public CommonDlgResult ShowError(WHSize size, string title, string message) { return Ask(title); }
        public CommonDlgResult ShowError(string title, string message) { return Ask(title); }
        public CommonDlgResult ShowError(string message) { return Ask(message); }
        public CommonDlgResult ShowDlgInputText(string title, string message, string initialText, out string text) { text = Input ?? initialText; return Ask(title); }
        /// <summary>
        /// An empty item list makes First throw, since no item can be picked.
        /// </summary>
        public CommonDlgResult ShowDlgComboChoice(string title, List<DlgComboChoiceItem> items, DlgComboChoiceItem preselected, out DlgComboChoiceItem selected) { selected = items.FirstOrDefault(i => i.Name == Choice) ?? items.First(); return Ask(title); }
        public CommonDlgResult ShowDlgSelectFolder(string initialPath, out string pathName, out string fileName) { pathName = initialPath; fileName = ""; return Ask(initialPath); }
    }
}
