using System;

namespace ZenreVex.DataModel
{
    /// <summary>
    /// On ties both methods return date1. The comparison uses ticks only and ignores DateTimeKind.
    /// </summary>
    public static class DateTimeHelper
    {
        public static DateTime Min(DateTime date1, DateTime date2)
        {
            return date1 <= date2 ? date1 : date2;
        }

        public static DateTime Max(DateTime date1, DateTime date2)
        {
            return date1 >= date2 ? date1 : date2;
        }
    }
}
