// SKELETON
namespace ZenreVex.Common
{
    public class ColorPickerViewModel { }
}
