/*
 * An enum of rooms where each member carries attributes read elsewhere through the Common and Hud
 * namespaces: a display Name, an Abbreviation, and optionally a window ClassName, Supported,
 * SideSoftware entries or an HhConverters choice. Every member has an explicit value, so
 * reordering declarations changes no value. Abbreviations are all distinct, while some Name
 * strings differ from their identifiers. ANY is -1 and Unrecognized is 0.
 */
using ZenreVex.Common;
using ZenreVex.Hud;

namespace ZenreVex.Poker
{
    /// <summary>
    /// Enumeration of poker sites/rooms.
    /// </summary>
    public enum Rooms
	{
		/// <summary>
		/// Zero is default(Rooms), so an unset field reads as this member; it is marked Supported,
		/// so a support check alone can't tell an unknown room from a known one.
		/// </summary>
		[ClassName("Unrecognized")]
		[Name("Unrecognized")]
		[Supported]
		[Abbreviation("Unrecognized")]
		Unrecognized = 0,
		/// <summary>
		/// Every room at once, for a choice that may name one room or all of them.
		/// </summary>
		[Name("Any")]
		[Abbreviation("ANY")]
		ANY = -1,
		/// <summary>
		/// Value 10 but declared before lower values. It carries three side-software entries, the
		/// most of any member.
		/// </summary>
		[ClassName("PokerStarsTableFrameClass")]
		[Abbreviation("PS")]
		[Name("PokerStars")]
		[SideSoftware(SideSoftware.StarsHelper, SideSoftware.SessionLord, SideSoftware.StarsCaption)]
		[Supported]
		PokerStars = 10,
		/// <summary>
		/// Shares window class "#32770" with the member declared two below, so class name alone
		/// cannot single out one room.
		/// </summary>
		[Supported]
		[SideSoftware(SideSoftware.PacificCaption, SideSoftware.PacificCaption2)]
		[Name("Pacific")]
		[Abbreviation("PAC")]
		[ClassName("#32770")]
		Pacific = 14,
		/// <summary>
		/// Value 13, just below the member above at 14: values don't follow declaration order.
		/// </summary>
		[Supported]
		[ClassName("PTIODEVICE")]
		[Abbreviation("IP")]
		[Name("IPoker")]
		[SideSoftware(SideSoftware.IPokerTools)]
		IPoker = 13,
	    /// <summary>
	    /// Second member with class "#32770", so any lookup by class name finds two candidates.
	    /// </summary>
	    [Supported]
	    [ClassName("#32770")]
		[Name("PartyPoker")]
	    [SideSoftware(SideSoftware.PartyCaption)]
	    [Abbreviation("PP")]
        PartyPoker = 11,
        /// <summary>
        /// Its Name string is shorter than the identifier, so Name text and enum names are not
        /// interchangeable.
        /// </summary>
        [SideSoftware(SideSoftware.WPNTools)]
        [Supported]
		[Name("Winning")]
		[ClassName("ATL:099AACD8")]
		[Abbreviation("WPN")]
		WinningPokerNetwork = 15,
		/// <summary>
		/// Last member marked Supported; it has a window class but no side-software entry.
		/// </summary>
		[Abbreviation("WNX")]
		[Supported]
		[Name("Winamax")]
		[ClassName("ApolloRuntimeContentWindow")]
		Winamax = 9,
		/// <summary>
		/// This member and every one declared after it carry the PlanetConverter attribute and none
		/// is marked Supported. Only this one also lists side software.
		/// </summary>
		[Name("Microgaming")]
		[Abbreviation("MGN")]
		[SideSoftware(SideSoftware.MPNTools)]
		[HhConverters(HhConverters.PlanetConverter)]
		Microgaming = 7,
		/// <summary>
		/// Value 1, the lowest positive value in the enum.
		/// </summary>
		[HhConverters(HhConverters.PlanetConverter)]
		[Abbreviation("BAAZI")]
		[Name("Baazi")]
		Baazi = 1,
		[HhConverters(HhConverters.PlanetConverter)]
		[Abbreviation("CR")]
		[Name("CheckRaise")]
		CheckRaise = 2,
		[Name("Dollaro")]
		[Abbreviation("DBG")]
		[HhConverters(HhConverters.PlanetConverter)]
		Dollaro = 12,
		[HhConverters(HhConverters.PlanetConverter)]
		[Name("BetSense")]
		[Abbreviation("BETS")]
		BetSense = 3,
		[HhConverters(HhConverters.PlanetConverter)]
		[Name("MonkeyBet")]
		[Abbreviation("MONB")]
		MonkeyBet = 4,
		[HhConverters(HhConverters.PlanetConverter)]
		[Name("Fulpot")]
		[Abbreviation("FP")]
		Fulpot = 5,
		/// <summary>
		/// Name contains a space and Abbreviation is just two letters, both unlike the identifier.
		/// </summary>
		[HhConverters(HhConverters.PlanetConverter)]
		[Name("GG Network")]
		[Abbreviation("GG")]
		GGNet = 16,
		[Abbreviation("ENET")]
		[Name("Enet Poker")]
		[HhConverters(HhConverters.PlanetConverter)]
		EnetPoker = 17,
		[HhConverters(HhConverters.PlanetConverter)]
		[Abbreviation("KLAS")]
		[Name("Klas Poker")]
		KlasPoker = 18,
		[HhConverters(HhConverters.PlanetConverter)]
		[Abbreviation("PW")]
		[Name("Poker World")]
		PokerWorld = 19,
		[Name("Ourgame")]
		[Abbreviation("OG")]
		[HhConverters(HhConverters.PlanetConverter)]
		Ourgame = 20,
		[Name("BetOnline")]
		[HhConverters(HhConverters.PlanetConverter)]
		[Abbreviation("BON")]
		BetOnline = 21,
		/// <summary>
		/// Name keeps the dot that the identifier drops, since C# identifiers cannot contain one.
		/// </summary>
		[Name("BIGBET.GE")]
		[HhConverters(HhConverters.PlanetConverter)]
		[Abbreviation("BBET")]
		BIGBETGE = 22,
		[Abbreviation("BLFON")]
		[HhConverters(HhConverters.PlanetConverter)]
		[Name("BluffOnline")]
		BluffOnline = 23,
		[Name("BluffDaddy")]
		[HhConverters(HhConverters.PlanetConverter)]
		[Abbreviation("BDAD")]
		BluffDaddy = 24,
		[Name("Colombia Poker Live")]
		[HhConverters(HhConverters.PlanetConverter)]
		[Abbreviation("CLMB")]
		ColombiaPokerLive = 25,
		[Name("Europe-bet.com")]
		[Abbreviation("EUB")]
		[HhConverters(HhConverters.PlanetConverter)]
		EuropeBetCom = 26,
		[Name("FTR Poker")]
		[HhConverters(HhConverters.PlanetConverter)]
		[Abbreviation("FTR")]
		FTRPoker = 27,
		[HhConverters(HhConverters.PlanetConverter)]
		[Abbreviation("GDF")]
		[Name("Poker GDFPLAY")]
		PokerGDFPLAY = 28,
		[Name("Highrollers")]
		[HhConverters(HhConverters.PlanetConverter)]
		[Abbreviation("HR")]
		Highrollers = 29,
		[HhConverters(HhConverters.PlanetConverter)]
		[Name("Italy Live Poker")]
		[Abbreviation("ITL")]
		ItalyLivePoker = 30,
		[Name("Poker Mania")]
		[Abbreviation("PMAN")]
		[HhConverters(HhConverters.PlanetConverter)]
		PokerMania = 31,
		[HhConverters(HhConverters.PlanetConverter)]
		[Name("Poker MIRA")]
		[Abbreviation("MIRA")]
		PokerMIRA = 32,
		[Name("Pokerdom.com")]
		[Abbreviation("PDOM")]
		[HhConverters(HhConverters.PlanetConverter)]
		PokerDom = 33,
		[Name("Pokermatch")]
		[HhConverters(HhConverters.PlanetConverter)]
		[Abbreviation("PMTCH")]
		Pokermatch = 34,
		[HhConverters(HhConverters.PlanetConverter)]
		[Abbreviation("RA")]
		[Name("RedArgentinaDePoker")]
		RedArgentinaDePoker = 35,
		/// <summary>
		/// Name and identifier look close to the member below, but value 36, not 37, and
		/// abbreviation differ.
		/// </summary>
		[Name("SekaBET.com")]
		[Abbreviation("SBPD")]
		[HhConverters(HhConverters.PlanetConverter)]
		SekaBETCom = 36,
		/// <summary>
		/// Kept apart from the member above only by value, Name and abbreviation.
		/// </summary>
		[Abbreviation("SBR")]
		[Name("Sekabet")]
		[HhConverters(HhConverters.PlanetConverter)]
		Sekabet = 37,
		[HhConverters(HhConverters.PlanetConverter)]
		[Abbreviation("SPP")]
		[Name("SpartanPoker.com")]
		SpartanPokerCom = 38,
		[Name("SportsBetting")]
		[Abbreviation("SPG")]
		[HhConverters(HhConverters.PlanetConverter)]
		SportsBetting = 39,
		[Name("TigerGaming")]
		[HhConverters(HhConverters.PlanetConverter)]
		[Abbreviation("TG")]
		TigerGaming = 40,
		[Name("Venezuela Poker Live")]
		[HhConverters(HhConverters.PlanetConverter)]
		[Abbreviation("VZLA")]
		VenezuelaPokerLive = 41,
		[Abbreviation("XM")]
		[HhConverters(HhConverters.PlanetConverter)]
		[Name("X Master")]
		XMaster = 42,
		[HhConverters(HhConverters.PlanetConverter)]
		[Abbreviation("PG")]
		[Name("PokerGrant")]
		PokerGrant = 43,
		[Name("GrandPokerEu")]
		[HhConverters(HhConverters.PlanetConverter)]
		[Abbreviation("GPEU")]
		GrandPokerEu = 44,
		[Name("Revolutionbets")]
		[Abbreviation("RVB")]
		[HhConverters(HhConverters.PlanetConverter)]
		Revolutionbets = 45,
		[Abbreviation("VBET")]
		[HhConverters(HhConverters.PlanetConverter)]
		[Name("Vbet")]
		Vbet = 46,
		[HhConverters(HhConverters.PlanetConverter)]
		[Abbreviation("W2D")]
		[Name("Win2Day")]
		Win2Day = 47,
		/// <summary>
		/// Value 48, the largest in the enum.
		/// </summary>
		[Abbreviation("WWIN")]
		[HhConverters(HhConverters.PlanetConverter)]
		[Name("WWin")]
		WWin = 48
	}
}
