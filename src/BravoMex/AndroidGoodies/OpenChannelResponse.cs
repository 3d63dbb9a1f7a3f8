/*
 * Holds a channel's select response bytes, its integer id and an IccOpenLogicalChannelResponse
 * status.
 */
namespace BravoMex.AndroidGoodies
{
    public class OpenChannelResponse
    {
        public byte[] selectResponse;
        public int channelId;
        public IccOpenLogicalChannelResponse.Status status;
    }
}
