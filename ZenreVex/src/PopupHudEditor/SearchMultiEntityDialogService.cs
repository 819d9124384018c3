using System.Collections.Generic;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;
using System.Windows.Data;
using Common;
using ZenreVex.Common;
using ZenreVex.Model;

namespace ZenreVex.PopupHudEditor
{
    /// <summary>
    /// Lets the user pick an entity of the repository to put into a cell, in an OK/Cancel dialog
    /// listing the entities by name.
    /// </summary>
    public static class SearchMultiEntityDialogService
    {
        /// <summary>
        /// The filter picked, or null when the dialog was closed without a choice.
        /// </summary>
        public static Filter ShowFilterSearchDialog()
        {
            return ShowSearchDialog<Filter>();
        }

        public static T ShowSearchDialog<T>() where T : MultiEntity
        {
            var picker = new EntityPickerViewModel<T>(Workflow.GetOrThrow<Repository<T>>().ListObjects);
            var list = new ListBox { DisplayMemberPath = nameof(MultiEntity.Name), MinWidth = 250, MinHeight = 300, DataContext = picker };
            list.SetBinding(ItemsControl.ItemsSourceProperty, new Binding(nameof(EntityPickerViewModel<T>.Entities)));
            list.SetBinding(Selector.SelectedItemProperty, new Binding(nameof(EntityPickerViewModel<T>.Selected)));
            return new DialogService().ShowOkCancelDialog(picker, list);
        }

        /// <summary>
        /// The entities to pick from and the one picked, which OK returns.
        /// </summary>
        public class EntityPickerViewModel<T> : ViewModelBase<T> where T : MultiEntity
        {
            public EntityPickerViewModel(List<T> entities)
            {
                Entities = entities;
            }

            public List<T> Entities { get; }

            public T Selected { get; set; }

            public override T GetModel(T model)
            {
                return Selected;
            }
        }
    }
}
