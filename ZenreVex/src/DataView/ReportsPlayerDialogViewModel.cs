/*
 * View model for a reports player dialog, built from an initial ReportsPlayersDialogResult, with
 * an event that carries a new selection result.
 */
using System;
using Common;
using System.Runtime.CompilerServices;

namespace ZenreVex.DataView
{
  public class ReportsPlayerDialogViewModel : ObservableObject
  {
    public event Action<ReportsPlayersDialogResult> OnSelectedPlayersChanged;

    [MethodImpl(MethodImplOptions.NoInlining)]
    public ReportsPlayerDialogViewModel(ReportsPlayersDialogResult initialDialogResult)
    {
    }
  }
}
