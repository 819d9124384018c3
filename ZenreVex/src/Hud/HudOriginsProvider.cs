using System;
using System.Windows;

namespace ZenreVex.Hud
{
    public static class HudOriginsProvider
    {
        /// <summary>
        /// Where the HUD of a seat starts before the user moves it, as fractions of the table's
        /// width and height: the seats go clockwise round an ellipse inside the table, seat 1 at
        /// the top in the middle. E.g. on a 6-max table seat 4 is at (0.45, 0.8).
        /// </summary>
        public static Point GetOrigin(int seatNmb, int tableSize)
        {
            var angle = 2 * Math.PI * (seatNmb - 1) / Math.Max(tableSize, 1);
            return new Point(0.45 + 0.4 * Math.Sin(angle), 0.45 - 0.35 * Math.Cos(angle));
        }
    }
}
