// SKELETON
namespace ZenreVex.Telemetry
{
    public class FingerPrintProvider { }
}
