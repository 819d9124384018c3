/*
 * Implements a forward-moving cursor over one string, which parsers use to pull numbers, words,
 * dates, cards, player names and currency symbols out of a hand-history line. Index is the shared
 * state. Most reading methods start at Index, move it past what they consumed, and return the
 * reader so calls can chain, for example SkipAfter followed by ReadInt. On and Contains jump past
 * a match, run a callback from there, then put Index back, so a lookahead leaves the main read
 * where it was. The Read* setters near the end store their results in the HandParseResult given to
 * the constructor, so that object must be non-null for them.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Text;
using Common;
using ZenreVex.Poker;

namespace ZenreVex.ParseAndProcess.Parsers {
    /// <summary>
    /// Index runs from 0 to Stroke.Length, and Stroke.Length means the end, where HasCurrent is
    /// false. Skip, SkipTo, MoveBack and direct writes can set Index outside this range, and a
    /// later Current read then throws.
    /// </summary>
    public class StringReader {
        public readonly string Stroke;
        /// <summary>
        /// Public and mutable: callbacks and callers may reposition it freely, and every read
        /// starts from wherever it was left.
        /// </summary>
        public int Index;
        /// <summary>
        /// May be null, but then every method that assigns into it throws a NullReferenceException.
        /// </summary>
        public readonly HandParseResult HandParseResult;

        public StringReader(string stroke, HandParseResult handParseResult = null) {
            Stroke = stroke;
            HandParseResult = handParseResult;
        }

        /// <summary>
        /// Has no bounds check, so it throws IndexOutOfRangeException at the end; check HasCurrent
        /// first.
        /// </summary>
        public char Current {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => Stroke[Index];
        }

        public bool HasCurrent {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => Stroke.Length > Index;
        }

        /// <summary>
        /// NextChar, NextNext and NextNextNext read Index+1 to Index+3 unchecked;
        /// ReadLongFromCurrent pairs each one with its Has property before reading.
        /// </summary>
        public char NextChar {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => Stroke[Index + 1];
        }

        public bool HasNext {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => Stroke.Length > Index + 1;
        }

        public bool HasNextNext {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => Stroke.Length > Index + 2;
        }

        public char NextNext {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => Stroke[Index + 2];
        }

        public bool HasNextNextNext {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => Stroke.Length > Index + 3;
        }

        public char NextNextNext {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => Stroke[Index + 3];
        }

        public bool HasPrevious {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => Index > 0;
        }

        /// <summary>
        /// Throws at Index 0; check HasPrevious first.
        /// </summary>
        public char Previous {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get => Stroke[Index - 1];
        }

        /// <summary>
        /// Runs action with Index just past the next c at or after the cursor, then restores Index,
        /// so any moves the action makes are discarded. If c is absent, the action never runs.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public StringReader On(char c, Action<StringReader> action) {
            int lastIndex = Stroke.IndexOf(c, Index);
            if (lastIndex != -1) {
                int tempIndex = Index;
                Index = lastIndex + 1;
                action(this);
                // Restoring here is what lets several On calls chain, each searching from the same
                // starting point.
                Index = tempIndex;
            }

            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Contains(string substring, Action<StringReader> action) {
            int lastIndex = Stroke.IndexOf(substring, Index, StringComparison.Ordinal);
            if (lastIndex != -1) {
                int tempIndex = Index;
                // The cursor lands after the whole match: for "Seat " found at 4, Index becomes 9.
                Index = lastIndex + substring.Length;
                action(this);
                Index = tempIndex;
                return true;
            }

            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public StringReader On(string substring, Action<StringReader> action) {
            int lastIndex = Stroke.IndexOf(substring, Index, StringComparison.Ordinal);
            if (lastIndex != -1) {
                int tempIndex = Index;
                Index = lastIndex + substring.Length;
                action(this);
                Index = tempIndex;
            }

            return this;
        }

        /// <summary>
        /// Limits the search to maxLength chars from Index; String.IndexOf with a count throws if
        /// Index + maxLength passes the end of Stroke.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public StringReader On(string substring, Action<StringReader> action, int maxLength) {
            int lastIndex = Stroke.IndexOf(substring, Index, maxLength, StringComparison.Ordinal);
            if (lastIndex != -1) {
                int tempIndex = Index;
                Index = lastIndex + substring.Length;
                action(this);
                Index = tempIndex;
            }

            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public StringReader ReturnOnStart() {
            Index = 0;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public StringReader Skip(int count) {
            Index += count;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public StringReader SkipTo(int index) {
            Index = index;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public StringReader SkipToEnd() {
            Index = Stroke.Length;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public StringReader MoveBack(int count) {
            Index -= count;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public StringReader SkipAfter(char c) {
            if (HasCurrent) {
                int lastIndex = Stroke.IndexOf(c, Index);
                Index = lastIndex == -1 ? Stroke.Length : lastIndex + 1;
            }

            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public StringReader SkipAfter(string s) {
            if (HasCurrent) {
                int lastIndex = Stroke.IndexOf(s, Index, StringComparison.Ordinal);
                Index = lastIndex == -1 ? Stroke.Length : lastIndex + s.Length;
            }

            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public StringReader SkipUntilDigit() {
            while (true) {
                if (HasCurrent && Current.IsDigit()) {
                    break;
                }

                if (!ReadNext()) {
                    break;
                }
            }

            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public StringReader SkipUntiNonZeroDigit() {
            while (true) {
                if (!HasCurrent || Current.IsNonZeroDigit()) {
                    break;
                }

                if (!ReadNext()) {
                    break;
                }
            }

            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public StringReader SkipSpaces() {
            while (true) {
                if (!HasCurrent || Current != ' ') {
                    break;
                }

                if (!ReadNext()) {
                    break;
                }
            }

            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public StringReader ReadInt(Action<int> onReaded) {
            onReaded((int) ReadInt());
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public StringReader ReadLong(Action<long> onReaded) {
            onReaded((long) ReadLong());
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public StringReader ReadInt(out int? res) {
            res = ReadInt();
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int? ReadInt() {
            return SkipUntilDigit().ReadIntFromCurrent();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public long? ReadLong() {
            return SkipUntilDigit().ReadLongFromCurrent();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public int? ReadIntFromCurrent(bool skipZeros = true) {
            long? rez = ReadLongFromCurrent(skipZeros);
            return rez == null ? (int?) null : (int) rez.Value;
        }

        /// <summary>
        /// Reads a run of digits with optional thousands commas and stops on the first char that
        /// ends the number. Returns null when the cursor is not on a digit or comma.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public long? ReadLongFromCurrent(bool skipZeros = true) {
            long? rez = null;
            while (HasCurrent && Current.IsDigitOrComma()) {
                if (Current == ',') {
                    // A comma is skipped only when three digits follow it: "1,234" gives 1234.
                    // With "12,5" reading stops at 12 and leaves the cursor on the comma, which
                    // ReadDoubleFromCurrent then takes as a decimal separator.
                    if (HasNext && NextChar.IsDigit() && HasNextNext && NextNext.IsDigit() && HasNextNextNext
                        && NextNextNext.IsDigit()) {
                        ReadNext();
                    } else {
                        break;
                    }
                }

                // Each digit shifts the total: "407" goes 4, 40, 407.
                rez = (rez ?? 0) * 10 + (long) Char.GetNumericValue(Current);
                ReadNext();
                // Reading leading zeros: with skipZeros, "007" keeps going past both zeros and
                // gives 7. Without it, "05" returns 0 after one char with the cursor on '5', which
                // is how ReadDoubleFromCurrent counts zeros in a fraction. A lone "0" gives 0
                // either way.
                if (rez == 0 && (!skipZeros || !HasCurrent || !Current.IsDigit())) {
                    return 0;
                }
            }

            return rez;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public StringReader ReadUntil(char endChar, out string res) {
            res = ReadUntil(endChar);
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public StringReader ReadUntil(char endChar, Action<string> onReaded) {
            onReaded(ReadUntil(endChar));
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string ReadUntil(char endChar) {
            if (HasCurrent) {
                while (true) {
                    if (endChar == Current) {
                        break;
                    }

                    // One search from the cursor settles the found case; the ReadNext loop below
                    // runs only when endChar is missing, and walks Index to the end.
                    int lastIndex = Stroke.IndexOf(endChar, Index);
                    if (lastIndex != -1) {
                        string res1 = Stroke.Substring(Index, lastIndex - Index);
                        Index += res1.Length;
                        return res1;
                    }

                    if (!ReadNext()) {
                        break;
                    }
                }
            }

            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string ReadWord() {
            if (HasCurrent && Current != ' ') {
                while (true) {
                    int lastIndex = Stroke.IndexOf(' ', Index);
                    string res =
                        Stroke.Substring(Index, lastIndex != -1 ? lastIndex - Index : Stroke.Length - Index);
                    Index += res.Length;
                    return res;
                }
            }

            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public StringReader ReadUntil(Func<StringReader, bool> toBreak, Action<string> onReaded) {
            onReaded(ReadUntil(toBreak));
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string ReadUntil(Func<StringReader, bool> toBreak) {
            if (HasCurrent && !toBreak(this)) {
                StringBuilder stringBuilder = new StringBuilder();
                do {
                    stringBuilder.Append(Current);
                    if (!ReadNext()) {
                        return null;
                    }
                } while (!toBreak(this));

                return stringBuilder.ToString();
            }

            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public StringReader ReadUntil(int index, Action<string> onReaded) {
            onReaded(ReadUntil(index));
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string ReadUntil(int index) {
            if (HasNext && index > Index) {
                string res = Stroke.Substring(Index, index - Index);
                Index = index;
                return res;
            }

            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public StringReader ReadDouble(Action<double> onReaded) {
            onReaded(ReadDouble());
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public double ReadDouble() {
            return SkipUntilDigit().ReadDoubleFromCurrent();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public double ReadDoubleFromCurrent(bool skipOne) {
            if (skipOne) {
                Index++;
            }

            return ReadDoubleFromCurrent();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public double ReadDoubleFromCurrent() {
            if (HasCurrent) {
                // Thousands commas are absorbed here: "1,234.5" gives 1234, and then .5 as the
                // fraction.
                int intPart = ReadIntFromCurrent().Value;
                int zeroes = 0;
                // Either '.' or ',' counts as the decimal separator, but only when a digit
                // follows. "7." stays 7 and leaves the cursor on the dot.
                if (HasCurrent && Current.IsPointOrComma() && HasNext && NextChar.IsDigit()) {
                    // Skip(1) steps over the separator. skipZeros false makes a leading "0" return
                    // at once, so the loop below can count it.
                    int fracPart = Skip(1).ReadIntFromCurrent(false).Value;
                    while (fracPart == 0 && HasCurrent && Current.IsDigit()) {
                        zeroes++;
                        fracPart = ReadIntFromCurrent(false).Value;
                    }

                    if (fracPart != 0) {
                        // Worked example: "12.05" gives intPart 12, then fracPart reads "0" and
                        // stops, counts one zero, and the second read gives 5; 5 / 10^(floor(log10
                        // 5) + 1 + 1) = 5 / 100 = 0.05, so 12.05. With "12.5", fracPart 5 gives 5
                        // / 10 = 12.5. Each leading zero of the fraction is counted, so
                        // "1.005" gives 5 / 10^3 = 0.005, so 1.005.
                        return intPart + fracPart / Math.Pow(10, Math.Floor(Math.Log10(fracPart) + 1 + zeroes));
                    }
                }

                return intPart;
            }

            return 0;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool ContainsNext(string s, int maxCharsToCheck) {
            return Stroke.IndexOf(s, Index, Math.Min(maxCharsToCheck, Stroke.Length - Index), StringComparison.Ordinal) != -1;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool ContainsNext(string s) {
            return Stroke.IndexOf(s, Index, StringComparison.Ordinal) != -1;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool ContainsNext(char c) {
            return Stroke.IndexOf(c, Index) != -1;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Next(string s) {
            if (HasCurrent && s.Length + Index <= Stroke.Length) {
                for (int c = 0; c < s.Length; c++) {
                    if (Stroke[Index + c] != s[c]) {
                        return false;
                    }
                }

                return true;
            }

            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool Next(char c) {
            return HasCurrent && Current == c;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public string ReadNext(int count) {
            if (HasCurrent) {
                string res = Stroke.Substring(Index, Math.Min(Stroke.Length - Index, count));
                Index += res.Length;
                return res;
            }

            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool ReadNext() {
            if (Stroke.Length > Index) {
                Index++;
                return Stroke.Length != Index;
            }

            return false;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public StringReader ReadDateTime(string format, Action<DateTime?> onReaded) {
            onReaded(ReadDateTime(format));
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public DateTime? ReadDateTime(string format = "yyyy/MM/dd H:mm:ss") {
            // For formats up to 19 chars, the text is whatever precedes the first ':' plus the
            // next six chars, the ":mm:ss" tail. This lets the hour have one or two digits. Longer
            // formats take exactly format.Length chars. If there is no colon, ReadUntil returns
            // null, and the concatenation treats it as empty.
            string s = format.Length <= 19 ? SkipSpaces().ReadUntil(':') + ReadNext(6) : SkipSpaces().ReadNext(format.Length);
            if (DateTime.TryParseExact(s, format, CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime date)) {
                return date;
            }

            // Retries with one more char in case the first slice fell one short, which consumes
            // that char whether or not the retry parses.
            if (DateTime.TryParseExact(s + ReadNext(1), format, CultureInfo.InvariantCulture, DateTimeStyles.None, out date)) {
                return date;
            }

            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PlayerParsedData ReadPlayer(List<PlayerParsedData> playersSorted) {
            foreach (PlayerParsedData playerParsedData in playersSorted) {
                if (Next(playerParsedData.Nickname)) {
                    Skip(playerParsedData.Nickname.Length);
                    return playerParsedData;
                }
            }

            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Card ReadCard() {
            if (HasCurrent && HasNext && Card.TryParse(Current, NextChar, out Card card)) {
                Index += 2;
                return card;
            }

            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Card ReadCardTenAsDigit() {
            Card card;
            // A ten written as "10" is read with 'T' as rank and the suit after the '0', and the
            // cursor moves three chars, past the suit char. No bounds checks are
            // made here.
            if (Current == '1') {
                if (Card.TryParse('T', NextNext, out card)) {
                    Index += 3;
                    return card;
                }

                // A '1' that fails as a ten returns null and is not retried as a two-char card.
                return null;
            }

            if (Card.TryParse(Current, NextChar, out card)) {
                Index += 2;
                return card;
            }

            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public StringReader ReadGameNumber() {
            HandParseResult.GameNumber = (long) ReadLong();
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public StringReader ReadDatePlayed(string format = "yyyy/MM/dd H:mm:ss") {
            HandParseResult.DatePlayed = ReadDateTime(format);
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public StringReader ReadButtonSeatNumber() {
            HandParseResult.ButtonSeatNmb = ReadInt();
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public StringReader ReadTableNameUntil(char c) {
            HandParseResult.TableName = ReadUntil(c).TrimEnd();
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public StringReader ReadTableNameAfter(char c) {
            HandParseResult.TableName = ReadUntil(c) + c;
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public StringReader ReadTableSize() {
            HandParseResult.TableSize = ReadInt();
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public StringReader ReadTableSizeAfter(char c) {
            // Reads the first number after the next c; if c is absent, SkipAfter goes to the end
            // and the size is null.
            HandParseResult.TableSize = SkipAfter(c).ReadInt();
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public StringReader ReadTableNumber() {
            HandParseResult.TableNumber = ReadInt();
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public StringReader ReadTableNumberCurrent() {
            // Reads only at the cursor, without skipping to a digit, so a cursor on any char that
            // is neither digit nor comma gives null.
            HandParseResult.TableNumber = ReadIntFromCurrent();
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public StringReader ReadRakeAfter(char c) {
            // Rake is 0 when c is absent or no digit follows, because ReadDouble returns 0 at the
            // end.
            HandParseResult.Rake = SkipAfter(c).ReadDouble();
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public StringReader ReadRakeAfter(string s) {
            HandParseResult.Rake = SkipAfter(s).ReadDouble();
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public StringReader ReadBuyin() {
            // TournamentInfo must be non-null as well.
            HandParseResult.TournamentInfo.BuyIn = ReadDouble();
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public override string ToString() {
            return Stroke.Insert(Index, "*");
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public StringReader ReadTournamentId() {
            HandParseResult.TournamentInfo.TournamentId = ReadInt();
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public StringReader ReadTournamentRake() {
            HandParseResult.TournamentInfo.Rake = ReadDouble();
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public StringReader ReadTournamentCurrency() {
            HandParseResult.TournamentInfo.Currency = ReadCurrencyFromStart();
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public StringReader ReadAnte() {
            HandParseResult.Ante = ReadDouble();
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public StringReader ReadSBAmount() {
            HandParseResult.SBAmount = ReadDouble();
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public StringReader ReadBBAmount() {
            HandParseResult.BBAmount = ReadDouble();
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public StringReader ReadCurrency() {
            HandParseResult.Currency = ReadCurrencyFromStart();
            return this;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public Currencies? ReadCurrencyFromStart() {
            if (Current == '$') {
                ReadNext();
                return Currencies.Dollar;
            }

            if (Current == '€') {
                ReadNext();
                return Currencies.Euro;
            }

            if (Current == '£') {
                ReadNext();
                return Currencies.Pound;
            }

            return null;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public PlayerParsedData ReadHeroPlayer(List<PlayerParsedData> playersSorted) {
            PlayerParsedData player = ReadPlayer(playersSorted);
            player.IsHero = true;
            HandParseResult.HeroName = player.Nickname;
            return player;
        }
    }
}
