// SKELETON
namespace ZenreVex.Model
{
    public class CashWinRateCellContent { }
}
