// SKELETON
namespace ZenreVex.DataView
{
    public class DrawnElementMouseEvents { public delegate void DrawnElementRoutedEventHandler(object sender, DrawnElementEventArgs e); }
}
