/*
 * Holds one pattern for StringTriggersSet: its text, the action run on a full match, its start
 * index, optional window and matched count.
 */
using System;
using System.Runtime.CompilerServices;

namespace ZenreVex.ParseAndProcess
{
    public class StringTrigger
    {
        public Action OnTrigged;
        public string TriggerString;
        public int InitialIndex;
        public int? MaxLengthToCheck;
        public int HitLength;

        public char FirstChar
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return TriggerString[0]; }
        }
    }
}
