using System;
using System.Threading.Tasks;

namespace Common
{
    public static class ActionDelayHelper
    {
        /// <summary>
        /// Waits delayMs, then runs the action if the condition, asked only then, still holds.
        /// Awaited on the UI thread, both run there.
        /// </summary>
        public static async Task ExecuteWithDelayAsync(Action action, Func<bool> condition, int delayMs)
        {
            await Task.Delay(delayMs);
            if (condition())
                action();
        }
    }
}
