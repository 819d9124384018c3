/*
 * Matches a set of trigger strings against text fed one character at a time through Check, running
 * a trigger's action when it fully matches. Triggers are kept sorted by first character, and
 * RecalculateTriggerFirstChars mirrors them into TriggerFirstChars, MaxChar and MinEndIndex after
 * each change. Only one candidate is followed at a time: HaveToCheckFirstChars is true while
 * looking for a start, and CurrentTrigger holds the trigger being extended. A matched trigger is
 * removed, and triggers with a MaxLengthToCheck are dropped once their window from InitialIndex
 * has passed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Common;

namespace ZenreVex.ParseAndProcess
{
    public class StringTriggersSet
    {
        private char[] TriggerFirstChars;
        private bool HaveToCheckFirstChars = true;
        private StringTrigger CurrentTrigger;

        private List<StringTrigger> Triggers;

        private int MinEndIndex = int.MaxValue;  //Minimum end index for all triggers
        /// <summary>
        /// Largest first character, the last entry of the sorted TriggerFirstChars; ContainsFirst
        /// rejects anything above it at once.
        /// </summary>
        public char MaxChar;

        public bool HasTriggers => Triggers?.Count > 0;
        


        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddTriggers(List<StringTrigger> triggers)
        {
            Triggers = triggers;
            // ContainsFirst and the IndexOf lookup in Check rely on this ordering; the caller's
            // list itself is stored and later changed by removals.
            Triggers.SortBy(x => (IComparable)x.FirstChar);

            RecalculateTriggerFirstChars();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public void AddTrigger(string triggerString, int initialIndex, int? maxLengthToCheck, Action action)
        {
            if (Triggers == null)
            {
                Triggers = new List<StringTrigger>();
            }

            Triggers.Add(new StringTrigger
            {
                InitialIndex = initialIndex,
                MaxLengthToCheck = maxLengthToCheck,
                OnTrigged = action,
                TriggerString = triggerString,
            });


            Triggers.SortBy(x => (IComparable)x.FirstChar);

            RecalculateTriggerFirstChars();
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Check(char c, int currentIndex)
        {
            if (HaveToCheckFirstChars)
            {
                if (ContainsFirst(c))
                {
                    HaveToCheckFirstChars = false;

                    //Check the first char
                    CurrentTrigger = Triggers[TriggerFirstChars.IndexOf(c)];

                    // If several triggers share this first character, only the one IndexOf returns
                    // is followed, and it is removed before its action runs.
                    if (CurrentTrigger.TriggerString.Length == 1)
                    {
                        //Remove from the list
                        RemoveTrigger(CurrentTrigger);

                        CurrentTrigger.OnTrigged();
                    }
                    else
                    {
                        CurrentTrigger.HitLength = 1;
                    }
                }
                else
                {
                    CheckLength(currentIndex);
                    return;
                }
            }
            else
            {
                // HitLength is the number of characters matched so far, so it indexes the next
                // expected one. Example: trigger "abc" after 'a' and 'b' has HitLength 2 and waits
                // for 'c'.
                if (CurrentTrigger.TriggerString[CurrentTrigger.HitLength] == c)
                {
                    //Add to the list of hit chars
                    CurrentTrigger.HitLength++;

                    if (CurrentTrigger.HitLength == CurrentTrigger.TriggerString.Length)
                    {
                        //Remove from the list
                        RemoveTrigger(CurrentTrigger);

                        CurrentTrigger.OnTrigged();
                    }
                }
                else
                {
                    //Reset
                    CurrentTrigger.HitLength = 0;
                    // The mismatching character is not retried as the start of another trigger;
                    // matching resumes with the next call.
                    CurrentTrigger = null;
                    HaveToCheckFirstChars = true;
                }
            }

            CheckLength(currentIndex);
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public void RemoveTrigger(StringTrigger trigger)
        {
            Triggers.Remove(trigger);

            HaveToCheckFirstChars = true;

            RecalculateTriggerFirstChars();
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public void CheckLength(int currentIndex)
        {
            // Triggers with no MaxLengthToCheck are never removed here, since comparing with a
            // null int? gives false. Example: InitialIndex 10 and MaxLengthToCheck 5 give
            // MinEndIndex 15, and at index 15 the test 15 - 10 >= 5 removes it.
            if (currentIndex >= MinEndIndex)
            {
                int count = Triggers.RemoveAll(x => currentIndex - x.InitialIndex >= x.MaxLengthToCheck);

                if (count > 0)
                {
                    RecalculateTriggerFirstChars();
                }
            }
        }


        //если в массиве TriggerFirstChars есть искомый символ
        [MethodImpl(MethodImplOptions.NoInlining)]
        public bool ContainsFirst(char c)
        {
            if (c > MaxChar)
            {
                return false;
            }

            // The array is ascending, so the scan stops at the first larger character. Example:
            // chars a, c, f and input d pass c, then stop at f with false.
            for (int i = 0; i < TriggerFirstChars.Length; i++)
            {
                var triggerChar = TriggerFirstChars[i];

                if (c == triggerChar)
                {
                    return true;
                }
                else
                {
                    if (c < triggerChar)
                    {
                        return false;
                    }
                }
            }

            return false;
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        private void RecalculateTriggerFirstChars()
        {
            if (Triggers.Count == 0)
            {
                TriggerFirstChars = null;
                return;
            }

            TriggerFirstChars = new char[Triggers.Count];
            StringTrigger trigger;
            // Restarted on each call so the minimum reflects only the triggers still present.
            MinEndIndex = int.MaxValue;

            for (int i = 0; i < Triggers.Count; i++)
            {
                trigger = Triggers[i];

                TriggerFirstChars[i] = trigger.FirstChar;

                if (trigger.MaxLengthToCheck != null)
                {
                    if (trigger.InitialIndex + trigger.MaxLengthToCheck.Value < MinEndIndex)
                    {
                        //There is some trigger which shuold be removed faster
                        MinEndIndex = trigger.InitialIndex + trigger.MaxLengthToCheck.Value;
                    }
                }
            }


            MaxChar = TriggerFirstChars[TriggerFirstChars.Length - 1];
        }


        [MethodImpl(MethodImplOptions.NoInlining)]
        public void Reset()
        {
            HaveToCheckFirstChars = true;

            RecalculateTriggerFirstChars();

            // Clears partial progress only; triggers already removed are not brought back.
            foreach (var trigger in Triggers)
            {
                trigger.HitLength = 0;
            }
        }
    }
}
