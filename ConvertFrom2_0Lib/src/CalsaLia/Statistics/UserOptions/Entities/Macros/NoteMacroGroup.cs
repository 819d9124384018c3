/*
 * Serializable macro group record: a Guid identifier paired with a display name.
 */
using System;

namespace CalsaLia.Statistics.UserOptions.Entities.Macros
{
  [Serializable]
  public class NoteMacroGroup
  {
    public Guid Id;
    public string Name;
  }
}
