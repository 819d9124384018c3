using Common;

namespace ZenreVex.RangeResearch
{
    public class RangeResearchModule
    {
        /// <summary>
        /// Registers the database service that keeps range report results.
        /// </summary>
        public void Init()
        {
            Workflow.RegisterInstance<IRangeResearchDbService>(new RangeResearchDbService());
        }
    }
}
