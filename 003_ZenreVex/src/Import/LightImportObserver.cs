// SKELETON
namespace ZenreVex.Import
{
    public class LightImportObserver
    {
        public virtual double ProgressPercents { get; set; }
        public virtual string ProgressDetails { get; set; }
    }
}
