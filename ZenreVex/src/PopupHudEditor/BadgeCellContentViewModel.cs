using ZenreVex.Model;

namespace ZenreVex.PopupHudEditor
{
    /// <summary>
    /// Cell content showing a badge. The stored content keeps only the badge's id.
    /// </summary>
    public class BadgeCellContentViewModel : StatCellContentViewModel<Badge>
    {
        /// <param name="applyDefaultFont">Taken like the other contents' flag; a badge is drawn in its
        /// own colours and stores no font, so there is no default font to apply.</param>
        public BadgeCellContentViewModel(BadgeCellContent model, bool applyDefaultFont, object parent)
            : base(new StatCellContent { EntityId = model.BadgeId }, null, parent)
        {
        }

        public override object GetModelBase()
        {
            return new BadgeCellContent { BadgeId = EntityId };
        }
    }
}
