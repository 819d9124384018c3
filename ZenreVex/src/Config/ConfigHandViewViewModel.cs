using Common;

namespace ZenreVex.Config
{
    /// <summary>
    /// The hand view page. The hand view keeps no settings of its own yet, so saving writes
    /// nothing.
    /// </summary>
    public class ConfigHandViewViewModel : ObservableObject
    {
        public void SaveIfChanged()
        {
        }
    }
}
