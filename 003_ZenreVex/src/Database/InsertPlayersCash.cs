// SKELETON
namespace ZenreVex.Database
{
    public class InsertPlayersCash
    {
        public virtual void Add(Player player) { }
        public virtual void GetBulkStr(Player player) { }
        public virtual void Execute() { }
        public virtual string GetQuery() { return null; }
    }
}
