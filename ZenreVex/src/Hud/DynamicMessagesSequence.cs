using System;
using System.Collections.Generic;
using Common;

namespace ZenreVex.Hud
{
    /// <summary>
    /// One message of a side software as the HUD handles it: with the actions of its hand that
    /// came before their StartHand (given with that StartHand), the order it came in overall and
    /// on its table, and the title of its table window.
    /// </summary>
    public class DynamicMessagesSequence
    {
        public readonly IDynamicMessageData Message;

        /// <summary>
        /// Null when none came early.
        /// </summary>
        public readonly List<IDynamicMessageData> EarlyActions;

        public int IndexOverall;

        /// <summary>
        /// Counts the messages of the table from 1; a later message has a greater index.
        /// </summary>
        public int IndexOnTable;

        /// <summary>
        /// The title of the table window when the message came; null until it is read.
        /// </summary>
        public string TableTitle;

        public DynamicMessagesSequence(IDynamicMessageData message, List<IDynamicMessageData> earlyActions, SideSoftware sideSoftware)
        {
            Message = message;
            EarlyActions = earlyActions;
            SideSoftware = sideSoftware;
        }

        public SideSoftware SideSoftware { get; }

        public IntPtr TableHwnd => Message.TableHwnd;

        public long GameNumber => Message.GameNumber;

        /// <summary>
        /// E.g. "#12 (5 on table)".
        /// </summary>
        public string IndexString => $"#{IndexOverall} ({IndexOnTable} on table)";

        public override string ToString()
        {
            return $"{IndexString} {SideSoftware.ToAbbr()}: {Message}" +
                   (EarlyActions != null ? "\nearly: " + EarlyActions.AggregateToStr(x => x.ToString(), "\n") : null);
        }
    }
}
