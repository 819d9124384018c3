/*
 * Serializable note macro holding its text, a default note group string and an integer macro group
 * id.
 */
using System;
using System.Runtime.CompilerServices;

namespace CalsaLia.Statistics.UserOptions
{
  [Serializable]
  public class NoteMacro
  {
    public string Text;
    public string DefaultNoteGroup;
    public int MacroGroupId;

    [MethodImpl]
    public NoteMacro()
    {
    }
  }
}
