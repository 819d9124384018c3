namespace Common
{
    /// <summary>
    /// Settings that remember whether an expander is open.
    /// </summary>
    public interface IExpanderStateConfig
    {
        bool IsExpanded { get; set; }

        void Save();
    }
}
