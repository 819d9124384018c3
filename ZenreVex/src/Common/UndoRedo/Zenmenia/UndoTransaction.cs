using System;

namespace ZenreVex.Common.UndoRedo.Zenmenia
{
    /// <summary>
    /// Groups the operations pushed until it is disposed into one step of the manager.
    /// </summary>
    public class UndoTransaction : IDisposable
    {
        private readonly UndoRedoManager _undoRedoManager;

        public string Name { get; }

        public UndoTransaction(UndoRedoManager undoRedoManager, string name = null)
        {
            _undoRedoManager = undoRedoManager;
            Name = name;
            _undoRedoManager.StartTransaction(this);
        }

        /// <summary>
        /// A transaction that the caller opens and closes itself, through the manager's
        /// StartTransaction and EndTransaction.
        /// </summary>
        public UndoTransaction(string name)
        {
            Name = name;
        }

        public void Dispose()
        {
            _undoRedoManager?.EndTransaction(this);
        }
    }
}
