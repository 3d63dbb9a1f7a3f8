/*
 * Lists image size limits whose values equal the number in each name.
 */
using JetBrains.Annotations;

namespace BravoMex.AndroidGoodies
{
    [PublicAPI]
    public enum ImageResultSize
    {
        /// <summary>
        /// Zero, so default(ImageResultSize) is Original.
        /// </summary>
        [PublicAPI]
        Original = 0,
        [PublicAPI]
        Max256 = 256,
        [PublicAPI]
        Max512 = 512,
        [PublicAPI]
        Max1024 = 1024,
        [PublicAPI]
        Max2048 = 2048
    }
}
