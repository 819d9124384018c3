// SKELETON
namespace ZenreVex.Common
{
    public interface IMessageDialogService { }
}
