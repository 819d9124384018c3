using System.Security.Principal;

namespace ZenreVex.Common
{
    /// <summary>
    /// Whether the program runs with the rights of a Windows administrator.
    /// </summary>
    public static class WindowsRolesHelper
    {
        public static bool IsAdministrator()
        {
            using (var identity = WindowsIdentity.GetCurrent())
                return new WindowsPrincipal(identity).IsInRole(WindowsBuiltInRole.Administrator);
        }
    }
}
