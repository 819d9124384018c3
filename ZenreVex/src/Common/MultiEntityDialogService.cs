/*
 * Implements IMultiEntityDialogService with both dialog methods throwing NotSupportedException
 * whenever they are called, so no search or new-name dialog is ever shown.
 */
using System;
using System.Runtime.CompilerServices;

namespace ZenreVex.Common
{
    public class MultiEntityDialogService : IMultiEntityDialogService
    {
        [MethodImpl(MethodImplOptions.NoInlining)]
        public T ShowSearchDialog<T>() where T : MultiEntity
        {
            throw new NotSupportedException();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string ShowNewNameDialog<T>(string initialName)
        {
            throw new NotSupportedException();
        }
    }
}
