/*
 * Matches a trigger string one character at a time as text is read and calls Action once, when the
 * last character matches. After it fires, every later character is ignored.
 */
using System;

namespace ZenreVex.ParseAndProcess
{
    public class StringReaderTrigger
    {
        public int StateLength;

        public string TriggerString;

        public char FirstChar;

        public bool _isInInitialState;

        private bool _isTriggered;

        public Action Action;

        /// <summary>
        /// Returns true only for the character that completes the match. For example, "ab" fed 'a'
        /// then 'b' gives progress 1, then 2, which equals the length, so it fires.
        /// </summary>
        public bool OnReaded(char c)
        {
            if (_isInInitialState)
            {
                if (FirstChar != c) return false;

                if (_isTriggered) return false;

                // A one-character trigger fires as soon as its first character matches.
                if (TriggerString.Length == 1)
                {
                    _isTriggered = true;
                    _isInInitialState = false;
                    Action();
                    return true;
                }

                ++StateLength;
                _isInInitialState = false;
                return false;
            }

            if (_isTriggered) return false;

            if (TriggerString[StateLength] == c)
            {
                ++StateLength;
                if (StateLength == TriggerString.Length)
                {
                    _isTriggered = true;
                    Action();
                    return true;
                }
                _isInInitialState = false;
                return false;
            }

            // A mismatch resets progress to zero, and that character is not tested again as a new
            // start.
            StateLength = 0;
            return false;
        }

        /// <summary>
        /// Resets progress only; the triggered flag stays set.
        /// </summary>
        public void ClearState()
        {
            StateLength = 0;
        }
    }
}
