/*
 * Creates and hands out SmartInspect logging sessions. A fixed set of named sessions is built in
 * the static constructor, and per-table sessions are created on demand and cached in three
 * dictionaries keyed by a table-name string, a window handle, or a player-and-table pair. Enable
 * points SmartInspect at a pipe and a rotating log file, applies the logging options once, and
 * subscribes so that each later options change applies them again. All cache access goes through
 * one lock, and each new cached session takes its Active flag from EnableHudLogging. RemoveSession
 * drops a session from the name or player cache so that a later lookup creates a new one.
 */
using System;
using System.Collections.Generic;
using System.Runtime.CompilerServices;
using Common;
using Gurock.SmartInspect;
using ZenreVex.Config;
using ZenreVex.Poker;
using ZenreVex.Telemetry;

namespace ZenreVex.Common
{
    public class LogSessions
    {
        /// <summary>
        /// These are assigned in the static constructor, so they already exist before Enable or
        /// OnStart use Main.
        /// </summary>
        public static SessionAdvanced Main, Network, Import, AutoImport, Database, UserActions, Hud, Config, Replayer, 
            RangeResearch, Notes, Editor, FilterEditor, SideSoftwareMessages;

        /// <summary>
        ///     Отделяем TableNameMask от почтальоновских
        /// </summary>
        private static Dictionary<string, SessionAdvanced> tableNameMaskSessions;

        // Таблиц может быть несколько, также у тоурнира может быть несколько. Разделяем hwnd столов на сессии и делем их доступными для кода
        private static Dictionary<IntPtr, SessionAdvanced> tableSessions;

        /// <summary>
        /// As a struct it gets field-by-field default equality, so two keys with the same player
        /// and table name find the same cached session.
        /// </summary>
        private struct TableKey
        {
            public NicknameRoom Player;
            public string TableName;
        }

        private static Dictionary<TableKey, SessionAdvanced> playerSessions;

        /// <summary>
        /// Guards all three dictionaries, because the Get methods, RemoveSession and
        /// OnOptionsChanged can touch them from different callers.
        /// </summary>
        private static object locker;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void Enable()
        {
            SiAuto.Si.AppName = "CalsaLia";

            var folder = Environment.CurrentDirectory + "\\logs";
            DirectoryHelper.CreateIfNotExists(folder);
            var logFileName = folder + "\\logs.sil";

            // With the value 1000 this becomes maxsize="1000MB". It logs to a pipe viewer and to
            // logs.sil, rotating the file weekly.
            SiAuto.Si.Connections = string.Format("pipe(), file(filename=\"{0}\", maxsize=\"{1}MB\", rotate=weekly)",
                logFileName, 1000);

            SiAuto.Si.Enabled = true;
            // Clears whatever the connected viewer is already showing, before anything is logged
            // in this run.
            SiAuto.Main.ClearAll();

