/*
 * Wraps a hand-strength card operator model for data binding. SetModel copies the model's Operator
 * into SelectedOperator, and GetModel writes it back, so edits stay in the view model until
 * GetModel is called. Each setter raises PropertyChanged with its own name and has no equality
 * check, so assigning an unchanged value still notifies.
 */
using System.Collections.Generic;
using System.Windows;

using ZenreVex.Model;
using ZenreVex.Common;
using ZenreVex.Common.UndoRedo.Zenmenia;

namespace ZenreVex.FilterEditor
{
  public class HandStrengthCardOperatorViewModel : global::Common.ViewModelBase<HandStrengthCardOperator>, ISelectable
  {
    private readonly UndoRedoManager undoRedoManager;
    private HandStrengthOperators selectedOperator;
    private List<HandStrengthOperators> availableOperators;
    private bool isSelected;

    public HandStrengthCardOperatorViewModel(HandStrengthCardOperator model, UndoRedoManager undoRedoManager, object parent)
      : base(model, true, parent)
    {
      this.undoRedoManager = undoRedoManager;
    }

    #region override functions implementation
    /// <summary>
    /// Assigns through the property rather than the field so that bound controls get a change
    /// notification.
    /// </summary>
    public override void SetModel(HandStrengthCardOperator model)
    {
      SelectedOperator = model.Operator;
    }

    /// <summary>
    /// Changes and returns the caller's own instance. Only Operator is written, and every other
    /// model field is left as it was.
    /// </summary>
    public override HandStrengthCardOperator GetModel(HandStrengthCardOperator model)
    {
      model.Operator = SelectedOperator;

      return model;
    }
    #endregion

    #region Public Properties
    public HandStrengthOperators SelectedOperator
    {
      get
      {
        return selectedOperator;
      }
      set
      {
        selectedOperator = value;
        RaisePropertyChanged("SelectedOperator");
      }
    }

    /// <summary>
    /// This class never fills the list, so it stays null until a caller assigns one.
    /// </summary>
    public List<HandStrengthOperators> AvailableOperators
    {
      get
      {
        return availableOperators;
      }
      set
      {
        availableOperators = value;
        RaisePropertyChanged("AvailableOperators");
      }
    }

    /// <summary>
    /// Selection state lives only here, and GetModel does not copy it to the model.
    /// </summary>
    public bool IsSelected
    {
      get
      {
        return isSelected;
      }
      set
      {
        isSelected = value;
        RaisePropertyChanged("IsSelected");
      }
    }
    #endregion
  }
}
