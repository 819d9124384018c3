/*
 * Edits the Filter in the public field, which must be set before any call, one street at a time,
 * and returns the builder for chaining. WithActions replaces any options for a street with a
 * single action row. OrActions adds an alternative row to that street. WithHandDetails adds hand
 * options.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common;
using ZenreVex.Common;
using ZenreVex.Poker;

namespace ZenreVex.Model
{
    public class FilterBuilder
    {
        public Filter Filter;

        public FilterBuilder WithPreflopActions(params ActionInFilter[] actions)
        {
            return WithActions(Streets.Preflop, actions);
        }

        public FilterBuilder WithActions(Streets street, params ActionInFilter[] actions)
        {
            Filter.Streets.Remove(x => x.Street == street);
            Filter.Streets.Add(new StreetFilterOptions()
            {
                Street = street,
                ActionRows = new List<ActionRow>() { new ActionRow() { Actions = actions.ToList() } }

            });
            return this;
        }

        public FilterBuilder OrActions(Streets street, params ActionInFilter[] actions)
        {
            // First throws if the street has no options yet, so WithActions must come before
            // OrActions for the same street.
            Filter.Streets.First(x => x.Street == street).ActionRows.Add(
                new ActionRow() { Actions = actions.ToList() });
            return this;
        }

        public FilterBuilder WithHandDetails(params object[] options)
        {
            for (int i = 0; i < options.Length; i += 2)
                Filter.HandOptions.Add(options[i].Cast<HandOptionParameters>(), Convert.ToDouble(options[i + 1]));

            return this;
        }
    }
}