            // Applies the current options once, because the subscription on the next line fires
            // only on later changes.
            OnOptionsChanged(ConfigLogging.I);
            Workflow.EventAggregator.GetEvent<global::Common.CompositeEvents.SingletonChanged<ConfigLogging>>().Subscribe(OnOptionsChanged);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void OnOptionsChanged(ConfigLogging opts)
        {
            // The received options are only logged as JSON; the flags below are read from
            // ConfigLogging.I, not from opts.
            Main.LogString("ConfigLogging", JsonHelper.Serialize(opts));

            // The shared Hud session and every cached per-table session follow one flag, so
            // turning HUD logging off silences them all.
            Hud.Active = ConfigLogging.I.EnableHudLogging;
            lock (locker)
            {
                tableNameMaskSessions.Values.ForEach(x => x.Active = ConfigLogging.I.EnableHudLogging);
                tableSessions.Values.ForEach(x => x.Active = ConfigLogging.I.EnableHudLogging);
                playerSessions.Values.ForEach(x => x.Active = ConfigLogging.I.EnableHudLogging);
            }

            AutoImport.Active = ConfigLogging.I.EnableAutoImportLogging;
            Database.Active = ConfigLogging.I.EnableDatabaseLogging;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void OnStart()
        {
            Main.LogSystem();

            // Reads the file version from CalsaLia.exe, resolved against the current directory.
            Main.LogString("Version", System.Diagnostics.FileVersionInfo.GetVersionInfo("CalsaLia.exe").FileVersion);
            Main.LogObject("CurrentCulture", System.Threading.Thread.CurrentThread.CurrentCulture.ToString());
            Main.LogObject("CurrentUICulture", System.Threading.Thread.CurrentThread.CurrentUICulture.ToString());
            Main.LogString("Default language", LanguageHelper.GetDefaultLanguage().ToString());
            Main.LogString("Current Language", ConfigLanguage.I.Language.ToString());
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static SessionAdvanced GetSession(NicknameRoom player, string tableName)
        {
            // The cache key is the player together with the table name, so the same nickname at
            // two tables gets two sessions.
            var key = new TableKey {Player = player, TableName = tableName};

            lock (locker)
            {
                SessionAdvanced session;
                if (playerSessions.TryGetValue(key, out session))
                {
                    return session;
                }

                // The session is named "nickname,table". For example, player Bob at table Alpha
                // gives the name "Bob,Alpha".
                session = new SessionAdvanced(SiAuto.Si, player.Nickname + "," + tableName, Telemetric.Main);
                session.Active = ConfigLogging.I.EnableHudLogging;
                playerSessions.Add(key, session);
                return session;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public static SessionAdvanced GetTableSession(IntPtr tableHwnd)
        {
            lock (locker)
            {
                SessionAdvanced session;
                if (!tableSessions.TryGetValue(tableHwnd, out session))
                {
                    // The session is named with the handle's numeric value and gets no telemetry
                    // object, unlike the other sessions here.
                    session = new SessionAdvanced(SiAuto.Si, tableHwnd + "", null);
                    session.Active = ConfigLogging.I.EnableHudLogging;
                    tableSessions.Add(tableHwnd, session);

                    return session;
                }
                else
                {
                    return session;
                }
            }
        }

        /// <summary>
        ///     Общая сессия для почтальона
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static SessionAdvanced GetSession(string tableName)
        {
            lock (locker)
            {
                // Dictionary rejects a null key, so a null name is mapped to one fixed key that
                // all null callers share.
                tableName = tableName ?? "Null TableNameMask";
                SessionAdvanced session;
                if (!tableNameMaskSessions.TryGetValue(tableName, out session))
                {
                    session = new SessionAdvanced(SiAuto.Si, tableName, Telemetric.Main);
                    session.Active = ConfigLogging.I.EnableHudLogging;
                    tableNameMaskSessions.Add(tableName, session);

                    return session;
                }
                else
                {
                    return session;
                }
            }
        }

        /// <summary>
        ///     Нужно для того чтобы сессии через некоторое время нельзя было получить
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void RemoveSession(Session ses)
        {
            lock (locker)
            {
                // Looks in the table-name sessions first and searches the player sessions only if
                // nothing was removed there. The window-handle sessions are not searched.
                if (!tableNameMaskSessions.RemoveFirstValue((SessionAdvanced)ses))
                {
                    playerSessions.RemoveFirstValue((SessionAdvanced)ses);
                }
            }
        }

        /// <summary>
        /// Runs before any static member is used, so the sessions, dictionaries and lock all exist
        /// before the first call into the class.
        /// </summary>
        static LogSessions()
        {
            Main = new SessionAdvanced(SiAuto.Si, "Main", Telemetric.Main);
            Network = new SessionAdvanced(SiAuto.Si, "Network", Telemetric.Main);
            Import = new SessionAdvanced(SiAuto.Si, "Import", Telemetric.Main);
            AutoImport = new SessionAdvanced(SiAuto.Si, "AutoImport", Telemetric.Main);
            Database = new SessionAdvanced(SiAuto.Si, "Database", Telemetric.Main);

            UserActions = new SessionAdvanced(SiAuto.Si, "UserActions", Telemetric.Main);
            Hud = new SessionAdvanced(SiAuto.Si, "Hud", Telemetric.Main);
            Config = new SessionAdvanced(SiAuto.Si, "Config", Telemetric.Main);
            Replayer = new SessionAdvanced(SiAuto.Si, "Replayer", Telemetric.Main);
            RangeResearch = new SessionAdvanced(SiAuto.Si, "RangeResearch", Telemetric.Main);
            Notes = new SessionAdvanced(SiAuto.Si, "Notes", Telemetric.Main);
            Editor = new SessionAdvanced(SiAuto.Si, "Editor", Telemetric.Main);

            FilterEditor = new SessionAdvanced(SiAuto.Si, "FilterEditor", Telemetric.Main);
            // This session is registered under the name "Messages", not under its field name.
            SideSoftwareMessages = new SessionAdvanced(SiAuto.Si, "Messages", Telemetric.Main);

            tableNameMaskSessions = new Dictionary<string, SessionAdvanced>();
            tableSessions = new Dictionary<IntPtr, SessionAdvanced>();
            playerSessions = new Dictionary<TableKey, SessionAdvanced>();

            locker = new object();
        }
    }
}
