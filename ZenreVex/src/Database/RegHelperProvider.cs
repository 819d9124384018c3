/*
 * Resolves IRegHelper from Workflow on first access and reuses it.
 */
using Common;

namespace ZenreVex.Database
{
    public class RegHelperProvider
    {
        private static IRegHelper regHelper;
        public static IRegHelper Current { get { return regHelper ?? (regHelper = Workflow.Get<IRegHelper>()); } }
    }
}
