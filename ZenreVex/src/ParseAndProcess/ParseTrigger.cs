/*
 * Runs a callback at most once: the first Check whose condition holds fires it and returns true,
 * and after that Check returns false without evaluating the condition again.
 */
using System;

namespace ZenreVex.ParseAndProcess
{
    public class ParseTrigger : IParseTrigger
    {
        private readonly Func<bool> _check;
        private readonly Action _onTriggered;

        private bool _triggered;

        public ParseTrigger(Func<bool> check, Action onTriggered)
        {
            _check = check;
            _onTriggered = onTriggered;
        }

        public bool Check()
        {
            if (_triggered || !_check()) return false;
            _triggered = true;
            _onTriggered();
            return true;
        }
    }
}
