using System;
using System.Collections.Generic;

namespace ZenreVex.Common.UndoRedo.Sujan
{
    /// <summary>
    /// Undo and redo stacks of changes, each pushed as the pair of actions that takes it back and
    /// makes it again. A new change clears the redo stack.
    /// </summary>
    public class UndoRedoManager
    {
        private readonly Stack<(Action Undo, Action Redo)> _undoChanges = new Stack<(Action Undo, Action Redo)>();
        private readonly Stack<(Action Undo, Action Redo)> _redoChanges = new Stack<(Action Undo, Action Redo)>();

        public void Push(Action undo, Action redo)
        {
            _undoChanges.Push((undo, redo));
            _redoChanges.Clear();
        }

        public void Undo()
        {
            var change = _undoChanges.Pop();
            change.Undo();
            _redoChanges.Push(change);
        }

        public void Redo()
        {
            var change = _redoChanges.Pop();
            change.Redo();
            _undoChanges.Push(change);
        }
    }
}
