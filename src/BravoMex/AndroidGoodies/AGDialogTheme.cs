/*
 * Lists dialog themes; Default is explicitly -1, not the enum's zero value.
 */
namespace BravoMex.AndroidGoodies
{
    public enum AGDialogTheme
    {
        /// <summary>
        /// Because this is -1, default(AGDialogTheme) is Light (0), not Default.
        /// </summary>
        Default = -1,
        Light = 0,
        Dark = 1,
    }
}
