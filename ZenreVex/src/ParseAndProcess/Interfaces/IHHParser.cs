/*
 * Parser for raw hand history text plus its lines: CanParse tests whether the input fits, Parse
 * gives a full result, and LightParse gives a lighter one. Clone returns another parser instance.
 */
using System.Collections.Generic;
using System.Text;
using ZenreVex.Model;

namespace ZenreVex.ParseAndProcess.Interfaces
{
    public interface IHHParser
    {
        bool CanParse(StringBuilder hh, List<string> strokes);
        HandParseResult Parse(StringBuilder hh, List<string> strokes);
        HandLightParseResult LightParse(StringBuilder hh, List<string> strokes);

        IHHParser Clone();

    }
}
