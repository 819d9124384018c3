/*
 * Overrides ReadPlayer of StrokesReader to find which known player's nickname starts at the
 * current position of Current.
 */
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;

namespace ZenreVex.ParseAndProcess
{
    public class WPNStrokesReader : StrokesReader
    {
        #region constructors

        [MethodImpl(MethodImplOptions.NoInlining)]
        public WPNStrokesReader(List<string> strokes, HandParseResult handParseResult) : base(strokes, handParseResult)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public WPNStrokesReader(List<string> strokes) : base(strokes)
        {
        }

        #endregion

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override PlayerParsedData ReadPlayer()
        {
            // An optional leading '*' is skipped before the fixed seven-character skip that comes
            // before the nickname.
            if (Current.Next('*'))
            {
                Current.Skip(1);
            }

            Current.Skip(7);

            // The first player in PlayersSorted order whose nickname Current.Next accepts wins; if
            // none does, Current is returned to its start and null is returned.
            var player = PlayersSorted.FirstOrDefault(x =>
            {
                return Current.Next(x.Nickname);
            });

            if (player == null)
            {
                Current.ReturnOnStart();
            }

            return player;
        }
    }
}
