/*
 * Computes where a seat's HUD panel is placed over a table window. The seat's origin is scaled to
 * the table size, shifted by the gap around the table, then shifted by the user's saved delta,
 * which is stored as fractions of the table size. If that point falls outside the HUD area, which
 * is the table plus the gap on every side, the matching saved deltas are deleted and saved, and
 * the position without the delta is returned. GetDeltaToHitVisibleArea gives the shift that would
 * clamp a point back into that area.
 */
namespace ZenreVex.Hud
{
    using System;
    using System.Linq;
    using System.Runtime.CompilerServices;
    using System.Windows;
    using global::Common;

    public class HudDeltaHelper
    {
        #region GetPosition()
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Point GetPosition(HudDeltaParams pars, Size tableWindowAreSize, Size hudAreaGap)
        {
            var delta = ConfigHudDeltas.I.GetDelta(pars);

            // Delta components are fractions of the table size: a delta of (0.1, -0.05) on an
            // 800x600 table shifts the point by (80, -30).
            var result = HudOriginsProvider.GetOrigin(pars.SeatNmb, pars.TableSize).Scale(tableWindowAreSize.Width, tableWindowAreSize.Height).Shift(hudAreaGap.Width, hudAreaGap.Height).Shift(delta.X * tableWindowAreSize.Width, delta.Y * tableWindowAreSize.Height);

            if (IsInVisibleArea(result, tableWindowAreSize, hudAreaGap))
                return result;

            // Side effect: an off-screen delta is removed from the config and persisted, so later
            // calls use the default position.
            ConfigHudDeltas.I.HudUserDeltas.RemoveAll(x => x.Hits(pars));
            ConfigHudDeltas.I.Save();

            return HudOriginsProvider.GetOrigin(pars.SeatNmb, pars.TableSize).Scale(tableWindowAreSize.Width, tableWindowAreSize.Height).Shift(hudAreaGap.Width, hudAreaGap.Height);
        }
        #endregion

        #region IsInVisibleArea()
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static bool IsInVisibleArea(Point point, Size tableWindowAreaSize, Size hudAreaGap)
        {
            var hudAreaSize = GetHudAreaSize(tableWindowAreaSize, hudAreaGap);

            // Bounds are inclusive and measured from the top-left corner of the HUD area, which
            // includes the gap.
            return 0 <= point.X && point.X <= hudAreaSize.Width && 0 <= point.Y && point.Y <= hudAreaSize.Height;
        }
        #endregion

        #region GetHudAreaSize()
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Size GetHudAreaSize(Size tableWindowAreaSize, Size hudAreaGap)
        {
            // For example, an 800x600 table with a gap of 20x10 gives an 840x620 HUD area.
            return new Size(tableWindowAreaSize.Width + 2 * hudAreaGap.Width, tableWindowAreaSize.Height + 2 * hudAreaGap.Height);
        }
        #endregion

        #region GetDeltaToHitVisibleArea()
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static Point GetDeltaToHitVisibleArea(Point position, Size hudAreaSize)
        {
            // Clamps each coordinate into [0, size]. For example, (-15, 700) in an 840x620 area
            // becomes (0, 620), so the returned delta is (15, -80).
            var actualPosition = new Point(Math.Max(0, Math.Min(position.X, hudAreaSize.Width)), Math.Max(0, Math.Min(position.Y, hudAreaSize.Height)));

            return new Point(actualPosition.X - position.X, actualPosition.Y - position.Y);
        }
        #endregion
    }
}
