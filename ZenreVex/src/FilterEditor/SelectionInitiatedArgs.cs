namespace ZenreVex.FilterEditor
{
    /// <summary>
    /// A click on an item to select: the clicked view model and whether Ctrl was held. The scope
    /// sets Handled once it has dealt with the click.
    /// </summary>
    public class SelectionInitiatedArgs
    {
        public object Source { get; set; }

        public bool IsControlPressed { get; set; }

        public bool Handled { get; set; }
    }
}
