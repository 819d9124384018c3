/*
 * Holds protobuf-serialized conditions that decide whether a display item is shown, and builds a
 * readable summary of whichever conditions differ from defaults. Fields are tagged Initial or
 * Dynamic. IsDefault, HasDynamicOpitons and the CanHit/CanMiss checks compare them against fixed
 * default values. GetDescriptionInlines reflects over the tagged fields and keeps those differing
 * from the shared static Default. GetFieldDescription then renders each kept field, preferring a
 * matching "<Field>Description" property. ReplaceOptions merges another instance into this one and
 * keeps paired flags mutually exclusive.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Reflection;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Documents;
using ProtoBuf;
using Common;
using ZenreVex.DataView;
using ZenreVex.Common;
using Range = ZenreVex.Common.Range;
using ZenreVex.Poker;
using ZenreVex.Properties;
using ZenreVex.Model.DataAccess;
using KellermanSoftware.CompareNetObjects;
using ZenreVex.Model.Interfaces;

namespace ZenreVex.Model
{
    /// <summary>
    /// The ProtoMember numbers are the serialized field tags, so an existing number cannot be
    /// reused or reassigned without breaking stored data; they are not in declaration order, and 8,
    /// 9, 37, 46 and 51 are not used here.
    /// </summary>
    [ProtoContract]
    public class DisplayOptions : IHasDisplayFilters, IHasFiltersToImport
    {
        /// <summary>
        /// Fields tagged Initial are described under the "Initial" header by GetInitialFields;
        /// Dynamic ones go under the "Dynamic" header.
        /// </summary>
        [Initial]
        [ProtoMember(1)]
        public Range InitialPlayersRange = new Range(2, 10);
        [Initial]
        [ProtoMember(2)]
        public Range BBRange = new Range(0, double.PositiveInfinity);
        [Initial]
        [ProtoMember(3)]
        public Range InitialStacksizeInMRange = new Range(0, double.PositiveInfinity);
        [Initial]
        [ProtoMember(4)]
        public Range EffInitialStacksizeInMRange = new Range(0, double.PositiveInfinity);
        [Initial]
        [ProtoMember(5)]
        public Range InitialStacksizeInBBRange = new Range(0, double.PositiveInfinity);
        [Initial]
        [ProtoMember(6)]
        public Range EffInitialStacksizeInBBRange = new Range(0, double.PositiveInfinity);
        [Initial]
        [ProtoMember(7)]
        public Range HandsRange = new Range(0, double.PositiveInfinity);
        /// <summary>
        /// IsRequired makes protobuf-net write the value even when it is the type default; without
        /// it, an empty position set would be skipped on save and the all-positions initializer
        /// would come back on load.
        /// </summary>
        [Initial]
        [ProtoMember(10, IsRequired = true)]
        public Positions Position = Positions.UTG | Positions.UTG1 | Positions.UTG2 | Positions.MP | Positions.MP1 | Positions.MP2 | Positions.CO | Positions.BTN | Positions.SB | Positions.BB;
        [Initial]
        [ProtoMember(11, IsRequired = true)]
        public Positions HerosPosition = Positions.UTG | Positions.UTG1 | Positions.UTG2 | Positions.MP | Positions.MP1 | Positions.MP2 | Positions.CO | Positions.BTN | Positions.SB | Positions.BB;
        /// <summary>
        /// The in-position/out-of-position flags form exclusive pairs; ReplaceOptions clears the
        /// opposite flag when one is merged in.
        /// </summary>
        [Initial]
        [ProtoMember(12)]
        public bool IsInPositionToHero;
        [Initial]
        [ProtoMember(13)]
        public bool IsOutOfPositionToHero;
        [Initial]
        [ProtoMember(14)]
        public bool IsReg;
        [Initial]
        [ProtoMember(15)]
        public bool IsFish;
        /// <summary>
        /// DescriptionIgnore keeps the four street flags out of the per-field strokes;
        /// GetStreetsOptionsDecstiption summarizes them in one line instead.
        /// </summary>
        [Dynamic]
        [ProtoMember(17, IsRequired = true)]
        [DescriptionIgnore]
        public bool ShowOnPreflop = true;
        [Dynamic]
        [ProtoMember(18, IsRequired = true)]
        [DescriptionIgnore]
        public bool ShowOnFlop = true;
        [Dynamic]
        [ProtoMember(19, IsRequired = true)]
        [DescriptionIgnore]
        public bool ShowOnTurn = true;
        [Dynamic]
        [ProtoMember(20, IsRequired = true)]
        [DescriptionIgnore]
        public bool ShowOnRiver = true;
        [Initial]
        [ProtoMember(21)]
        public Range HerosInitialStacksizeInBBRange = new Range(0, double.PositiveInfinity);
        [Initial]
        [ProtoMember(22)]
        public Range HerosInitialStacksizeInMRange = new Range(0, double.PositiveInfinity);
        [Initial]
        [ProtoMember(23)]
        public bool IsInPositionToHeroPreflop;
        [Initial]
        [ProtoMember(24)]
        public bool IsOutOfPositionToHeroPreflop;
        /// <summary>
        /// Filter ids; IsIncludingFiltersOR only switches the description wording between "at least
        /// one" and "all".
        /// </summary>
        [Dynamic]
        [ProtoMember(16)]
        public List<int> FiltersToHit = new List<int>();
        [Dynamic]
        [ProtoMember(25)]
        public List<int> ExcludingFilters = new List<int>();
        /// <summary>
        /// IsDefault and HasDynamicOpitons treat anything other than 2 to 10 players as a set
        /// condition.
        /// </summary>
        [Dynamic]
        [ProtoMember(26)]
        public Range PlayersLeftRange = new Range(2, 10);
        [Initial]
        [ProtoMember(27)]
        public bool IsZoom;
        [Initial]
        [ProtoMember(28)]
        public bool IsPacific;
        [Initial]
        [ProtoMember(29)]
        public Range Ante = new Range(0, double.PositiveInfinity);
        [Initial]
        [ProtoMember(30)]
        public Range EffInitialStackVsHeroInBB = new Range(0, double.PositiveInfinity);
        [Initial]
        [ProtoMember(31)]
        public Range EffInitialStackVsHeroInM = new Range(0, double.PositiveInfinity);
        [Initial]
        [ProtoMember(32)]
        public Range Chipsum = new Range(0, double.PositiveInfinity);
        [Initial]
        [ProtoMember(33)]
        public bool IsNotPacific;
        [Dynamic]
        [ProtoMember(34)]
        public bool HideWhenPlayerFolded;
        /// <summary>
        /// Has neither Initial nor Dynamic, so it never gets its own description stroke, and
        /// EqualsByReflection skips it by name.
        /// </summary>
        [DescriptionIgnore]
        [ProtoMember(35)]
        public bool IsIncludingFiltersOR;
        /// <summary>
        /// Defaults to true, so IsRequired is needed to keep a stored false from being replaced by
        /// the initializer on load.
        /// </summary>
        [DescriptionIgnore]
        [ProtoMember(36, IsRequired = true)]
        public bool IsExcludingFiltersOR = true;
        [Dynamic]
        [ProtoMember(38)]
        public bool IsPlayerDidOpenRaise;
        [Dynamic]
        [ProtoMember(39)]
        public bool IsPlayerDid3bet;
        [Dynamic]
        [ProtoMember(40)]
        public bool IsPlayerDidCall3bet;
        [Dynamic]
        [ProtoMember(41)]
        public bool IsPlayerDidCallOpenRaise;
        [Dynamic]
        [ProtoMember(42)]
        public bool IsHuOnFlop;
        [Initial]
        [ProtoMember(43)]
        public bool IsIgnored;
        [Dynamic]
        [ProtoMember(44)]
        public Range EffStackOnFirstActionRange = new Range(0, double.PositiveInfinity);
        [Dynamic]
        [ProtoMember(45)]
        public Range EffStackOnFirstActionAmongVpipedRange = new Range(0, double.PositiveInfinity);
        /// <summary>
        /// Unit switch for EffStackOnFirstActionRange; IsDefault does not consult it, so changing
        /// only this flag still counts as default.
        /// </summary>
        [DescriptionIgnore]
        [ProtoMember(47, IsRequired = true)]
        public bool IsEffStackOnFirstActionInBB = true;
        [DescriptionIgnore]
        [ProtoMember(48, IsRequired = true)]
        public bool IsEffStackOnFirstActionAmongVpipedInBB = true;
        [Initial]
        [ProtoMember(49)]
        public Range Opportunities = new Range(0, double.PositiveInfinity);
        /// <summary>
        /// Zero means no filter is attached; GetFiltersToImport skips zero, and the id only reaches
        /// the text through OpportunitiesDescription.
        /// </summary>
        [Initial]
        [ProtoMember(50)]
        [DescriptionIgnore]
        public int OpportuniesFilterId;
        [Initial]
        [ProtoMember(52)]
        public Range EffInitialStackAmongNextPlayersInBB = new Range(0, double.PositiveInfinity);
        [Initial]
        [ProtoMember(53)]
        public Range EffInitialStackAmongNextPlayersInM = new Range(0, double.PositiveInfinity);
        /// <summary>
        /// Decides whether OpportunitiesDescription appends the attached filter's name.
        /// </summary>
        [DescriptionIgnore]
        [Initial]
        [ProtoMember(54)]
        public bool IsOpportunityFilterIdSetManually;
        /// <summary>
        /// Null means no room restriction, and IsDefault requires both room lists to be null; these
        /// lists carry no Initial or Dynamic tag.
        /// </summary>
        [ProtoMember(55)]
        public List<Rooms> IncludingRooms;
        [ProtoMember(56)]
        public List<Rooms> ExcludingRooms;

        /// <summary>
        /// Shared reference instance: IsFieldEqualsDefaultValue and IsDefault read it, so any
        /// change to it changes what counts as default everywhere.
        /// </summary>
        public static DisplayOptions Default = new DisplayOptions();

        /// <summary>
        /// Properties named "&lt;field&gt;Description" are found by GetCustomDescriptions and
        /// replace the automatic text in GetFieldDescription; an empty position set prints "NONE".
        /// </summary>
        public string PositionDescription => Properties.PopupHudEditor.PlayerPosition + ": " +
                                             (Position == Positions.NoPos
                                                 ? "NONE"
                                                 : Position.ToStringRepresentation());

        public string HerosPositionDescription => Properties.PopupHudEditor.HerosPosition + ": " +
                                                  (HerosPosition == Positions.NoPos
                                                      ? "NONE"
                                                      : HerosPosition.ToStringRepresentation());

        /// <summary>
        /// Fixed text regardless of the value; because only non-default fields are described, it
        /// appears only when IsIgnored is true.
        /// </summary>
        public string IsIgnoredDescription => Properties.PopupHudEditor.DoNotShow;

        /// <summary>
        /// The filter name is added only when the id is valid and was set manually; a valid id that
        /// was not set manually still appends a lone space, since " " + null gives " ".
        /// </summary>
        public string OpportunitiesDescription =>
            Opportunities.GetDescription(
                Properties.Poker.Opportunities +
                (OpportuniesFilterId.IsValidEntityId<Filter>()
                    ? " " + (IsOpportunityFilterIdSetManually ? OpportuniesFilterId.GetFilter().Name : null)
                    : null), 2);

        /// <summary>
        /// Leading "\n" pushes the list below the stroke's line; each filter name goes on its own
        /// indented line.
        /// </summary>
        public string FiltersToHitDescription => "\n" +
                                                 $"{Properties.PopupHudEditor.ShowWhenPlayerHits} " +
                                                 $"{(IsIncludingFiltersOR ? Properties.Common.AtLeastOne : Properties.Common.All)} " +
                                                 Properties.PopupHudEditor.OfTheFollowingFilters + "\n" +
                                                 FiltersToHit.GetFilters().NotNull()
                                                     .AggregateToStr(x => ConfigFilterDescription.I.Indent + x.Name, "\n");

        public string ExcludingFiltersDescription => "\n" +
                                                     $"{Properties.PopupHudEditor.DontShowWhenPlayerHits} " +
                                                     $"{(IsExcludingFiltersOR ? Properties.Common.AtLeastOne : Properties.Common.All)} " +
                                                     Properties.PopupHudEditor.OfTheFollowingFilters + "\n" +
                                                     ExcludingFilters.GetFilters().NotNull()
                                                         .AggregateToStr(x => ConfigFilterDescription.I.Indent + x.Name, "\n");

        /// <summary>
        /// Including rooms take precedence over excluding rooms. A list covering every room counts
        /// as no restriction. At most three names are shown: for five rooms it prints three names
        /// and then "...".
        /// </summary>
        public string RoomsDescription
        {
            get
            {
                if (IncludingRooms?.Count > 0 && IncludingRooms.Count != RoomsHelper.RoomsCount)
                    return $"{Properties.Poker.Rooms}: {IncludingRooms.Take(3).AggregateToStr(x => x.FullName(), ", ")}{(IncludingRooms.Count > 3 ? "..." : null)}";
                if (ExcludingRooms?.Count > 0 && ExcludingRooms.Count != RoomsHelper.RoomsCount)
                    return $"{Properties.Common.Not} {Properties.Poker.Rooms}: {ExcludingRooms.Take(3).AggregateToStr(x => x.FullName(), ", ")}{(ExcludingRooms.Count > 3 ? "..." : null)}";
                return null;
            }
        }

        /// <summary>
        /// Returns true only when every listed condition matches its default and ExcludingRooms is
        /// null. Open ranges are tested with IsZeroToInf, while player-count ranges are compared
        /// against Default. The filter combine modes, the stack unit switches and the opportunity
        /// filter id are not part of the check.
        /// </summary>
        public bool IsDefault()
        {
            if (EffInitialStacksizeInMRange.IsZeroToInf
                && EffInitialStackVsHeroInBB.IsZeroToInf
                && EffInitialStackVsHeroInM.IsZeroToInf
                && EffInitialStackAmongNextPlayersInBB.IsZeroToInf
                && EffInitialStackAmongNextPlayersInM.IsZeroToInf
                && HandsRange.IsZeroToInf
                && HerosInitialStacksizeInBBRange.IsZeroToInf
                && HerosInitialStacksizeInMRange.IsZeroToInf
                && Equals(InitialPlayersRange, Default.InitialPlayersRange)
                && Opportunities.IsZeroToInf
                && Equals(PlayersLeftRange, Default.PlayersLeftRange)
                && IncludingRooms == null
                && HerosPosition == (Positions.UTG | Positions.UTG1 | Positions.UTG2 | Positions.MP | Positions.MP1 | Positions.MP2 | Positions.CO | Positions.BTN | Positions.SB | Positions.BB)
                && Position == (Positions.UTG | Positions.UTG1 | Positions.UTG2 | Positions.MP | Positions.MP1 | Positions.MP2 | Positions.CO | Positions.BTN | Positions.SB | Positions.BB)
                && ExcludingFilters.Count == 0
                && FiltersToHit.Count == 0
                && InitialStacksizeInBBRange.IsZeroToInf
                && InitialStacksizeInMRange.IsZeroToInf
                && EffInitialStacksizeInBBRange.IsZeroToInf
                && !IsIgnored
                && !IsInPositionToHero
                && EffStackOnFirstActionRange.IsZeroToInf
                && EffStackOnFirstActionAmongVpipedRange.IsZeroToInf
                && !IsFish
                && !IsHuOnFlop
                && Chipsum.IsZeroToInf
                && !IsInPositionToHeroPreflop
                && !IsNotPacific
                && !IsOutOfPositionToHero
                && !IsOutOfPositionToHeroPreflop
                && !IsPacific
                && !IsPlayerDid3bet
                && !IsPlayerDidCall3bet
                && !IsPlayerDidCallOpenRaise
                && !IsPlayerDidOpenRaise
                && !IsReg
                && !IsFish
                && !IsZoom
                && !HideWhenPlayerFolded
                && ShowOnFlop == Default.ShowOnFlop
                && ShowOnPreflop == Default.ShowOnPreflop
                && ShowOnTurn == Default.ShowOnTurn
                && ShowOnRiver == Default.ShowOnRiver
                && Ante.IsZeroToInf
                && BBRange.IsZeroToInf)
                return ExcludingRooms == null;
            return false;
        }

        /// <summary>
        /// First passes options through CopyNonDefaultValuesTo with this as the target, then
        /// enforces exclusivity on the merged result. For example, if this has IsFish and options
        /// has IsReg, IsFish is cleared. The four preflop-action flags behave as one exclusive
        /// group. Room lists are replaced by copies only when the incoming list is non-empty, so an
        /// empty incoming list leaves the current one. Returns this.
        /// </summary>
        public DisplayOptions ReplaceOptions(DisplayOptions options)
        {
            options.CopyNonDefaultValuesTo(this);

            if (options.IsFish)
                IsReg = false;
            if (options.IsReg)
                IsFish = false;
            if (options.IsPacific)
                IsNotPacific = false;
            if (options.IsNotPacific)
                IsPacific = false;
            if (options.IsInPositionToHeroPreflop)
                IsOutOfPositionToHeroPreflop = false;
            if (options.IsOutOfPositionToHeroPreflop)
                IsInPositionToHeroPreflop = false;
            if (options.IsPlayerDid3bet)
            {
                IsPlayerDidCall3bet = false;
                IsPlayerDidCallOpenRaise = false;
                IsPlayerDidOpenRaise = false;
            }
            if (options.IsPlayerDidCall3bet)
            {
                IsPlayerDid3bet = false;
                IsPlayerDidCallOpenRaise = false;
                IsPlayerDidOpenRaise = false;
            }
            if (options.IsPlayerDidCallOpenRaise)
            {
                IsPlayerDid3bet = false;
                IsPlayerDidOpenRaise = false;
                IsPlayerDidCall3bet = false;
            }
            if (options.IsPlayerDidOpenRaise)
            {
                IsPlayerDid3bet = false;
                IsPlayerDidCall3bet = false;
                IsPlayerDidCallOpenRaise = false;
            }
            if (options.IsInPositionToHero)
                IsOutOfPositionToHero = false;
            if (options.IsOutOfPositionToHero)
                IsInPositionToHero = false;
            if (options.IncludingRooms != null && options.IncludingRooms.Count > 0)
                IncludingRooms = options.IncludingRooms.ToList();
            if (options.ExcludingRooms != null && options.ExcludingRooms.Count > 0)
                ExcludingRooms = options.ExcludingRooms.ToList();
            return this;
        }

        /// <summary>
        /// Any street other than the four listed returns false.
        /// </summary>
        public bool ToShowOnStreet(Streets street)
        {
            switch (street)
            {
                case Streets.Preflop:
                    return ShowOnPreflop;
                case Streets.Flop:
                    return ShowOnFlop;
                case Streets.Turn:
                    return ShowOnTurn;
                case Streets.River:
                    return ShowOnRiver;
            }
            return false;
        }

        /// <summary>
        /// Returns false only when nothing that changes during the hand is set: preflop shown, 2 to
        /// 10 players left, no filters to hit, no action flags, no heads-up-on-flop and both
        /// first-action stack ranges open; ExcludingFilters is not consulted.
        /// </summary>
        public bool CanMissOnStartButHitOnAction()
        {
            if (ShowOnPreflop
                && PlayersLeftRange.IsFrom2To10
                && FiltersToHit.Count <= 0
                && !IsPlayerDid3bet
                && !IsPlayerDidCall3bet
                && !IsPlayerDidCallOpenRaise
                && !IsPlayerDidOpenRaise
                && !IsHuOnFlop
                && EffStackOnFirstActionRange.IsZeroToInf
                && EffStackOnFirstActionAmongVpipedRange.IsZeroToInf)
                return false;
            return true;
        }

        /// <summary>
        /// The conditions here cover every Dynamic-tagged field, so this is true exactly when some
        /// Dynamic field differs from its default.
        /// </summary>
        public bool HasDynamicOpitons()
        {
            if (FiltersToHit.Count > 0
                || ExcludingFilters.Count > 0
                || !EffStackOnFirstActionRange.IsZeroToInf
                || !EffStackOnFirstActionAmongVpipedRange.IsZeroToInf
                || IsPlayerDid3bet
                || IsPlayerDidCall3bet
                || IsPlayerDidCallOpenRaise
                || IsPlayerDidOpenRaise
                || IsHuOnFlop
                || HideWhenPlayerFolded
                || !ShowOnPreflop
                || !ShowOnFlop
                || !ShowOnTurn
                || !ShowOnRiver
                || !PlayersLeftRange.IsFrom2To10)
                return true;
            return false;
        }

        /// <summary>
        /// Looser than CanMissOnStartButHitOnAction: PlayersLeftRange, EffStackOnFirstActionRange
        /// and ExcludingFilters are not checked here.
        /// </summary>
        public bool CanHitOnHandStart()
        {
            if (ShowOnPreflop
                && FiltersToHit.Count == 0
                && !IsPlayerDid3bet
                && !IsPlayerDidCall3bet
                && !IsPlayerDidCallOpenRaise
                && !IsPlayerDidOpenRaise
                && !IsHuOnFlop
                && EffStackOnFirstActionAmongVpipedRange.IsZeroToInf)
                return true;
            return false;
        }

        /// <summary>
        /// Deep comparison through CompareNetObjects. Statics, including Default, are skipped.
        /// Because the two OR flags are ignored, the two filter descriptions that embed their
        /// wording must be ignored too, or the flags would still count through that text.
        /// </summary>
        public bool EqualsByReflection(DisplayOptions anotherOptions)
        {
            var compareLogic = new CompareLogic(new ComparisonConfig()
            {
                CompareStaticProperties = false,
                CompareStaticFields = false,
                MembersToIgnore = new List<string>() { "IsIncludingFiltersOR", "IsExcludingFiltersOR", "FiltersToHitDescription", "ExcludingFiltersDescription" }
            });
            return compareLogic.Compare(this, anotherOptions).AreEqual;
        }

        /// <summary>
        /// Both description builders use this to decide whether any street text is needed.
        /// </summary>
        public bool ShowOnAllStreets
        {
            get
            {
                if (ShowOnPreflop && ShowOnFlop && ShowOnTurn && ShowOnRiver)
                    return true;
                return false;
            }
        }

        /// <summary>
        /// Each inline is followed by a LineBreak unless it is one itself. A section break
        /// therefore yields an empty line, for example Run, Run, LineBreak, Run becomes Run LB Run
        /// LB LB Run LB. The trailing LineBreak is then removed.
        /// </summary>
        public TextBlock GetDescriptionView()
        {
            var tb = new TextBlock();
            GetDescriptionInlines().ForEach(x =>
            {
                tb.Inlines.Add(x);
                if (x is LineBreak)
                    return;
                tb.Inlines.Add(new LineBreak());
            });
            tb.Inlines.Remove(tb.Inlines.LastInline);
            return tb;
        }

        /// <summary>
        /// Lazy sequence. The "Initial" header is emitted only before the first non-default initial
        /// stroke. A LineBreak separates the sections only when that header appeared. The dynamic
        /// section is skipped when all streets are shown and no dynamic stroke exists; otherwise it
        /// starts with the header and, if needed, the street summary.
        /// </summary>
        public IEnumerable<Inline> GetDescriptionInlines()
        {
            var cd = ConfigFilterDescription.I;
            var hasHeader = false;
            // Reflected once here and passed to both stroke builders so each field lookup reuses
            // the same property list.
            var customDescriptions = GetCustomDescriptions().ToList();

            foreach (var s in GetInitialDescriptionStrokes(customDescriptions))
            {
                if (!hasHeader)
                {
                    yield return new Run(Properties.Common.Initial.ToUpper()).WithFontOptions(cd.Header1);
                    hasHeader = true;
                }
                yield return new Run(s).WithFontOptions(cd.DisplayOptionsFont);
            }

            if (hasHeader)
                yield return new LineBreak();

            if (ShowOnAllStreets && !GetDynamicDecriptionStrokes(customDescriptions).Any())
                yield break;

            yield return new Run(Properties.Common.Dynamic.ToUpper()).WithFontOptions(cd.Header1);

            if (!ShowOnAllStreets)
                yield return new Run(GetStreetsOptionsDecstiption()).WithFontOptions(cd.DisplayOptionsFont);

            foreach (var s in GetDynamicDecriptionStrokes(customDescriptions))
                yield return new Run(s).WithFontOptions(cd.DisplayOptionsFont);
        }

        /// <summary>
        /// Null when every street is shown; otherwise the label plus each shown street with a
        /// trailing comma, which CutLastChar drops, so preflop and turn give "&lt;label&gt;
        /// Preflop, Turn".
        /// </summary>
        public string GetStreetsOptionsDecstiption()
        {
            if (ShowOnAllStreets)
                return null;
            var desc = $"{Properties.PopupHudEditor.ShowOn}";
            if (ShowOnPreflop)
                desc += " Preflop,";
            if (ShowOnFlop)
                desc += " Flop,";
            if (ShowOnTurn)
                desc += " Turn,";
            if (ShowOnRiver)
                desc += " River,";
            return desc.CutLastChar();
        }

        /// <summary>
        /// Only Initial fields whose value differs from Default produce a stroke.
        /// </summary>
        public IEnumerable<string> GetInitialDescriptionStrokes(List<PropertyInfo> customDescriptions)
        {
            return GetInitialFields().Where(x => !IsFieldEqualsDefaultValue(x)).Select(x => GetFieldDescription(x, customDescriptions));
        }

        /// <summary>
        /// Same as the initial strokes but over Dynamic fields; GetDescriptionInlines enumerates it
        /// twice, so the reflection runs twice.
        /// </summary>
        public IEnumerable<string> GetDynamicDecriptionStrokes(List<PropertyInfo> customDescriptions)
        {
            return GetDynamicFields().Where(x => !IsFieldEqualsDefaultValue(x)).Select(x => GetFieldDescription(x, customDescriptions));
        }

        /// <summary>
        /// List-valued fields are compared by element count only: FiltersToHit [5] differs from the
        /// empty default, but any two lists of equal length count as equal. A null list in Default
        /// counts as zero. Other values use Equals against the same field on Default.
        /// </summary>
        bool IsFieldEqualsDefaultValue(FieldInfo fi)
        {
            var value = fi.GetValue(this);
            if (value is IList)
            {
                var arr = Default.GetType().GetField(fi.Name).GetValue(Default);
                return arr != null ? arr.Cast<IList>().Count == value.Cast<IList>().Count : value.Cast<IList>().Count == 0;
            }
            return Equals(value, fi.GetValue(Default));
        }

        /// <summary>
        /// Checks in order: a "&lt;Name&gt;Description" property, then range formatting, then bool
        /// text read from the same-named static property of ConfigFilterDescription, prefixed with
        /// "Not" when false. Any other field type throws, so a new tagged field of another type
        /// needs its own Description property or DescriptionIgnore.
        /// </summary>
        public string GetFieldDescription(FieldInfo fieldInfo, List<PropertyInfo> customDescriptions)
        {
            var prop = customDescriptions.FirstOrDefault(x => x.Name == fieldInfo.Name + "Description");
            if (prop != null)
                return (string)prop.GetValue(this);
            if (fieldInfo.FieldType == typeof(Range))
                return AutoDescriptionHelper.GetRangeDescription((Range)fieldInfo.GetValue(this), fieldInfo.Name, typeof(ConfigFilterDescription));
            if(fieldInfo.FieldType == typeof(bool))
                return (((bool)fieldInfo.GetValue(this) == false) ? Properties.Common.Not : null) + ((string)typeof(ConfigFilterDescription).GetProperty(fieldInfo.Name).GetValue(null, null));
            throw new InvalidOperationException($"No description for field in display options \"{fieldInfo.Name}\"");
        }

        /// <summary>
        /// Fields marked DescriptionIgnore are dropped here, which keeps them out of every stroke.
        /// </summary>
        public IEnumerable<FieldInfo> GetInitialFields()
        {
            return typeof(DisplayOptions).GetFieldsWithAttribute<InitialAttribute>().Where(x=>!x.HasCustomAttribute<DescriptionIgnoreAttribute>());
        }

        public IEnumerable<FieldInfo> GetDynamicFields()
        {
            return typeof(DisplayOptions).GetFieldsWithAttribute<DynamicAttribute>().Where(x=>!x.HasCustomAttribute<DescriptionIgnoreAttribute>());
        }

        /// <summary>
        /// Public instance and static properties alike, since GetProperties is called without
        /// binding flags.
        /// </summary>
        public List<PropertyInfo> GetAllProperties()
        {
            return typeof(DisplayOptions).GetProperties().ToList();
        }
        /// <summary>
        /// Matched purely by name suffix, so any public property ending in "Description" can
        /// override a field of the matching name.
        /// </summary>
        public static IEnumerable<PropertyInfo> GetCustomDescriptions()
        {
            return typeof(DisplayOptions).GetProperties().Where(x => x.Name.EndsWith("Description"));
        }

        /// <summary>
        /// Union removes duplicates: FiltersToHit [1, 2] and ExcludingFilters [2, 3] yield 1, 2, 3.
        /// </summary>
        public IEnumerable<int> GetDisplayFiltersIds()
        {
            foreach (var id in FiltersToHit.Union(ExcludingFilters))
                yield return id;
        }

        /// <summary>
        /// Yields at most one id, and only when an opportunity filter is attached.
        /// </summary>
        public IEnumerable<int> GetFiltersToImport(bool includeAssignedPopups = true)
        {
            if (OpportuniesFilterId != 0)
                yield return OpportuniesFilterId;
        }
    }
}
