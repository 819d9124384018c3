/*
 * Declares Prism events and their payloads for the HUD. One event fires when a stat item is
 * dragged, one when a HUD menu is moved, and one when a new hand arrives at an open table.
 * Subscribers receive the dragged element together with a Point delta, or the data that identifies
 * a live table.
 */
using System;
using Microsoft.Practices.Prism.Events;
using System.Windows;
using ZenreVex.DataView;
using ZenreVex.Poker;
using ZenreVex.ParseAndProcess;

namespace ZenreVex.Hud
{
    // This event happens when drag'n'dropping stat item in Hud
    public class StatPageItemMovedInHud : CompositePresentationEvent<StatPageItemMovedInHudEventArgs>
    {
        
    }

    public class HudMenuMoved : CompositePresentationEvent<HudMenuMovedEventArgs>
    {
    }

    /// <summary>
    /// Its payload is the DynamicHandData below, not a separate args class.
    /// </summary>
    public class DynamicNewHandReceived : CompositePresentationEvent<DynamicHandData>
    {
    }

    public class StatPageItemMovedInHudEventArgs
    {
        public StatPageItemViewLogical StatPageItemViewLogical;
        /// <summary>
        /// Point offset for the drag, carried with the moved stat item.
        /// </summary>
        public Point Delta;
    }

    public class HudMenuMovedEventArgs
    {
        public HudMenuLogical HudMenuLogical;
        public Point Delta;
    }

    // This is the data used to create hud in an open table
    public class DynamicHandData
    {
        private SideSoftware _sideSoftware;

        /// <summary>
        /// Identifies the hand, the room and the table window the HUD should attach to.
        /// </summary>
        public long GameNumber;
        public Rooms Room;
        public IntPtr TableHwnd;

        public SideSoftware SideSoftware { get => _sideSoftware; set => _sideSoftware = value; }
    }
}
