/*
 * Value converter that turns a preflop facing action into title text by looking up a resource in
 * Properties.Poker.Default, configured with the GetPFLTitleFacingString name.
 */
using System.Windows;
using System.Windows.Baml2006;
using System.Windows.Markup;
using ZenreVex.Database;
using ZenreVex.Model;
using ZenreVex.ParseAndProcess;
using ZenreVex.Poker;
using ZenreVex.DataModel;
using ZenreVex.Common;

namespace ZenreVex.DataView
{
    public class PreflopActionFacingToTitleConverter : global::Common.ObjectToConfigResourceConverter<Properties.Poker>
    {
        public PreflopActionFacingToTitleConverter()
            : base(Properties.Poker.Default, "GetPFLTitleFacingString")
        {
        }
    }
}
