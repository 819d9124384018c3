/*
 * Builds the text of a statistical expression by appending tokens to a string, and records every
 * referenced filter id in a list alongside it. Each fluent call changes this same instance and
 * returns it, so the tokens read in the order the calls are made. Operators are added with a space
 * on each side, functions as Name(id), and _ puts parentheses around whatever its callback adds.
 * Build pairs the text with the ids, and BuildStat wraps that result in a named ExpressionStat.
 * The two 3Bet rewrites act on a chain that is already built: they clone each referenced filter
 * and swap the ids in the text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Common;
using ZenreVex.Common;
using ZenreVex.Packages;
using ZenreVex.Poker;

namespace ZenreVex.Model
{
    public partial class ExpressionBuilder
    {
        private string _expressionString;
        /// <summary>
        /// Gets one entry per AddFunction call, so a filter used twice is listed twice until a 3Bet
        /// rewrite replaces the list with distinct ids.
        /// </summary>
        private List<int> _filtersIds;

        /// <summary>
        /// BuildStat falls back to this name when it is given none; it stays null until Name is
        /// called.
        /// </summary>
        private string _name;

        public static ExpressionBuilder Clone(ExpressionStat stat)
        {
            if (stat == null)
                throw new ArgumentNullException(nameof(stat));

            // The builder wraps a copy made by the registered Factory, not the stat that was
            // passed in.
            return new ExpressionBuilder(Workflow.GetOrThrow<Factory<ExpressionStat>>().CloneObject(stat));
        }

        /// <summary>
        /// These properties have side effects, because reading one appends a token; for example,
        /// reading And adds " &amp;&amp; ".
        /// </summary>
        public ExpressionBuilder And => Add("&&");
        public ExpressionBuilder Or => Add("||");
        public ExpressionBuilder Times => Add("*");

        public ExpressionBuilder Name(string name)
        {
            _name = name;
            return this;
        }

        public ExpressionBuilder ChangeName(Func<string, string> func)
        {
            // func receives the current name, which may be null, and the rewrites below call
            // string.Replace on it, so Name must be set before them.
            return Name(func(_name));
        }

        public ExpressionBuilder Cases(StatBuilder builder)
        {
            // Each StatBuilder overload calls Build on every use and refers to the result only by
            // its Id.
            return Cases(builder.Build().Id);
        }

        public ExpressionBuilder WonHandCases(StatBuilder builder)
        {
            return WonHandCases(builder.Build().Id);
        }

        public ExpressionBuilder WentToSDCases(StatBuilder builder)
        {
            return WentToSDCases(builder.Build().Id);
        }

        public ExpressionBuilder WonHandAtSDCases(StatBuilder builder)
        {
            return WonHandAtSDCases(builder.Build().Id);
        }

        /// <summary>
        /// The id overloads append the function text and record the id; for example, Value(42) adds
        /// "Value(42)" and stores 42.
        /// </summary>
        public ExpressionBuilder Value(int filterId)
        {
            return AddFunction("Value", filterId);
        }

        public ExpressionBuilder Cases(int filterId)
        {
            return AddFunction("Cases", filterId);
        }

        public ExpressionBuilder Opps(int filterId)
        {
            return AddFunction("Opps", filterId);
        }

        public ExpressionBuilder WonHandCases(int filterId)
        {
            return AddFunction("WonHandCases", filterId);
        }

        public ExpressionBuilder WentToSDCases(int filterId)
        {
            return AddFunction("WentToSDCases", filterId);
        }

        public ExpressionBuilder WonHandAtSDCases(int filterId)
        {
            return AddFunction("WonHandAtSDCases", filterId);
        }

        /// <summary>
        /// The name overloads look the filter up in the Filter repository and then use its id, so
        /// the text always holds ids, never names.
        /// </summary>
        public ExpressionBuilder Value(string filterName)
        {
            return AddFunction("Value", filterName);
        }

        public ExpressionBuilder Cases(string filterName)
        {
            return AddFunction("Cases", filterName);
        }

        public ExpressionBuilder Opps(string filterName)
        {
            return AddFunction("Opps", filterName);
        }

        public ExpressionBuilder WonHandCases(string filterName)
        {
            return AddFunction("WonHandCases", filterName);
        }

        public ExpressionBuilder WentToSDCases(string filterName)
        {
            return AddFunction("WentToSDCases", filterName);
        }

        public ExpressionBuilder WonHandAtSDCases(string filterName)
        {
            return AddFunction("WonHandAtSDCases", filterName);
        }

        public ExpressionBuilder DivideBy(double value)
        {
            // DivideBy(2.5) appends " / 2.5", with the operator spaced and the value after a
            // single space.
            return Add("/").AddValue(value);
        }

        public ExpressionBuilder MultiplyBy(double value)
        {
            return Add("*").AddValue(value);
        }

        /// <summary>
        /// Appends " * 100", which turns a ratio into a percentage.
        /// </summary>
        public ExpressionBuilder MultiplyBy100 => MultiplyBy(100);
        public ExpressionBuilder Plus => Add("+");
        public ExpressionBuilder Divide => Add("/");

        /// <summary>
        /// The callback's return value is ignored, so it must add its tokens to this builder; for
        /// example, _(x =&gt; x.Cases(1).Plus.Cases(2)) appends "(Cases(1) + Cases(2))".
        /// </summary>
        public ExpressionBuilder _(Func<ExpressionBuilder, ExpressionBuilder> func)
        {
            _expressionString += "(";
            func(this);
            _expressionString += ")";
            return this;
        }

        public ExpressionBuilder AddFunction(string functionName, string filterName)
        {
            return AddFunction(functionName, Workflow.GetOrThrow<Repository<Filter>>().FindOrThrow(filterName).Id);
        }

        private ExpressionBuilder AddFunction(string functionName, int filterId)
        {
            _filtersIds.Add(filterId);
            // No spaces are added around a function call; the operators around it supply the
            // spacing.
            _expressionString += string.Format("{0}({1})", functionName, filterId);
            return this;
        }

        private ExpressionBuilder Add(string operation)
        {
            _expressionString += string.Format(" {0} ", operation);
            return this;
        }

        private ExpressionBuilder AddValue(double value)
        {
            // Formats with the invariant culture, so a fractional value is written with a point.
            _expressionString += string.Format(System.Globalization.CultureInfo.InvariantCulture, " {0}", value);
            return this;
        }

        public StatisticalExpression Build()
        {
            // ToArray copies the ids, so later calls on this builder do not change the array
            // already handed to a built expression.
            return new StatisticalExpression(_expressionString, _filtersIds.ToArray());
        }

        public ExpressionStat BuildStat(string name = null)
        {
            // An explicit name wins over the stored one, and if both are null the call throws.
            var stat = new ExpressionStat(Build()) {Name = name ?? this._name};
            if (stat.Name == null)
                throw new InvalidOperationException("Name is not defined");
            // Each call creates a new stat with a new id, so calling BuildStat twice gives two
            // distinct stats.
            stat.Id = IdHelper.GenerateUniqueId();
            return stat;
        }

        public ExpressionBuilder WonPercent(string filterName)
        {
            return WonPercent(Workflow.GetOrThrow<Repository<Filter>>().FindOrThrow(filterName));
        }

        public ExpressionBuilder WonPercent(Filter filter)
        {
            // The result is WonHandCases(a) / Cases(b) * 100, named with the " & Won" suffix. When
            // the filter's last player action is a call, both a and b are the filter itself.
            // Otherwise a is a new " & Faced Action" clone, and b finds that clone by name, so the
            // Build of the clone has to make it findable in the repository.
            return Name(PackageNameHelper.AddSuffix(filter.Name, " & Won"))
                .WonHandCases(filter.IsLastPlayersActionCall() ? filter.Id : Filter.Clone(filter.Name)
                    .To(PackageNameHelper.AddSuffix(filter.Name, " & Faced Action"))
                    .Change(f =>
                    {
                        // The first row is copied before any edit, so the two rows become separate
                        // alternatives: the original row ends in Call and the copy ends in Raise.
                        var row = global::Common.ObjectExtentions.CloneByProto(f.Streets.Last().ActionRows[0]);
                        row.Actions.Add(new ActionInFilter(ActionTypes.Raise));
                        f.Streets.Last().ActionRows[0].Actions.Add(new ActionInFilter(ActionTypes.Call));
                        f.Streets.Last().ActionRows.Add(row);
                    }).Build().Id)
                .Divide.Cases(filter.IsLastPlayersActionCall()
                    ? filter.Name
                    : PackageNameHelper.AddSuffix(filter.Name, " & Faced Action"))
                .MultiplyBy100;
        }

        public ExpressionBuilder CasesDividedByOpps(Filter filter1, Filter filter2)
        {
            // The result is "(Cases(a) + Cases(b)) / (Opps(a) + Opps(b)) * 100", which sums the
            // cases and the opportunities across filters before dividing.
            return _(x => x.Cases(filter1.Id).Plus.Cases(filter2.Id))
                .Divide
                ._(x => x.Opps(filter1.Id).Plus.Opps(filter2.Id))
                .MultiplyBy100;
        }

        public ExpressionBuilder CasesDividedByOpps(string filter1, string filter2, string filter3)
        {
            return CasesDividedByOpps(Workflow.GetOrThrow<Repository<Filter>>().FindOrThrow(filter1),
                Workflow.GetOrThrow<Repository<Filter>>().FindOrThrow(filter2),
                Workflow.GetOrThrow<Repository<Filter>>().FindOrThrow(filter3));
        }

        public ExpressionBuilder CasesDividedByOpps(StatBuilder filter1, StatBuilder filter2, StatBuilder filter3)
        {
            // Builds each StatBuilder into a Filter and then uses the Filter overload.
            return CasesDividedByOpps(filter1.Build(), filter2.Build(), filter3.Build());
        }

        public ExpressionBuilder CasesDividedByOpps(Filter filter1, Filter filter2, Filter filter3)
        {
            return _(x => x.Cases(filter1.Id).Plus.Cases(filter2.Id).Plus.Cases(filter3.Id))
                .Divide
                ._(x => x.Opps(filter1.Id).Plus.Opps(filter2.Id).Plus.Opps(filter3.Id))
                .MultiplyBy100;
        }

        public ExpressionBuilder Raise1stTo3Bet()
        {
            var list = new List<int>();
            // Distinct clones each filter only once, and Replace swaps every place that id occurs
            // in the text.
            foreach (var fId in _filtersIds.Distinct())
            {
                var f = fId.GetEntityOrThrow<Filter>();
                var f2 = Filter.Clone(f).Raised1stTo3Bet().Build();
                list.Add(f2.Id);
                // Only whole ids in parentheses are rewritten, so 12 does not match inside (123).
                _expressionString = _expressionString.Replace(string.Format("({0})", f.Id), string.Format("({0})", f2.Id));
            }

            // The old list is replaced by the new ids, with each filter listed once, in the order
            // of its first use.
            _filtersIds = list;
            return ChangeName(x => x.Replace("Raised 1st", "Did 3Bet"));
        }

        public ExpressionBuilder CallRaiseToCall3Bet()
        {
            var list = new List<int>();
            foreach (var fId in _filtersIds.Distinct())
            {
                var f = fId.GetEntityOrThrow<Filter>();
                // Uses the same clone-and-swap loop as Raise1stTo3Bet, with the call-raise change
                // applied to each cloned filter.
                var f2 = Filter.Clone(f).CallRaiseToCall3Bet().Build();
                list.Add(f2.Id);

                _expressionString = _expressionString.Replace(string.Format("({0})", f.Id), string.Format("({0})", f2.Id));
            }

            _filtersIds = list;
            // Same id substitution as Raise1stTo3Bet, matching whole ids in parentheses; the name
            // must already be set.
            return ChangeName(x => x.Replace("Called Raise", "Called 3Bet"));
        }
    }
}
