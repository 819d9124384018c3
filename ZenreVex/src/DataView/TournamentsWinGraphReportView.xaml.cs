using System.ComponentModel;
using System.Linq;
using System.Windows;
using System.Windows.Media;

namespace ZenreVex.DataView
{
    /// <summary>
    /// Draws the net won graph of a TournamentsWinGraphReportViewModel across its canvas, with the
    /// summary below it.
    /// </summary>
    public partial class TournamentsWinGraphReportView
    {
        public TournamentsWinGraphReportView()
        {
            InitializeComponent();
            DataContextChanged += (sender, args) =>
            {
                if (args.NewValue is INotifyPropertyChanged viewModel)
                    viewModel.PropertyChanged += (o, e) => Dispatcher.BeginInvoke(new System.Action(DrawGraph));
                DrawGraph();
            };
            GraphCanvas.SizeChanged += (sender, args) => DrawGraph();
        }

        private void DrawGraph()
        {
            var graph = (DataContext as TournamentsWinGraphReportViewModel)?.NetWonGraph;
            var points = new PointCollection();
            if (graph != null && graph.Count > 0)
            {
                // The zero line is part of the scale, so the graph starts from it.
                var min = System.Math.Min(0, graph.Min());
                var max = System.Math.Max(0, graph.Max());
                var range = max - min > 0 ? max - min : 1;
                var width = GraphCanvas.ActualWidth;
                var height = GraphCanvas.ActualHeight;
                points.Add(new Point(0, height * (max / range)));
                for (var i = 0; i < graph.Count; i++)
                    points.Add(new Point(width * (i + 1) / graph.Count, height * (max - graph[i]) / range));
            }

            GraphLine.Points = points;
        }
    }
}
