namespace Common
{
    /// <summary>
    /// Walks the Parent chain of view models.
    /// </summary>
    public static class ViewModelTreeHelper
    {
        /// <summary>
        /// The nearest parent of the given type, or null.
        /// </summary>
        public static T FindParent<T>(this ViewModelBase viewModel) where T : class
        {
            object parent = viewModel.Parent;
            while (parent != null && !(parent is T))
                parent = (parent as ViewModelBase)?.Parent;
            return parent as T;
        }
    }
}
