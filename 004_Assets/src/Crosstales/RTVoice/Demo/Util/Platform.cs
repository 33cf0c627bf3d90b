/*
 * Lists the platforms the demo tells apart, plus a separate Unsupported value.
 */
namespace Crosstales.RTVoice.Demo.Util
{
    public enum Platform
    {
        OSX = 0,
        Windows = 1,
        IOS = 2,
        Android = 3,
        WSA = 4,
        Unsupported = 5,
    }
}
