using System.Collections.Generic;
using ZenreVex.Common;

namespace ZenreVex.Model.Builders
{
    /// <summary>
    /// Builds a card of one cell; each call sets that cell's hand values for one street.
    /// </summary>
    public class HandStrengthCardBuilder
    {
        private readonly HandStrengthCardCell _cell = new HandStrengthCardCell();

        public HandStrengthCardBuilder FlopHand(HandValues value)
        {
            _cell.FlopHandValueMask = value;
            return this;
        }

        public HandStrengthCardBuilder TurnHand(HandValues value)
        {
            _cell.TurnHandValueMask = value;
            return this;
        }

        public HandStrengthCardBuilder RiverHand(HandValues value)
        {
            _cell.RiverHandValueMask = value;
            return this;
        }

        public HandStrengthCard Build()
        {
            return new HandStrengthCard { Items = new List<ProtoObject> { _cell } };
        }
    }
}
