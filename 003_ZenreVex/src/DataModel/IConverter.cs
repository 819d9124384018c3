// SKELETON
namespace ZenreVex.DataModel
{
    public interface IConverter<TFrom, TTo> { }
}
