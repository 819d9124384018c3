using System;

namespace ZenreVex.Common.UndoRedo.Zenmenia
{
    /// <summary>
    /// Marks a field or property that undo/redo checks leave out when they compare a view model's
    /// state before and after a step.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class UndoRedoTestIgnoreAttribute : Attribute
    {
    }
}
