/*
 * Runs an update handler's one-time code only if its version is not yet recorded in the updates
 * config, and records the version afterwards.
 */
namespace ZenreVex
{
    using Common;

    public class UpdateFirstRunner
    {
        public static void Run(IUpdateStartupHandler updateStartupHandler)
        {
            if (!ConfigUpdates.I.IsRunned(updateStartupHandler.Version))
            {
                LogSessions.Main.EnterMethod($"On {updateStartupHandler.Version} first startup");

                updateStartupHandler.OnUpdatedFirstRun();

                // The version is recorded only after the handler returns, so if the handler
                // throws, the version stays unrecorded and the handler runs again on the next
                // start.
                ConfigUpdates.I.OnRunned(updateStartupHandler.Version);

                LogSessions.Main.LeaveMethod($"On {updateStartupHandler.Version} first startup");
            }
        }
    }
}
