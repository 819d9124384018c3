// SKELETON
namespace ZenreVex.Model
{
    public class Factory<T>
    {
        public T CloneObject(T obj) { throw new System.NotImplementedException(); }
        public T CloneObject(string name, T obj) { throw new System.NotImplementedException(); }
        public void CreateObject(T obj) { throw new System.NotImplementedException(); }
    }
}
