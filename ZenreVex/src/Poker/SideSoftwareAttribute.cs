using System;
using ZenreVex.Hud;

namespace ZenreVex.Poker
{
    /// <summary>
    /// The side software that sends a room's table events.
    /// </summary>
    [AttributeUsage(AttributeTargets.Field)]
    public class SideSoftwareAttribute : Attribute
    {
        public SideSoftwareAttribute(params SideSoftware[] sideSoftware)
        {
            SideSoftware = sideSoftware;
        }

        public SideSoftware[] SideSoftware { get; }
    }
}
