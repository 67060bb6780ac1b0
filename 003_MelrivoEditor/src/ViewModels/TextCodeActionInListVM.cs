/*
 * Holds an id and a display text as a plain list item, without raising change notifications.
 */
using MoellonToolkit.MVVMBase;

namespace Melrivo.Editor.ViewModels
{
	public class TextCodeActionInListVM : ViewModelBase
	{
		public TextCodeActionInListVM(string id, string text)
		{
			this.Id = id;
			this.Text = text;
		}

		public string Id { get; set; }

		public string Text { get; set; }
	}
}
