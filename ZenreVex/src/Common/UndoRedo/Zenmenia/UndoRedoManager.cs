using System;
using System.Collections.Generic;

namespace ZenreVex.Common.UndoRedo.Zenmenia
{
    /// <summary>
    /// Undo and redo stacks of steps. A change pushes the operation that takes it back; while a
    /// step is undone, the operations it pushes in turn go to the redo stack, and while one is
    /// redone, to the undo stack. A new change clears the redo stack.
    /// </summary>
    public class UndoRedoManager
    {
        private readonly Stack<List<Action>> _undoSteps = new Stack<List<Action>>();
        private readonly Stack<List<Action>> _redoSteps = new Stack<List<Action>>();
        private readonly Stack<UndoTransaction> _openTransactions = new Stack<UndoTransaction>();
        private List<Action> _transactionOperations;
        private bool _isUndoing;
        private bool _isRedoing;

        public bool HasUndoOperations => _undoSteps.Count > 0;

        public bool HasRedoOperations => _redoSteps.Count > 0;

        /// <summary>
        /// Adds the operation as a step of its own, or to the open transaction's step. The name
        /// only labels the call; it is not kept.
        /// </summary>
        public void Push<T>(UndoRedoOperation<T> operation, T context, string name = null)
        {
            Action action = () => operation(context);
            if (_openTransactions.Count > 0)
                _transactionOperations.Add(action);
            else
                AddStep(new List<Action> { action });
        }

        /// <summary>
        /// Adds an operation of the two-parameter form; it is given no state object.
        /// </summary>
        public void Push<T>(Sujan.UndoRedoOperation<T> operation, T context, string name = null)
        {
            Push<T>(x => operation(x, null), context, name);
        }

        public void StartTransaction(UndoTransaction transaction)
        {
            if (_openTransactions.Count == 0)
                _transactionOperations = new List<Action>();
            _openTransactions.Push(transaction);
        }

        /// <summary>
        /// Closing the outermost transaction stores its operations as one step, unless it has
        /// none.
        /// </summary>
        public void EndTransaction(UndoTransaction transaction)
        {
            _openTransactions.Pop();
            if (_openTransactions.Count > 0)
                return;
            var operations = _transactionOperations;
            _transactionOperations = null;
            if (operations.Count > 0)
                AddStep(operations);
        }

        public void Undo()
        {
            var step = _undoSteps.Pop();
            _isUndoing = true;
            try
            {
                Run(step);
            }
            finally
            {
                _isUndoing = false;
            }
        }

        public void Redo()
        {
            var step = _redoSteps.Pop();
            _isRedoing = true;
            try
            {
                Run(step);
            }
            finally
            {
                _isRedoing = false;
            }
        }

        private void AddStep(List<Action> step)
        {
            if (_isUndoing)
            {
                _redoSteps.Push(step);
                return;
            }
            _undoSteps.Push(step);
            if (!_isRedoing)
                _redoSteps.Clear();
        }

        /// <summary>
        /// Runs the operations newest first, inside one transaction, so what they push becomes a
        /// single step again.
        /// </summary>
        private void Run(List<Action> step)
        {
            using (new UndoTransaction(this))
            {
                for (int i = step.Count - 1; i >= 0; i--)
                    step[i]();
            }
        }
    }
}
