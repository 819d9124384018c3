using System;
using System.Collections.Generic;
using Gurock.SmartInspect;
using Microsoft.ApplicationInsights;

namespace Common
{
    /// <summary>
    /// A logging session that also reports exceptions to telemetry, logs some messages only once
    /// per key and keeps named counters.
    /// </summary>
    public class SessionAdvanced : Session
    {
        private readonly TelemetryClient _telemetry;
        private readonly HashSet<string> _uniqueKeys = new HashSet<string>();
        private readonly Dictionary<string, int> _counters = new Dictionary<string, int>();

        public SessionAdvanced(SmartInspect parent, string name, TelemetryClient telemetry) : base(parent, name)
        {
            _telemetry = telemetry;
        }

        public void LogException(string title, Exception ex, Level level = Level.Error)
        {
            Write(level, title + Environment.NewLine + ex);
            _telemetry?.TrackException(ex, new Dictionary<string, string> { { "Session", Name }, { "Title", title } });
        }

        /// <summary>
        /// Logs the exception the first time its key (the title when no key is given) comes.
        /// </summary>
        public void LogExceptionUnique(string title, Exception ex, string key = null, Level level = Level.Error)
        {
            if (IsFirst(key ?? title))
                LogException(title, ex, level);
        }

        public void LogErrorUnqiue(string title, string key = null, Level level = Level.Error)
        {
            if (IsFirst(key ?? title))
                Write(level, title);
        }

        /// <summary>
        /// Counts the calls under the name and logs the count.
        /// </summary>
        public void IncCounter(string name)
        {
            int count;
            lock (_counters)
            {
                _counters.TryGetValue(name, out count);
                _counters[name] = ++count;
            }
            Write(Level.Debug, name + " = " + count);
        }

        public void LogObjectValue(string name, object value)
        {
            LogObject(name, value);
        }

        private bool IsFirst(string key)
        {
            lock (_uniqueKeys)
                return _uniqueKeys.Add(key);
        }
    }
}
