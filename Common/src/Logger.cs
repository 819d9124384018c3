using Gurock.SmartInspect;

namespace Common
{
    /// <summary>
    /// The session that the shared libraries log through; it writes where SiAuto.Si is set to.
    /// </summary>
    public static class Logger
    {
        public static readonly SessionAdvanced Main = new SessionAdvanced(SiAuto.Si, "Common", null);
    }
}
