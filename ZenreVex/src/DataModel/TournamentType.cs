/*
 * Describes a kind of tournament as a value key: room, format flags, table size, buy-in, rake and
 * currency. FromTournamentInfo copies these from a TournamentInfo, and ToString renders a display
 * label of buy-in, format tags and table size. CompareTo gives an ordering that puts game type,
 * structure and size before money and room. As a result, sorted lists group similar formats
 * together.
 */
using System;
using System.Diagnostics;
using Common;
using ZenreVex.Common;
using ZenreVex.Poker;

namespace ZenreVex.DataModel
{
    public struct TournamentType : IComparable<TournamentType>
    {
        public Rooms Room;

        public bool IsMTT;

        /// <summary>
        /// Derived, not stored: true only for one specific room with three-seat tables. When true,
        /// ToString drops every other format tag.
        /// </summary>
        public bool IsSpinNGo => Room == Rooms.PartyPoker && TableSize == 3;

        public int TableSize;
        /// <summary>
        /// Buy-in without rake. When it is null, ToString shows an unknown-buy-in text and
        /// CompareTo sorts the value first.
        /// </summary>
        public double? BuyIn;
        public double? Rake;
        public Currencies Currency;

        public bool HasBounty;
        public bool IsDoubleOrNothing;
        public bool IsOmaha;
        public bool IsLimit;


        [DebuggerStepThrough]
        public static TournamentType FromTournamentInfo(TournamentInfo info)
        {
            TournamentType result;

            if (info == null)
            {
                throw new ArgumentNullException(nameof(info));
            }

            result = new TournamentType();
            result.Room = info.Room;
            // A missing MTT flag is read as false, so such tournaments are labelled and ordered as
            // STT.
            result.IsMTT = info.IsMtt ?? false;
            // Stores the rake-free part: a total of 11 with rake 1 gives 10.
            result.BuyIn = info.BuyIn - info.Rake;
            result.Rake = info.Rake;
            result.Currency = info.Currency;
            result.IsDoubleOrNothing = info.IsDoubleOrNothing;
            result.HasBounty = info.HasBounty;
            result.IsLimit = info.IsLimit;
            result.IsOmaha = info.IsOmaha;
            result.TableSize = info.TableSize;

            return result;
        }

        [DebuggerStepThrough]
        public override string ToString()
        {
            string result;

            // Starts null; C# string concatenation treats null as empty, so the appends below
            // build the label from nothing.
            result = null;
            if (BuyIn == null)
            {
                result = ZenreVex.Properties.Poker.UnknownBuyin;
            }
            else if (Currency == Currencies.Points)
            {
                // Points amounts put the abbreviation after the number and never show rake.
                result += BuyIn.Value.Rounded(2) + Currency.ToAbbreviation();
            }
            else
            {
                // Money labels show the abbreviation before the amount and add the rake only when
                // it is set and above zero. For example, BuyIn 10, Rake 1, a six-seat STT renders
                // as abbreviation, 10, +, abbreviation, 1, then STT 6max.
                result += Currency.ToAbbreviation() + BuyIn.Value.Rounded(2);
                if (Rake != null && Rake > 0)
                {
                    result += "+" + Currency.ToAbbreviation() + Rake.Value.Rounded(2);
                }
            }

            if (IsSpinNGo)
            {
                result += " SpinNGo";
            }
            else
            {
                result = result +
                         " " +
                         (IsMTT ? "MTT" : "STT");


                if (IsOmaha)
                {
                    result += " Omaha";
                }

                if (IsLimit)
                {
                    result += " LIM";
                }

                if (IsDoubleOrNothing)
                {
                    // Double-or-nothing is labelled only for one room; for any other room null is
                    // appended, which adds nothing.
                    result += Room == Rooms.PokerStars ? " Fifty50" : null;
                }

                if (HasBounty)
                {
                    result += " Knockout";
                }

                // Two seats print as HU; any other size prints as the number followed by max.
                if (TableSize == 2)
                {
                    result += " HU";
                }
                else
                {
                    result += $" {TableSize}max";
                }
            }

            return result;
        }

        /// <summary>
        /// Orders by Omaha, limit, MTT, double-or-nothing, SpinNGo, bounty, table size, buy-in,
        /// rake, currency and room, and stops at the first difference. For each flag, false sorts
        /// before true.
        /// </summary>
        [DebuggerStepThrough]
        public int CompareTo(TournamentType other)
        {
            double? num;
            double? left;
            double? right;
            int num2;

            if (this.IsOmaha != other.IsOmaha)
            {
                return this.IsOmaha.CompareTo(other.IsOmaha);
            }

            if (this.IsLimit != other.IsLimit)
            {
                return this.IsLimit.CompareTo(other.IsLimit);
            }

            if (this.IsMTT != other.IsMTT)
            {
                return this.IsMTT.CompareTo(other.IsMTT);
            }

            if (this.IsDoubleOrNothing != other.IsDoubleOrNothing)
            {
                return this.IsDoubleOrNothing.CompareTo(other.IsDoubleOrNothing);
            }

            if (this.IsSpinNGo != other.IsSpinNGo)
            {
                return this.IsSpinNGo.CompareTo(other.IsSpinNGo);
            }

            if (this.HasBounty != other.HasBounty)
            {
                return this.HasBounty.CompareTo(other.HasBounty);
            }

            if (this.TableSize != other.TableSize)
            {
                return this.TableSize.CompareTo(other.TableSize);
            }

            left = this.BuyIn;
            right = other.BuyIn;
            // True exactly when the two nullable buy-ins differ, including when one is null and
            // the other is set.
            if (!(left.GetValueOrDefault() == right.GetValueOrDefault() && left.HasValue == right.HasValue))
            {
                // A null buy-in on this side sorts first. When only the other side is null,
                // double.CompareTo(object) receives null and returns a positive value, so nulls
                // sort first either way.
                if (this.BuyIn == null)
                {
                    return -1;
                }

                num = this.BuyIn;
                return num.Value.CompareTo(other.BuyIn);
            }

            left = this.Rake;
            right = other.Rake;
            // Rake uses the same null-first rule as the buy-in.
            if (!(left.GetValueOrDefault() == right.GetValueOrDefault() && left.HasValue == right.HasValue))
            {
                if (this.Rake == null)
                {
                    return -1;
                }

                num = this.Rake;
                return num.Value.CompareTo(other.Rake);
            }

            if (this.Currency != other.Currency)
            {
                return this.Currency.CompareTo(other.Currency);
            }

            if (this.Room != other.Room)
            {
                return this.Room.CompareTo(other.Room);
            }

            // Reached only when every compared field matches; the hash codes act as the final
            // tiebreak.
            num2 = this.GetHashCode();
            return num2.CompareTo(other.GetHashCode());
        }
    }
}
