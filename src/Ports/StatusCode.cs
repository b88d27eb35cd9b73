/*
 * Lists port status results; members take implicit values 0 to 6, so E7 equals 5.
 */
namespace MsFirmwareUpdater.Ports
{
    public enum StatusCode
    {
        OK,
        E1,
        E2,
        E3,
        E4,
        E7,
        Unknown
    }
}
