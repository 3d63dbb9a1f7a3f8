/*
 * Declares PNG and JPEG image formats for the public API, numbered from zero.
 */
using JetBrains.Annotations;

namespace BravoMex.AndroidGoodies
{
    [PublicAPI]
    public enum ImageFormat
    {
        [PublicAPI]
        PNG = 0,
        [PublicAPI]
        JPEG = 1
    }
}
