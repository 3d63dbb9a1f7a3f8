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
        // withChooser asks the user to pick the app; otherwise the intent goes straight out.
        if (withChooser)
            AGUtils.StartActivityWithChooser(intent.AJO, chooserTitle);
        else
            AGUtils.StartActivity(intent.AJO);
    }
}
