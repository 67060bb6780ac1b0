/*
 * Selects how the translated text code dialog works: creating a new code, editing an existing one,
 * or creating one or using an existing one.
 */
namespace Melrivo.Editor.ViewModels
{
  using System.Runtime.CompilerServices;
  using Melrivo.DataModel;
  using Melrivo.Editor.Controllers;
  using Melrivo.Editor.Core;
  using MoellonToolkit.MVVMBase;
  using MoellonToolkit.CommonDlgs.Defs;
  using NLog;

  public enum DlgEditTranslatedTextCodeAction
  {
    Create,
    Edit,
    CreateOrUse
  };
}
