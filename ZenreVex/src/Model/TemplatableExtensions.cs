using ZenreVex.Common;

namespace ZenreVex.Model
{
    /// <summary>
    /// Checks of a cell's templatable options.
    /// </summary>
    public static class TemplatableExtensions
    {
        /// <summary>
        /// True when the options have their own value, or name a template that is stored.
        /// </summary>
        public static bool IsValid<T>(this Templatable<T> templatable)
        {
            return templatable.TemplateId == 0
                ? templatable.Value != null
                : templatable.TemplateId.GetEntity<Template<T>>() != null;
        }
    }
}
