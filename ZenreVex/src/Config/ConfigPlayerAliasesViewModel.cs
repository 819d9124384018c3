using System.Collections.ObjectModel;
using Common;
using ZenreVex.Common;
using ZenreVex.Model;

namespace ZenreVex.Config
{
    /// <summary>
    /// The player aliases, each kept in a file of its own by the alias repository.
    /// </summary>
    public class ConfigPlayerAliasesViewModel : ObservableObject
    {
        public ConfigPlayerAliasesViewModel()
        {
            Aliases = (Workflow.Get<Repository<PlayerAlias>>()?.ListObjects ?? new System.Collections.Generic.List<PlayerAlias>()).ToObservableCollection();
        }

        public ObservableCollection<PlayerAlias> Aliases { get; }

        /// <summary>
        /// Writes every alias through the repository.
        /// </summary>
        public void Save()
        {
            foreach (PlayerAlias alias in Aliases)
                alias.SaveEntity();
        }
    }
}
