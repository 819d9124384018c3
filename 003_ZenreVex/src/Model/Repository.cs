// SKELETON
namespace ZenreVex.Model
{
    public class Repository<T>
    {
        public T GetByName(string name) { throw new System.NotImplementedException(); }
        public T FindOrThrow(string name) { throw new System.NotImplementedException(); }
    }
}
