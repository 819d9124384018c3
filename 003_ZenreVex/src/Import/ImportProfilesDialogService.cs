// SKELETON
namespace ZenreVex.Import
{
    public static class ImportProfilesDialogService { }
}
