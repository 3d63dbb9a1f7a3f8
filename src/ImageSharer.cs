using BravoMex.AndroidGoodies.Internal;

internal sealed class ImageSharer
{
    internal bool withChooser;

    internal string chooserTitle;

    internal void ShareImage(string uri)
    {
        // The MIME type is always image/jpeg, whatever the uri points to.
        var intent = new AndroidIntent()
            .SetAction("android.intent.action.SEND")
            .SetType("image/jpeg");
        intent.PutExtra("android.intent.extra.STREAM", AndroidUri.Parse(uri));
        // An activity is started only when withChooser is set.
        if (withChooser)
            AGUtils.StartActivityWithChooser(intent.AJO, chooserTitle);
    }
}
