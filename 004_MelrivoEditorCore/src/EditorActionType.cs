/*
 * Lists the kinds of editor action on an application; zero means none is set.
 */
namespace Melrivo.Editor.Core
{
    public enum EditorActionType
    {
        NotSet = 0,
        CreateApplication = 1,
        ModifyApplication = 2,
        DeleteApplication = 3
    }
}
