/*
 * Reads one seated player from a reader, stack size unless told not.
 */
using ZenreVex.Model;
using ZenreVex.ParseAndProcess.Parsers;

namespace ZenreVex.ParseAndProcess
{
    public interface IPlayerSeatReader
    {
        PlayerParsedData ReadPlayerOnSeat(StringReader reader, bool readStacksize = true);
    }
}
