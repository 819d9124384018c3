using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Text.RegularExpressions;

namespace ZenreVex.Poker
{
  public class TimeZoneHelper
  {    
    [MethodImpl( MethodImplOptions.NoInlining)]
    public static string ReplaceTimeZoneAbbr( string dateStr )
    {
      // Each key is replaced case-sensitively where no letter touches it, in dictionary enumeration order.
      // Each step works on the previous result, so a short key such as "ET" does not match inside
      // longer text like "CET".
      return timeZoneOffsets.Aggregate( dateStr, (current, kv) => Regex.Replace( current, "(?<![A-Za-z])" + Regex.Escape( kv.Key ) + "(?![A-Za-z])", kv.Value ) );
    }

    private static readonly Dictionary<string, string> timeZoneOffsets;

    [MethodImpl( MethodImplOptions.NoInlining )]
    static TimeZoneHelper()
    {
      // Values are written as text offsets, not parsed.
      timeZoneOffsets = new Dictionary<string, string>
      {
        {"UTC", "+0:00"},
        {"HST", "-10:00"},
        {"AKT", "-09:00"},
        {"PT", "-08:00"},
        {"MT", "-07:00"},
        {"CT", "-06:00"},
        {"ET", "-05:00"},
        {"AT", "-04:00"},
        {"NT", "-03:00"},
        {"ART", "-02:00"},
        {"BRT", "-01:00"},
        {"WET", "+0:00"},
        {"CET", "+01:00"},
        {"EET", "+02:00"},
        {"MSK", "+04:00"},
        {"IST", "+04:30"},
        {"CCT", "+08:00"},
        {"JST", "+09:00"},
        {"AWST", "+08:00"},
        {"ACST", "+09:30"},
        {"AEST", "+10:00"},
        {"NZT", "+12"}
      };
    }
  }
}
