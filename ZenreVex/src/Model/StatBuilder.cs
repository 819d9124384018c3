/*
 * Assembles a poker stat Filter through a fluent chain, mutating one Filter in place and returning
 * the same builder from almost every member. Street selection and Or open action rows, player and
 * villain action members append an ActionInFilter to the current row (or to every row of the
 * street after EachRow), and parameter, position and Id calls then decorate the most recently
 * added action. The builder tracks the current street, row and action, plus an autonaming switch;
 * while that switch is on, many steps rewrite the filter's name through PackageNameHelper. An
 * action must be added before With, From or Id, or those calls throw. Compile returns the filter
 * with its name's parameters sorted; Build also requires a name and then either creates a new
 * stored object or saves the existing one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Common;
using ZenreVex.Common;
using ZenreVex.Model.Builders;
using ZenreVex.Packages;
using ZenreVex.Poker;

namespace ZenreVex.Model
{
	/// <summary>
	/// Every fluent member mutates the same Filter instance rather than a copy, so a chain's steps
	/// accumulate, and holding the builder after Build still points at the stored filter.
	/// </summary>
	public class StatBuilder
	{

		/// <summary>
		/// Create starts from this empty Filter; Clone replaces it with the factory's clone of a
		/// source filter.
		/// </summary>
		private Filter filter = new Filter();
        /// <summary>
        /// Street that new rows, lazily created rows, player counts and pot ranges apply to; in a
        /// fresh builder it is default(Streets) until Street or Clone sets it.
        /// </summary>
        private Streets currentStreet;
        /// <summary>
        /// Row that AddAction appends to when eachRow is false; null until Street, Or or the first
        /// AddAction creates one.
        /// </summary>
        private ActionRow currentActionRow;
        /// <summary>
        /// Most recent action added; the only target of With, Remove, From and Id.
        /// </summary>
        private ActionInFilter currentAction;
        /// <summary>
        /// When true, AddAction puts the new action into every existing row of the current street;
        /// Street clears it.
        /// </summary>
        private bool eachRow;
        /// <summary>
        /// Gates AutoName, so the automatic renames in action, position and street members take
        /// effect only while this is set; Or refuses to run while it is set.
        /// </summary>
        private bool autoNameing;
        private ActionParameters actionParameters;


        [MethodImpl( MethodImplOptions.NoInlining )]
        public static StatBuilder Create( string name = null )
		{
			// Name(null) leaves the filter unnamed, which Compile accepts but Build rejects.
			return new StatBuilder().Name(name);
        }


		[MethodImpl( MethodImplOptions.NoInlining )]
		public static StatBuilder Clone( Filter filter )
		{
		    // Keeps the source's name and turns autonaming on, so further chained steps keep
		    // rewriting that name.
		    return Clone(filter, filter.Name, true);
		}


		[MethodImpl( MethodImplOptions.NoInlining )]
		public static StatBuilder Clone( Filter filter, string name, bool autoNaming = false )
		{
		    // A null name falls back to the source filter's name.
		    var clone = Workflow.Get<Factory<Filter>>().CloneObject(name ?? filter.Name, filter);
			StatBuilder sb = new StatBuilder { filter = clone };
            // Resumes from the clone's end state so later chained calls extend its last street,
            // row and action; a clone with no actions restarts on Preflop with no current row or
            // action.
            sb.currentStreet = clone.GetLastActionsStreet() ?? Streets.Preflop;
            sb.currentActionRow = clone.GetAllActionRows.LastOrDefault();
            sb.currentAction = clone.GetAllActions().LastOrDefault();
			sb.autoNameing = autoNaming;
            return sb;
        }


        /// <summary>
        /// Does not change currentActionRow; it only switches AddAction into broadcast mode until
        /// the next Street call.
        /// </summary>
        public StatBuilder EachRow { [MethodImpl( MethodImplOptions.NoInlining )] get { eachRow = true; return this; } }


        /// <summary>
        /// Bluff renames first (adding the " Bluff" suffix), then the hand strength card is set on
        /// the renamed builder.
        /// </summary>
        public StatBuilder FlopRaiseBluff { [MethodImpl( MethodImplOptions.NoInlining )] get { return Bluff.FlopHand( HandValues.Air | HandValues.MiddlePair | HandValues.LowPair | HandValues.PocketMiddlePair | HandValues.PocketLowPair ); } }
        [MethodImpl( MethodImplOptions.NoInlining )]
        public StatBuilder FlopHand( HandValues value )
		{
			// A new HandStrengthCardBuilder is made per call, so the card replaces any card set
			// earlier rather than combining with it.
			return HandStrength(hs => hs.FlopHand(value));
		}


        [MethodImpl( MethodImplOptions.NoInlining )]
        public StatBuilder RiverHand( HandValues value )
        {
            return HandStrength(hs => hs.RiverHand(value));
        }


        /// <summary>
        /// Flop bluffs count only Air, while the turn and river variants also include low pairs and
        /// pocket low pairs.
        /// </summary>
        public StatBuilder BluffFlop { [MethodImpl( MethodImplOptions.NoInlining )] get { return Bluff.FlopHand( HandValues.Air ); } }
        public StatBuilder BluffTurn { [MethodImpl( MethodImplOptions.NoInlining )] get { return Bluff.TurnHand( HandValues.Air | HandValues.LowPair | HandValues.PocketLowPair ); } }
        public StatBuilder BluffRiver { [MethodImpl( MethodImplOptions.NoInlining )] get { return Bluff.RiverHand( HandValues.Air | HandValues.LowPair | HandValues.PocketLowPair ); } }
        [MethodImpl( MethodImplOptions.NoInlining )]
        public StatBuilder TurnHand( HandValues value )
		{
			return HandStrength(hs => hs.TurnHand(value));
		}


		[MethodImpl( MethodImplOptions.NoInlining )]
        public StatBuilder HandStrength( Func<HandStrengthCardBuilder, HandStrengthCardBuilder> action )
		{
			// This overload sets the card without any autonaming, unlike the HandStrengthCard
			// overload.
			filter.HandStregth.Card = action(new HandStrengthCardBuilder()).Build();
			return this;
		}


		[MethodImpl( MethodImplOptions.NoInlining )]
        public StatBuilder HandStrength( HandStrengthCard card )
		{
            filter.HandStregth.Card = card;
            // Adds the street to the name only when autonaming is on, since AutoName is a no-op
            // otherwise.
            return AutoName(PackageNameHelper.AddStreet(filter.Name));
        }


		public StatBuilder Flop { [MethodImpl( MethodImplOptions.NoInlining )] get { return Street( Streets.Flop); } }
		public StatBuilder Turn { [MethodImpl( MethodImplOptions.NoInlining )] get { return Street( Streets.Turn ); } }
		public StatBuilder River { [MethodImpl( MethodImplOptions.NoInlining )] get { return Street( Streets.River ); } }


		[MethodImpl( MethodImplOptions.NoInlining )]
		public StatBuilder Street(Streets street)
		{
		    // currentStreet is set before the rename so any later steps target the new street.
		    currentStreet = street;
			if (autoNameing)
				AutoName(PackageNameHelper.AddStreet(filter.Name));
			// Always appends a fresh row and makes it current, so calling Street twice for the
			// same street yields two rows rather than reusing one.
			filter.GetOrCreateStreetOptions(street).ActionRows.Add(currentActionRow = new ActionRow());
			// Broadcast mode ends here, so EachRow must be repeated after each street change.
			eachRow = false;
			return this;
		}


		/// <summary>
		/// Starts another row on the current street for the following actions; the row is created
		/// before the autonaming check, so with autonaming on the row exists and the call then
		/// throws.
		/// </summary>
		public StatBuilder Or { [MethodImpl( MethodImplOptions.NoInlining )] get { currentActionRow = filter.GetOrCreateStreetOptions(currentStreet).CreateActionRow(); return ThrowIfAutoNaming("Calling Or"); } }


		/// <summary>
		/// Player actions mark IsPlayersAction and autoname the action type; the villain members
		/// below set IsVillainsAction and never rename.
		/// </summary>
		public StatBuilder PlayerRaises { [MethodImpl( MethodImplOptions.NoInlining )] get { AddAction( ActionTypes.Raise ).IsPlayersAction = true; return AutoNameAction( ActionTypes.Raise ); } }


		public StatBuilder PlayerCalls { [MethodImpl( MethodImplOptions.NoInlining )] get { AddAction( ActionTypes.Call ).IsPlayersAction = true; return AutoNameAction( ActionTypes.Call ); } }


		public StatBuilder PlayerFolds { [MethodImpl( MethodImplOptions.NoInlining )] get { AddAction( ActionTypes.Fold ).IsPlayersAction = true; return AutoNameAction( ActionTypes.Fold ); } }


		public StatBuilder PlayerBets { [MethodImpl( MethodImplOptions.NoInlining )] get { AddAction( ActionTypes.Bet ).IsPlayersAction = true; return AutoNameAction( ActionTypes.Bet ); } }


		public StatBuilder PlayerChecks { [MethodImpl( MethodImplOptions.NoInlining )] get { AddAction( ActionTypes.Check ).IsPlayersAction = true; return AutoNameAction( ActionTypes.Check ); } }


		public StatBuilder VillainRaises { [MethodImpl( MethodImplOptions.NoInlining )] get { AddAction( ActionTypes.Raise ).IsVillainsAction = true; return this; } }
		public StatBuilder VillainCalls { [MethodImpl( MethodImplOptions.NoInlining )] get { AddAction( ActionTypes.Call ).IsVillainsAction = true; return this; } }
		public StatBuilder VillainFolds	{ [MethodImpl( MethodImplOptions.NoInlining )] get { AddAction( ActionTypes.Fold ).IsVillainsAction = true; return this; } }
		public StatBuilder VillainBets { [MethodImpl( MethodImplOptions.NoInlining )] get { AddAction( ActionTypes.Bet ).IsVillainsAction = true; return this; } }
		public StatBuilder VillainChecks { [MethodImpl( MethodImplOptions.NoInlining )] get { AddAction( ActionTypes.Check ).IsVillainsAction = true; return this; } }
		/// <summary>
		/// A limp here is a fish's call sized 0.9 to 1 bb; IsFish also strips any IsReg flag from
		/// that action.
		/// </summary>
		public StatBuilder VillainLimps { [MethodImpl( MethodImplOptions.NoInlining )] get { return VillainCalls.IsFish.BetSize( 0.9, 1 ); } }


        /// <summary>
        /// Heads-up means exactly two players at the start of the current street, as a 2..2 range.
        /// </summary>
        public StatBuilder HU { [MethodImpl( MethodImplOptions.NoInlining )] get { return PlayersCount( 2 ); } }


        /// <summary>
        /// Three to ten starting players on the current street.
        /// </summary>
        public StatBuilder MultiPot { [MethodImpl( MethodImplOptions.NoInlining )] get { return PlayersCount( 3, 10 ); } }


        [MethodImpl( MethodImplOptions.NoInlining )]
        public StatBuilder PlayersCount( int count )
        {
            return PlayersCount( count, count );
        }


        [MethodImpl( MethodImplOptions.NoInlining )]
        public StatBuilder PlayersCount( int min, int max )
        {
            // Unlike Pot, which uses GetOrCreateStreetOptions, this reads the current street's
            // options through GetStreetOptions.
            filter.GetStreetOptions( currentStreet ).GetOrCreateStreetDetails().InitialPlayersCountRange = new Common.Range( min, max );
            return this;
        }


        [MethodImpl( MethodImplOptions.NoInlining )]
		public StatBuilder From(Positions pos)
		{
			// Positions belong to an action, so From must follow an action member in the chain.
			if (currentAction == null)
				throw new InvalidOperationException("Can't set position to undefined action");
			// With no name there is nothing for PackageNameHelper to rewrite, so renaming is
			// skipped entirely.
			if (filter.Name != null)
			{
				// Player actions record the player's positions in the name, other actions record
				// the opposing positions; both go through AutoName and so need autonaming on.
				if (currentAction.IsPlayersAction)
					AutoName(PackageNameHelper.SetPositions(pos, filter.Name));
				else
					AutoName(PackageNameHelper.SetVsPositions(pos, filter.Name));
			}
			currentAction.Positions = pos;
			return this;
		}


		public StatBuilder FromUtgBtn
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get {
				// Every non-blind position combined as flags, from UTG through BTN.
				return From(Positions.UTG | Positions.UTG1 | Positions.UTG2 | Positions.MP | Positions.MP1 | Positions.MP2 | Positions.CO | Positions.BTN);
			}
		}


		public StatBuilder FromMP2 { [MethodImpl( MethodImplOptions.NoInlining )] get { return From( Positions.MP2 ); } }
		public StatBuilder FromMP1 { [MethodImpl( MethodImplOptions.NoInlining )] get { return From( Positions.MP1 ); } }
		public StatBuilder FromBTN { [MethodImpl( MethodImplOptions.NoInlining )] get { return From( Positions.BTN ); } }
		public StatBuilder FromBtnCo { [MethodImpl( MethodImplOptions.NoInlining )] get { return From( Positions.CO | Positions.BTN ); } }
		public StatBuilder FromSB	{ [MethodImpl( MethodImplOptions.NoInlining )] get { return From( Positions.SB ); } }
		public StatBuilder FromBB	{ [MethodImpl( MethodImplOptions.NoInlining )] get { return From( Positions.BB ); } }
		public StatBuilder FromCO	{ [MethodImpl( MethodImplOptions.NoInlining )] get { return From( Positions.CO ); } }


		public StatBuilder FromBlinds
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get {
				return From(Positions.SB | Positions.BB);
			}
		}


		public StatBuilder FromUtgCo
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get {
				return From(Positions.UTG | Positions.UTG1 | Positions.UTG2 | Positions.MP | Positions.MP1 | Positions.MP2 | Positions.CO);
			}
		}


		public StatBuilder FromEP
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get {
				return From(Positions.UTG | Positions.UTG1 | Positions.UTG2 | Positions.MP | Positions.MP1 | Positions.MP2);
			}
		}


		/// <summary>
		/// Flag-style parameters are stored as value 1 on the current action.
		/// </summary>
		public StatBuilder FirstNonFoldAction { [MethodImpl( MethodImplOptions.NoInlining )] get { return With( ActionParameters.IsFirstNonFoldActionOnStreet, 1 ); } }
		public StatBuilder LastNonFoldAction { [MethodImpl( MethodImplOptions.NoInlining )] get { return With( ActionParameters.IsLastNonFoldActionOnStreet, 1 ); } }
		public StatBuilder FirstPlayersAction { [MethodImpl( MethodImplOptions.NoInlining )] get { return With( ActionParameters.IsFirstPlayersActionOnStreet, 1 ); } }
		public StatBuilder LastPlayersAction { [MethodImpl( MethodImplOptions.NoInlining )] get { return With( ActionParameters.IsLastPlayersActionOnStreet, 1 ); } }
		[MethodImpl( MethodImplOptions.NoInlining )]
		public StatBuilder Stack( double left, double right )
		{
			// Sets both bounds of the stack size in big blinds; StackMin sets only the lower
			// bound.
			return With( ActionParameters.StacksizeInBBLeft, left ).With( ActionParameters.StacksizeInBBRight, right );
		}


		[MethodImpl( MethodImplOptions.NoInlining )]
		public StatBuilder StackMin( double left )
		{
			return With( ActionParameters.StacksizeInBBLeft, left );
		}


		[MethodImpl( MethodImplOptions.NoInlining )]
		public StatBuilder EffStacksize( double left, double right )
		{
			return With( ActionParameters.EffStacksizeInBBLeft, left ).With( ActionParameters.EffStacksizeInBBRight, right );
		}


		[MethodImpl( MethodImplOptions.NoInlining )]
		public StatBuilder EffStacksizeMin( double left )
		{
			return With( ActionParameters.EffStacksizeInBBLeft, left );
		}


		[MethodImpl( MethodImplOptions.NoInlining )]
		public StatBuilder EffStackAmongVpipMin( double value )
		{
			return With( ActionParameters.EffStacksizeAmongVpipedInBBLeft, value );
		}


		/// <summary>
		/// Sets only the upper effective-stack bound; EffStackGreater and EffStacksizeMin both set
		/// only the lower bound with the same parameter.
		/// </summary>
		[MethodImpl( MethodImplOptions.NoInlining )]
		public StatBuilder EffStackUpTo( double value )
		{
			return With( ActionParameters.EffStacksizeInBBRight, value );
		}


		[MethodImpl( MethodImplOptions.NoInlining )]
		public StatBuilder EffStackGreater(double value)
		{
			return With(ActionParameters.EffStacksizeInBBLeft, value);
		}


		public StatBuilder IsHero { [MethodImpl( MethodImplOptions.NoInlining )] get { return With( ActionParameters.IsHeroByNickname, 1 ); } }
		/// <summary>
		/// IsFish and IsReg each remove the other, so an action carries at most one of the two
		/// flags from these members.
		/// </summary>
		public StatBuilder IsFish { [MethodImpl( MethodImplOptions.NoInlining )] get { return With( ActionParameters.IsFish, 1 ).Remove( ActionParameters.IsReg ); } }
		public StatBuilder IsReg { [MethodImpl( MethodImplOptions.NoInlining )] get { return With( ActionParameters.IsReg, 1 ).Remove( ActionParameters.IsFish ); } }
		public StatBuilder FirstRaiseOnStreet { [MethodImpl( MethodImplOptions.NoInlining )] get { return With( ActionParameters.IsFirstRaiseOnStreet, 1 ); } }


		[MethodImpl( MethodImplOptions.NoInlining )]
		public StatBuilder BetSize( double left, double right )
		{
			// Amount range in big blinds, e.g. BetSize(0.9, 1) keeps actions of 0.9 to 1 bb.
			return With( ActionParameters.AmountInBBLeft, left ).With( ActionParameters.AmountInBBRight, right );
		}


		[MethodImpl( MethodImplOptions.NoInlining )]
		public StatBuilder BetToPot( double left, double right )
		{
			// Same range idea as BetSize but measured as a fraction of the pot.
			return With( ActionParameters.AmountToPotLeft, left ).With( ActionParameters.AmountToPotRight, right );
		}


		[MethodImpl( MethodImplOptions.NoInlining )]
		public StatBuilder BetToPotMin( double left )
		{
			return With( ActionParameters.AmountToPotLeft, left );
		}


		[MethodImpl( MethodImplOptions.NoInlining )]
		public StatBuilder BetToEffStack( double left, double right )
		{
			return With( ActionParameters.BetSizeToEffStackLeft, left ).With( ActionParameters.BetSizeToEffStackRight, right );
		}


		[MethodImpl( MethodImplOptions.NoInlining )]
		public StatBuilder BetToEffStackMin( double left )
		{
			return With( ActionParameters.BetSizeToEffStackLeft, left );
		}


		[MethodImpl( MethodImplOptions.NoInlining )]
		public StatBuilder BetToEffStackMax( double right )
		{
			return With( ActionParameters.BetSizeToEffStackRight, right );
		}


		[MethodImpl( MethodImplOptions.NoInlining )]
		public StatBuilder BetToPrevSize( double left, double right )
		{
			return With( ActionParameters.AmountToPrevActionLeft, left ).With( ActionParameters.AmountToPrevActionRight, right );
		}


		public StatBuilder IsNotAllin { [MethodImpl( MethodImplOptions.NoInlining )] get { return With( ActionParameters.ExcludeAllin, 1 ); } }
		/// <summary>
		/// IP and OOP also tag the name through AutoName, while the postflop variants only set the
		/// parameter.
		/// </summary>
		public StatBuilder IP { [MethodImpl( MethodImplOptions.NoInlining )] get { return With( ActionParameters.IsInPositionToEveryone, 1 ).AutoName( PackageNameHelper.AddParameter( filter.Name, "IP" ) ); } }
		public StatBuilder OOP { [MethodImpl( MethodImplOptions.NoInlining )] get { return With( ActionParameters.IsOutOfPositionToEveryone, 1 ).AutoName( PackageNameHelper.AddParameter( filter.Name, "OOP" ) ); } }
		public StatBuilder IPPostflop { [MethodImpl( MethodImplOptions.NoInlining )] get { return With( ActionParameters.IsInPositionPostflopToAllVpiped, 1 ); } }
		public StatBuilder OOPPostflop { [MethodImpl( MethodImplOptions.NoInlining )] get { return With( ActionParameters.IsOutOfPositionPostflopToAllVpiped, 1 ); } }


		/// <summary>
		/// Returns the new action instead of the builder so the player and villain members can set
		/// their flag on it directly.
		/// </summary>
		[MethodImpl( MethodImplOptions.NoInlining )]
		public ActionInFilter AddAction(ActionTypes type)
		{
			currentAction = new ActionInFilter { Type = type };
			if (eachRow)
			{
				// The same ActionInFilter instance is added to every row, so later With, From or
				// Id calls change it in all rows at once; with no rows on the street it is added
				// nowhere but still becomes currentAction.
				filter.GetOrCreateStreetOptions(currentStreet).ActionRows.ForEach(ar => ar.Actions.Add(currentAction));
				return currentAction;
			}
			// A chain that adds an action before any Street or Or gets a row created here on the
			// current street.
			if (currentActionRow == null)
				currentActionRow = filter.GetOrCreateStreetOptions(currentStreet).CreateActionRow();
			currentActionRow.Actions.Add(currentAction);
            return currentAction;
        }


		/// <summary>
		/// Sets the player on BB, then the villain on SB, with both renames applied in that order.
		/// </summary>
		public StatBuilder BBvsSB { [MethodImpl( MethodImplOptions.NoInlining )] get { return PlayerOnBB.VillainOnSB; } }
		public StatBuilder BlindsVsBTN { [MethodImpl( MethodImplOptions.NoInlining )] get { return PlayerOnBlinds.VillainOnBTN; } }
		public StatBuilder VillainOnEP { [MethodImpl( MethodImplOptions.NoInlining )] get { return LastVillainPosition( Positions.UTG | Positions.UTG1 | Positions.UTG2 | Positions.MP | Positions.MP1 | Positions.MP2 ); } }
		public StatBuilder VillainOnSB	{ [MethodImpl( MethodImplOptions.NoInlining )] get { return LastVillainPosition( Positions.SB ); } }
		public StatBuilder VillainOnMP2 { [MethodImpl( MethodImplOptions.NoInlining )] get { return LastVillainPosition( Positions.MP2 ); } }
		public StatBuilder VillainOnMP1 { [MethodImpl( MethodImplOptions.NoInlining )] get { return LastVillainPosition( Positions.MP1 ); } }
		public StatBuilder VillainOnBB { [MethodImpl( MethodImplOptions.NoInlining )] get { return LastVillainPosition( Positions.BB ); } }
		public StatBuilder VillainOnCO { [MethodImpl( MethodImplOptions.NoInlining )] get { return LastVillainPosition( Positions.CO ); } }
		public StatBuilder VillainOnBTN	{ [MethodImpl( MethodImplOptions.NoInlining )] get { return LastVillainPosition( Positions.BTN ); } }
		public StatBuilder VillainOnBtnCo { [MethodImpl( MethodImplOptions.NoInlining )] get { return LastVillainPosition( Positions.CO | Positions.BTN ); } }
		public StatBuilder VillainOnBlinds { [MethodImpl( MethodImplOptions.NoInlining )] get { return LastVillainPosition( Positions.SB | Positions.BB ); } }
		public StatBuilder PlayerOnMP1 { [MethodImpl( MethodImplOptions.NoInlining )] get { return PlayerPosition( Positions.MP1 ); } }
		public StatBuilder PlayerOnMP2 { [MethodImpl( MethodImplOptions.NoInlining )] get { return PlayerPosition( Positions.MP2 ); } }
		public StatBuilder PlayerOnCO { [MethodImpl( MethodImplOptions.NoInlining )] get { return PlayerPosition( Positions.CO ); } }
		public StatBuilder PlayerOnEP { [MethodImpl( MethodImplOptions.NoInlining )] get { return PlayerPosition( Positions.UTG | Positions.UTG1 | Positions.UTG2 | Positions.MP | Positions.MP1 | Positions.MP2 ); } }
		public StatBuilder PlayerOnBTN { [MethodImpl( MethodImplOptions.NoInlining )] get { return PlayerPosition( Positions.BTN ); } }
		public StatBuilder PlayerOnSB { [MethodImpl( MethodImplOptions.NoInlining )] get { return PlayerPosition( Positions.SB ); } }
		public StatBuilder PlayerOnBB { [MethodImpl( MethodImplOptions.NoInlining )] get { return PlayerPosition( Positions.BB ); } }
		public StatBuilder PlayerOnBlinds { [MethodImpl( MethodImplOptions.NoInlining )] get { return PlayerPosition( Positions.SB | Positions.BB ); } }


		[MethodImpl( MethodImplOptions.NoInlining )]
		public StatBuilder PlayerPosition( Positions pos )
		{
			// The player's position is stored once as a hand option, with the flag value cast to
			// double.
			filter.HandOptions.AddOrSet( HandOptionParameters.PlayersPosition, (double)pos );
			// Widens every player action to all ten listed positions, so per-action positions left
			// from earlier steps no longer narrow the match beyond the hand option.
			filter.GetAllPlayerActions().ForEach( x => x.Positions = Positions.UTG | Positions.UTG1 | Positions.UTG2 | Positions.MP | Positions.MP1 | Positions.MP2 | Positions.CO | Positions.BTN | Positions.SB | Positions.BB );
			// The name combines the new player positions with the villain positions already in the
			// filter.
			AutoName(PackageNameHelper.SetPositionsVsPositions(pos, filter.VillainsPositions(), filter.Name));
			return this;

        }


        [MethodImpl( MethodImplOptions.NoInlining )]
		public StatBuilder FirstVillainPosition( Positions pos )
		{
			// Reads the existing preflop options and, in each row, sets positions on the last
			// action flagged as a villain's; rows without one are left alone.
			filter.GetStreetOptions( Streets.Preflop ).ActionRows.ForEach( row => {
				ActionInFilter action = row.Actions.LastOrDefault( a => a.IsVillainsAction );
				if (action == null)
				{
					return;
				}
				action.Positions = pos;
			} );
			AutoName(PackageNameHelper.SetPositionsVsPositions(filter.PlayersPositions(), pos, filter.Name));
			return this;
		}


		[MethodImpl( MethodImplOptions.NoInlining )]
		public StatBuilder LastVillainPosition( Positions pos )
		{
			// Always works on preflop rows, whatever currentStreet is, and only the last villain
			// action in each row is changed.
			filter.GetOrCreateStreetOptions(Streets.Preflop).ActionRows.ForEach(row => {
				ActionInFilter action = row.Actions.LastOrDefault( a => a.IsVillainsAction );
				if (action == null)
					return;
				action.Positions = pos;
			} );
			// The name pairs the filter's current player positions with the new villain positions.
			AutoName(PackageNameHelper.SetPositionsVsPositions(filter.PlayersPositions(), pos, filter.Name));
			return this;
		}


		[MethodImpl( MethodImplOptions.NoInlining )]
		public StatBuilder ThrowIfAutoNaming(string reason = null)
		{
			// Used by Or; the reason text is appended to the exception message.
			if (autoNameing)
				throw new InvalidOperationException("Autonaming can't be enabled. reason=" + reason);
			return this;
		}


		[MethodImpl( MethodImplOptions.NoInlining )]
		public StatBuilder AutoNameAction( ActionTypes type )
		{
			// Rewrites the name with the action type appended, subject to the autonaming switch.
			return AutoName( PackageNameHelper.AddAction( filter.Name, type ) );
		}


		[MethodImpl( MethodImplOptions.NoInlining )]
		public StatBuilder AutoName(string name)
		{
			// When autonaming is off the computed name is discarded and the filter keeps its name.
			if (autoNameing)
				filter.Name = name;
			return this;
		}


		/// <summary>
		/// Goes through Name, so the suffix is applied even with autonaming off.
		/// </summary>
		public StatBuilder Bluff { [MethodImpl( MethodImplOptions.NoInlining )] get { return Suffix( "Bluff" ); } }


		[MethodImpl( MethodImplOptions.NoInlining )]
		public StatBuilder Suffix( string suffix )
		{
			// A space is prepended, so Suffix("Bluff") passes " Bluff" to the helper.
			return Name( PackageNameHelper.AddSuffix( filter.Name, " " + suffix ) );
		}


		public StatBuilder DisableAutoNameing { [MethodImpl( MethodImplOptions.NoInlining )] get { autoNameing = false; return this; } }
		public StatBuilder EnableAutoNameing { [MethodImpl( MethodImplOptions.NoInlining )] get { autoNameing = true; return this; } }
		[MethodImpl( MethodImplOptions.NoInlining )]
		public StatBuilder Parameter( string par )
		{
			// Like Suffix, this renames unconditionally, independent of autonaming.
			return Name(PackageNameHelper.AddParameter(filter.Name, par));
		}


		[MethodImpl( MethodImplOptions.NoInlining )]
		public StatBuilder Name(string name)
		{
			filter.Name = name;
			return this;
		}


		[MethodImpl( MethodImplOptions.NoInlining )]
		public StatBuilder To(string name, bool enableAutoNaming = false)
		{
			// The default argument turns autonaming off, so To(name) alone disables it.
			autoNameing = enableAutoNaming;
			filter.Name = name;
			return this;
		}


		[MethodImpl( MethodImplOptions.NoInlining )]
		public StatBuilder ChangeName( Func<string, string> func )
		{
			// The function receives the current name, which may be null on an unnamed builder.
			filter.Name = func(filter.Name);
			return this;
		}


		[MethodImpl( MethodImplOptions.NoInlining )]
		public StatBuilder Change( Action<Filter> action )
		{
			// Autonaming is switched off before the edit and stays off afterwards, so later action
			// members no longer rename.
			autoNameing = false;
			action( filter );
			return this;
		}


		[MethodImpl( MethodImplOptions.NoInlining )]
		public StatBuilder Id( int id )
		{
            // Needs an action in the chain first; the id is set only on the most recent action.
            if (currentAction == null)
                throw new InvalidOperationException("Can't set playerId to undefined action");
            currentAction.PlayerId = id;
			return this;
		}


		[MethodImpl( MethodImplOptions.NoInlining )]
		public StatBuilder WithHandOptions(HandOptionParameters par, double value)
		{
			// Hand-level options apply to the whole filter, not to the current action, so no
			// action is required.
			filter.HandOptions.AddOrSet( par, value );
			return this;
		}


		[MethodImpl( MethodImplOptions.NoInlining )]
        public StatBuilder With( ActionParameters par, double value = 1 )
		{
            if (currentAction == null)
                throw new InvalidOperationException("Can't set parameter to undefined action");
            currentAction.SetPar(par, value);
			return this;
		}


        [MethodImpl( MethodImplOptions.NoInlining )]
        public StatBuilder Remove( ActionParameters par )
        {
            // Used by IsFish and IsReg to drop the opposing flag from the current action.
            currentAction.RemovePar(par);
            return this;
        }


		[MethodImpl( MethodImplOptions.NoInlining )]
		public StatBuilder PotMin( double left )
		{
			// No upper limit: the range runs from left to positive infinity.
			return Pot(left, double.PositiveInfinity);
		}


		[MethodImpl( MethodImplOptions.NoInlining )]
		public StatBuilder Pot( double left, double right )
		{
			// Creates the current street's options and details if needed, then replaces any
			// earlier pot range.
			filter.GetOrCreateStreetOptions( currentStreet ).GetOrCreateStreetDetails().InitialPotRange = new Common.Range( left, right );
			return this;
		}


		[MethodImpl( MethodImplOptions.NoInlining )]
		public StatBuilder BetSizing( double left, double right, Func<Filter, IEnumerable<ActionInFilter>> getActions)
		{
			// The selector picks which actions get the sizing, e.g. f => f.GetAllPlayerActions()
			// would target only player actions.
			foreach (ActionInFilter action in getActions( filter ))
				action.SetBetSizing( left, right );
			// The name is tagged even if the selector returned no actions.
			return BetSizingParameter( left, right );
		}


		[MethodImpl( MethodImplOptions.NoInlining )]
		public StatBuilder BetSizingParameter( double left, double right )
		{
			// Formats the bounds with the current culture, so BetSizingParameter(2, 3) adds
			// "2-3bb" and 2.5 and 3 add "2.5-3bb" under a culture that uses a dot.
			return Parameter($"{left}-{right}bb");
		}


		[MethodImpl( MethodImplOptions.NoInlining )]
		public StatBuilder Raised1stTo3Bet()
		{
            // The template is looked up by name first and only built from the chain below when the
            // repository has none.
            var name = "Did 3Bet & Faced Call";
            // This local filter shadows the builder's field; only the template's preflop rows are
            // taken from it.
            var filter = Workflow.Get<Repository<Filter>>().GetByName(name);
            if (filter == null)
            {
                filter = Filter.Create(name).VillainRaises.Id(1).FirstRaiseOnStreet.PlayerRaises.VillainCalls.EffStackAmongVpipMin(75).Id(1).LastNonFoldAction.Or.VillainRaises.Id(1).FirstRaiseOnStreet.PlayerRaises.Stack(25, 75).VillainCalls.Id(1).LastNonFoldAction
                    .Build();
            }
            // Only the preflop rows are borrowed; the builder's other streets and hand options
            // stay as they are.
            var to3BetActionRows = filter.GetStreetOptions(Streets.Preflop).ActionRows;
			// The rename runs before Change, since Change turns autonaming off but does not touch
			// the name itself.
			return ChangeName(x => x.Replace("Raised 1st", "Did 3Bet"))
				.Change(f => f.GetStreetOptions(Streets.Preflop).ActionRows = to3BetActionRows.CloneByProto());
		}


		[MethodImpl( MethodImplOptions.NoInlining )]
		public StatBuilder CallRaiseToCall3Bet()
		{
            var name = "Called 3Bet";
            // Same lookup-then-build pattern as Raised1stTo3Bet, keyed by the "Called 3Bet" name.
            var filter = Workflow.Get<Repository<Filter>>().GetByName(name);
            if (filter == null)
            {
                filter = Filter.Create(name).PlayerRaises.FirstRaiseOnStreet.VillainRaises.PlayerCalls.EffStackAmongVpipMin(75).LastNonFoldAction.Or.PlayerRaises.Stack(25, 75).FirstRaiseOnStreet.VillainRaises.PlayerCalls.LastNonFoldAction
                    .Build();
            }
            var call3BetActionRows = filter.GetStreetOptions(Streets.Preflop).ActionRows;
			// Only the "Called Raise" part of the name is replaced; a name without it is left
			// unchanged.
			return ChangeName(x => x.Replace("Called Raise", "Called 3Bet"))
				.Change(f => f.GetStreetOptions(Streets.Preflop).ActionRows = call3BetActionRows.CloneByProto());
		}


		[MethodImpl( MethodImplOptions.NoInlining )]
		public StatBuilder Call3BetToCallRaise()
		{
            // No repository lookup here, unlike the two methods above; the template chain is built
            // on every call.
            var callRaiseActionRows = Filter.Create("Called Raise").PlayerRaises.FirstRaiseOnStreet.VillainCalls.EffStackAmongVpipMin(75).LastNonFoldAction.Or.PlayerRaises.Stack(25, 75).FirstRaiseOnStreet.VillainCalls.LastNonFoldAction
                .Build()
                .GetStreetOptions(Streets.Preflop).ActionRows;
			// Mirrors CallRaiseToCall3Bet in reverse, swapping "Called 3Bet" back to "Called
			// Raise" and restoring those preflop rows.
			return ChangeName(x => x.Replace("Called 3Bet", "Called Raise"))
				.Change(f => f.GetStreetOptions(Streets.Preflop).ActionRows = callRaiseActionRows.CloneByProto());
		}


		[MethodImpl( MethodImplOptions.NoInlining )]
		public Filter Compile()
		{
			// Compile accepts an unnamed filter and stores nothing; only the name's parameters are
			// sorted.
			if (filter.Name != null)
				filter.Name = PackageNameHelper.SortParameters(filter.Name);
			return filter;
		}


		[MethodImpl( MethodImplOptions.NoInlining )]
		public Filter Build()
		{
			// A stored filter must be named, so Build fails here where Compile would succeed.
			if (filter.Name == null)
				throw new InvalidOperationException("Filter name is not defined");
			filter.Name = PackageNameHelper.SortParameters(filter.Name);
			// An Id of 0 marks a filter not yet stored: it gets a generated id and is created
			// through the factory, while a filter that already has an id is saved instead.
			if (filter.Id == 0)
			{
				filter.Id = IdHelper.GenerateUniqueId();
				Workflow.Get<Factory<Filter>>().CreateObject( filter );
			}
			else
			{
				filter.SaveEntity();
			}
			return filter;
		}
	}
}
