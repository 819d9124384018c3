using System;
using System.Windows.Threading;
using Common;
using ZenreVex.Import;

namespace ZenreVex.Database
{
    /// <summary>
    /// Shows the progress of an import or build: reads its observer every 200 ms while it works,
    /// and once more after it has ended.
    /// </summary>
    public class ProgressViewModel : ObservableObject
    {
        private readonly ProgressObserver _observer;
        private readonly DispatcherTimer _timer;
        private bool _wasWorking;

        public ProgressViewModel(ProgressObserver observer)
        {
            _observer = observer;
            // The observer may raise this off the UI thread, so the refresh is posted to the
            // timer's dispatcher.
            _observer.OperationChanged += () => _timer.Dispatcher.BeginInvoke(new Action(Refresh));
            _timer = new DispatcherTimer { Interval = TimeSpan.FromMilliseconds(200) };
            _timer.Tick += (_, __) => Refresh();
            _timer.Start();
        }

        public bool IsWorking => _observer.IsWorking;

        public double ProgressPercents => _observer.ProgressPercents;

        public string ProgressDetails => _observer.ProgressDetails;

        public string CurrentOperationDescription => _observer.CurrentOperationDescription;

        public bool PerformingProgresslessOperation => _observer.PerformingProgresslessOperation;

        private void Refresh()
        {
            // An empty property name tells WPF bindings that every property changed.
            RaisePropertyChanged(string.Empty);

            // The timer stops only once work has been seen and has then ended, so polling goes on
            // until work starts. The last refresh is raised before stopping.
            if (_observer.IsWorking)
                _wasWorking = true;
            else if (_wasWorking)
                _timer.Stop();
        }
    }
}
