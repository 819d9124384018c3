/*
 * Serializable container that holds a list of note macros alongside a list of macro groups.
 */
using CalsaLia.Statistics.UserOptions.Entities.Macros;
using System;
using System.Collections.Generic;

namespace CalsaLia.Statistics.UserOptions
{
    [Serializable]
    public class ConfigNoteMacros
    {
        public List<NoteMacro> Macros;
        public List<NoteMacroGroup> MacroGroups;
    }
}
