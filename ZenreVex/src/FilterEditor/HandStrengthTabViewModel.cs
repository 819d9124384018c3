/*
 * Edits a Filter's hand strength card through one expression panel view model, which shares this
 * tab's undo manager. A missing card is edited as a blank one, and a null or empty result is
 * stored as a new blank card. Setting IsSelected to true raises Selected so the owning view model
 * can track this tab.
 */
using System;
using System.Runtime.CompilerServices;
using Common;
using ZenreVex.Common;
using ZenreVex.Common.UndoRedo.Zenmenia;
using ZenreVex.Model;
using Microsoft.Practices.Prism.Commands;

namespace ZenreVex.FilterEditor
{
	public class HandStrengthTabViewModel : ViewModelBase<Filter>, ISelectable, IUndoRedoScope
	{
		public event Action<HandStrengthTabViewModel> Selected = delegate { };

		public UndoRedoManager UndoRedoManager { get; set; }

		public HandStrengthTabViewModel()
		{
		}

		/// <summary>
		/// With setModel false, ExpressionPanelPanel stays null until SetModel is called, and
		/// GetModel and IsDefault read it.
		/// </summary>
		public HandStrengthTabViewModel(Filter model, UndoRedoManager undoRedoManager, bool setModel, object parent)
		{
			UndoRedoManager = undoRedoManager;
			Model = model;
			Parent = parent;
			if (setModel)
				SetModel(model);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override void SetModel(Filter model)
		{
			ExpressionPanelPanel =
				model.HandStregth.Card != null
					? new HandStrengthExpressionPanelViewModel(model.HandStregth.Card, UndoRedoManager, true, null)
					: new HandStrengthExpressionPanelViewModel(new HandStrengthCard(), UndoRedoManager, true, null);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public override Filter GetModel(Filter model)
		{
			HandStrengthCard card = ExpressionPanelPanel.GetModel();

			// The model never receives a null card; empty edits are replaced by a fresh blank
			// card.
			if (card == null || card.IsEmpty)
			{
				model.HandStregth.Card = new HandStrengthCard();
			}
			else
			{
				model.HandStregth.Card = card;
			}

			return model;
		}

		private bool isSelected;

		public bool IsSelected
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return isSelected;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				// Selected fires only on a false-to-true change, so setting true twice raises it
				// once. The empty default delegate means it can be called without a null check.
				bool changed = isSelected != value;
				isSelected = value;
				if (changed && value)
				{
					Selected(this);
				}

				RaisePropertyChanged("IsSelected");
			}
		}

		public bool IsDefault => ExpressionPanelPanel.IsDefault;

		private HandStrengthExpressionPanelViewModel expressionPanelPanel;

		public HandStrengthExpressionPanelViewModel ExpressionPanelPanel
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return expressionPanelPanel;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				expressionPanelPanel = value;
				// The raised name is the property's own name, so bindings to ExpressionPanelPanel
				// are updated by this setter.
				RaisePropertyChanged("ExpressionPanelPanel");
			}
		}
	}
}
