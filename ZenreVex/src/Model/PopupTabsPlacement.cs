/*
 * Three tab-placement choices, valued 0 to 2 by declaration order.
 */
namespace ZenreVex.Model
{
    public enum PopupTabsPlacement
    {
        TopLeft,
        LeftTop,
        BottomLeft,
    }
}
