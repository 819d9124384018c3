/*
 * Edits a StatisticalExpression as text in which filter ids are replaced by filter names. SetModel
 * turns ids into names for display, while GetModel and VerifyCommand parse the names back with
 * StatisticalExpression.ParseNames. Any change to Value clears IsVerified; VerifyCommand
 * test-evaluates the parsed expression, can require a bool or numeric result through
 * ShouldBeBoolean and ShouldBeDouble, and reports failure in Error.
 */
using System;
using System.Diagnostics;
using System.Windows.Input;
using Common;
using ZenreVex.Model;

namespace ZenreVex.Common
{
    public class StatisticalExpressionViewModel : ViewModelBase<StatisticalExpression>
    {
        /// <summary>
        /// Public flags the caller sets before running VerifyCommand; when both are set, a result
        /// must pass both checks.
        /// </summary>
        public bool ShouldBeBoolean = false;
        public bool ShouldBeDouble = false;
        private string m_value;
        private bool m_isVerified;

        public StatisticalExpressionViewModel(StatisticalExpression model, bool setModel = true, object parent = null) : base(model, setModel, parent)
        {
        }

        public override void SetModel(StatisticalExpression model)
        {
            // Assigning through the property also resets IsVerified.
            Value = model.Value;
            foreach (var filterId in model.FiltersIds)
            {
                // Each whole filter id in parentheses is shown as its filter name, or stays as the
                // id text when no filter or no name is found, so 12 does not match inside (123).
                Value = Value.Replace(string.Format("({0})", filterId), string.Format("({0})", MultyEntityExtensions.GetFilter(filterId)?.Name ?? filterId.ToString()));
            }
        }
        public override StatisticalExpression GetModel(StatisticalExpression model)
        {
            // Both the text and FiltersIds come from parsing the names, replacing the ids the
            // model held before.
            var expression = StatisticalExpression.ParseNames(Value);
            model.Value = expression.Value;
            model.FiltersIds = expression.FiltersIds;
            return model;
        }

        public string Value
        {
            get { return this.m_value; }
            set
            {
                // Assigning identical text returns early, so IsVerified is kept and no
                // notification is raised.
                if (this.m_value == value) return;

                this.m_value = value;
                IsVerified = false;
                base.RaisePropertyChanged(nameof(Value));
            }
        }

        public bool IsVerified
        {
            get { return this.m_isVerified; }
            set
            {
                this.m_isVerified = value;
                // Setting true clears Error, but setting false leaves Error as it is, which is why
                // the verify branches set Error first.
                if (value) Error = null;
                base.RaisePropertyChanged(nameof(IsVerified));
            }
        }

        private string _error;
        public string Error
        {
            get { return this._error; }
            set
            {
                this._error = value;
                base.RaisePropertyChanged(nameof(Error));
            }
        }

        public ICommand VerifyCommand
        {
            get
            {
                // Each read of the property builds a new RelayCommand.
                return new RelayCommand(() =>
                {
                    // Empty or whitespace text counts as verified without being evaluated.
                    if (!string.IsNullOrWhiteSpace(Value))
                    {
                        StatisticalExpression exp = StatisticalExpression.ParseNames(Value);
                        try
                        {
                            var result = ExpressionHelper.TestEvaluate(exp);
                            if (this.ShouldBeBoolean && !(result is bool))
                            {
                                this.Error = Properties.Config.ExpressionResultShouldBeBool;
                                this.IsVerified = false;
                                return;
                            }
                            var resultDouble = 0.0;
                            // The result's string form must parse as a double in the current
                            // culture; with both flags set, a bool result passes the first check
                            // but fails here, because its text is True.
                            if (this.ShouldBeDouble && !double.TryParse(result.ToString(), out resultDouble))
                            {
                                this.Error = Properties.Config.ExpressionResultShouldBeNumeric;
                                this.IsVerified = false;
                                return;
                            }

                            this.IsVerified = true;
                        }
                        catch (Exception exception)
                        {
                            // Any evaluation exception becomes the shown error text.
                            Error = exception.Message;
                            this.IsVerified = false;
                        }
                    }
                    else
                        IsVerified = true;
                });
            }
        }

        public ICommand OpenHelpCommand
        {
            get
            {
                // Picks the help address by the configured language and passes it to explorer.exe
                // as its argument.
                return new RelayCommand(() => Process.Start("explorer.exe", Config.ConfigLanguage.I.Language == Config.Language.Russian ?
                    "http://help.example/Help/Index/ExpressionSyntax" : "http://help.example/Help/Index/ExpressionSyntax"));
            }
        }
    }
}
