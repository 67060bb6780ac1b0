/*
 * Declares an empty editor definition class with a parameterless constructor.
 */
using Melrivo.DataModel;

namespace Melrivo.Editor.Core
{
  public class EditorDef
  {
    public EditorDef()
    {

    }
  }
}
