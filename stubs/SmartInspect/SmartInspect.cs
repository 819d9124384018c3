// Stand-in for the SmartInspect logging library (Gurock.SmartInspect), which no registry serves.
// Of its protocols it keeps the file one: every session writes timestamped lines to the file that
// the connections string names; the pipe to the live viewer has no counterpart here.
using System;
using System.Diagnostics;
using System.IO;
using System.Text.RegularExpressions;

namespace Gurock.SmartInspect
{
	public enum Level
	{
		Debug,
		Verbose,
		Message,
		Warning,
		Error,
		Fatal
	}

	public class SmartInspect
	{
		private readonly object _lock = new object();
		private string _fileName;
		private string _connections;

		public SmartInspect(string appName)
		{
			AppName = appName;
		}

		public string AppName { get; set; }

		public bool Enabled { get; set; }

		/// <summary>
		/// Connections as the library writes them, e.g. <c>pipe(), file(filename="logs.sil")</c>; the
		/// file connection gives the log file.
		/// </summary>
		public string Connections
		{
			get => _connections;
			set
			{
				_connections = value;
				var match = Regex.Match(value ?? "", "file\\(\\s*filename\\s*=\\s*\"([^\"]*)\"");
				_fileName = match.Success ? match.Groups[1].Value : null;
			}
		}

		internal void Write(Level level, string session, string title)
		{
			if (!Enabled || _fileName == null) return;
			var line = $"{DateTime.Now:yyyy-MM-dd HH:mm:ss.fff}\t{level}\t{AppName}\t{session}\t{title}{Environment.NewLine}";
			lock (_lock) File.AppendAllText(_fileName, line);
		}
	}

	public static class SiAuto
	{
		public static readonly SmartInspect Si = new SmartInspect("Auto");
		public static readonly Session Main = new Session(Si, "Main");
	}

	public class Session
	{
		private readonly SmartInspect _parent;

		public Session(SmartInspect parent, string name)
		{
			_parent = parent;
			Name = name;
			Active = true;
		}

		public string Name { get; set; }

		public bool Active { get; set; }

		protected void Write(Level level, string title)
		{
			if (Active) _parent.Write(level, Name, title);
		}

		/// <summary>Clears the live viewer; a log file keeps what it holds.</summary>
		public void ClearAll()
		{
		}

		public void LogMessage(string title, params object[] args) => Write(Level.Message, args.Length == 0 ? title : string.Format(title, args));

		public void LogVerbose(string title) => Write(Level.Verbose, title);

		public void LogWarning(string title) => Write(Level.Warning, title);

		public void LogError(string title) => Write(Level.Error, title);

		public void LogException(string title, Exception ex) => Write(Level.Error, title + Environment.NewLine + ex);

		public void LogString(string name, string value) => Write(Level.Message, name + " = " + value);

		public void LogInt(string name, int value) => Write(Level.Message, name + " = " + value);

		public void LogObject(string title, object instance) => Write(Level.Message, title + " = " + instance);

		public void WatchDouble(string name, double value) => Write(Level.Message, name + " = " + value);

		public void LogStackTrace(string title, StackTrace trace) => Write(Level.Debug, title + Environment.NewLine + trace);

		public void LogSystem() => Write(Level.Message, $"System: {Environment.OSVersion}, .NET {Environment.Version}, {Environment.ProcessorCount} processors, {Environment.MachineName}");

		public void EnterMethod(string methodName) => Write(Level.Debug, "Enter " + methodName);

		public void LeaveMethod(string methodName) => Write(Level.Debug, "Leave " + methodName);
	}
}
