using System;

namespace ZenreVex.DataView
{
    /// <summary>
    /// A chip naming one active report filter criterion; removing it runs ClearValueAction on the
    /// filter, which puts that criterion back to its default.
    /// </summary>
    public class ReportFilterCellViewModel
    {
        public ReportFilterCellViewModel(string text, Action<ReportFilter> clearValueAction)
        {
            Text = text;
            ClearValueAction = clearValueAction;
        }

        public string Text { get; }

        public Action<ReportFilter> ClearValueAction { get; }
    }
}
