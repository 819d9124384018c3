using System.Windows.Input;
using Common;
using ZenreVex.Common;
using ZenreVex.Model;

namespace ZenreVex.PopupHudEditor
{
    /// <summary>
    /// Edits an expression stat or a badge: its name and, for an expression stat, its formula,
    /// which must check out as numeric before it is saved.
    /// </summary>
    public class EntityEditorViewModel<T> : ObservableObject where T : MultiEntity
    {
        private readonly T _entity;
        private string _name;

        public EntityEditorViewModel(T entity)
        {
            _entity = entity;
            _name = entity.Name;
            if (entity is ExpressionStat expressionStat)
                Expression = new StatisticalExpressionViewModel(expressionStat.Expression ?? StatisticalExpression.ParseNames("")) { ShouldBeDouble = true };
        }

        public string Name { get => _name; set { _name = value; RaisePropertyChanged(); } }

        /// <summary>
        /// Null for an entity without a formula.
        /// </summary>
        public StatisticalExpressionViewModel Expression { get; }

        public ICommand SaveCommand => new RelayCommand(Save, () => Expression == null || Expression.IsVerified);

        public void Save()
        {
            _entity.Name = Name;
            if (_entity is ExpressionStat expressionStat)
                expressionStat.Expression = Expression.GetModel();
            _entity.SaveEntity();
        }
    }
}
