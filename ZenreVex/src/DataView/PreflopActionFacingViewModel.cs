/*
 * Holds one preflop facing action together with its grid row, grid column and whether it is
 * selected.
 */
using System;
using ZenreVex.ParseAndProcess;
using ZenreVex.Poker;
using ZenreVex.DataModel;
using ZenreVex.Common;

namespace ZenreVex.DataView
{
    public class PreflopActionFacingViewModel
    {
        public PreflopActionFacing Action { get; set; }

        public bool IsSelected { get; set; }

        public int GridRow { get; set; }

        public int GridColumn { get; set; }
    }
}
