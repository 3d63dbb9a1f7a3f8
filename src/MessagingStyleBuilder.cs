/*
 * Thin C# wrappers around Java objects held in AndroidJavaObject instances. Each builder class
 * keeps the Java object in a JavaObject member. Every fluent method forwards its arguments to a
 * Java method by name through the CallAJO extension, ignores what comes back and returns this so
 * calls can be chained. Getter methods read values back with CallStr, CallBool or CallLong
 * instead. Many classes offer two names for one Java call, such as WithBigText and BigText, so
 * either naming style reaches the same Java method. No class here creates the Java object, so the
 * caller must assign JavaObject before any forwarding method runs.
 */
using System.Runtime.CompilerServices;
using JetBrains.Annotations;
using UnityEngine;
using BravoMex.AndroidGoodies.Internal;

class MutableJavaObjectHolder
{
    /// <summary>
    /// Backing store shared by the JavaObject property and the GetJavaObject/SetJavaObject methods,
    /// so a write through either path is seen by both.
    /// </summary>
    AndroidJavaObject javaObject;

     public AndroidJavaObject JavaObject {   get { return javaObject; }   set { javaObject= value; }}

    /// <summary>
    /// SpecialName only marks the method in metadata; the body is a plain read of the same field
    /// the property returns.
    /// </summary>
    [SpecialName]
    public AndroidJavaObject GetJavaObject ()
    {
        return javaObject;
    }

    [SpecialName]
    public void SetJavaObject (AndroidJavaObject value)
    {
        javaObject = value;
    }
}

class ActionBuilder
{
    /// <summary>
    /// Target of every call in this builder; it starts null and is set through JavaObject or
    /// SetJavaObject.
    /// </summary>
    AndroidJavaObject javaObject;

     [PublicAPI]
    public ActionBuilder
        WithSemanticAction (BravoMex.AndroidGoodies.Notification.Action.SemanticAction semanticAction)
    {
        // The enum is cast to int so the Java method receives a plain integer argument; the object
        // CallAJO returns is dropped and this is returned for chaining.
        JavaObject.CallAJO ("setSemanticAction", (int) semanticAction);
        return this;
    }

    public AndroidJavaObject JavaObject {   get { return javaObject; }   set { javaObject= value; }}

     [PublicAPI]
    public ActionBuilder
        WithAllowGeneratedReplies (bool allowGeneratedReplies)
    {
        // Makes the same Java call as SetAllowGeneratedReplies, so either name can be used in a
        // chain.
        JavaObject.CallAJO ("setAllowGeneratedReplies", allowGeneratedReplies);
        return this;
    }

     [PublicAPI]
    public ActionBuilder SetSemanticAction (BravoMex.AndroidGoodies.Notification.Action.SemanticAction semanticAction)
    {
        JavaObject.CallAJO ("setSemanticAction", (int) semanticAction);
        return this;
    }

     [PublicAPI]
    public ActionBuilder SetAllowGeneratedReplies (bool allowGeneratedReplies)
    {
        JavaObject.CallAJO ("setAllowGeneratedReplies", allowGeneratedReplies);
        return this;
    }

    [SpecialName]
    public void SetJavaObject (AndroidJavaObject value)
    {
        javaObject = value;
    }

    [SpecialName]
    public AndroidJavaObject GetJavaObject ()
    {
        return javaObject;
    }

     [PublicAPI]
    public BravoMex.AndroidGoodies.Notification.Action Build ()
    {
        // Calls the Java build method and wraps its returned object in a new Action, so each Build
        // call yields a separate C# wrapper.
        return new BravoMex.AndroidGoodies.Notification.Action (JavaObject.CallAJO ("build"));
    }

     [PublicAPI]
    public BravoMex.AndroidGoodies.Notification.Action BuildAction ()
    {
        // Identical to Build; both ask the Java builder for a fresh result each time they are
        // called.
        return new BravoMex.AndroidGoodies.Notification.Action (JavaObject.CallAJO ("build"));
    }
}

class BigTextStyleBuilder
{
    /// <summary>
    /// Public field rather than a property, so callers assign the Java style object directly before
    /// chaining.
    /// </summary>
    public AndroidJavaObject JavaObject;

     [PublicAPI]
    public BigTextStyleBuilder
        WithBigText (string text)
    {
        // Forwards the text to the Java bigText method; BigText makes the same call.
        JavaObject.CallAJO ("bigText", text);
        return this;
    }

     [PublicAPI]
    public BigTextStyleBuilder BigText (string text)
    {
        JavaObject.CallAJO ("bigText", text);
        return this;
    }

     [PublicAPI]
    public BigTextStyleBuilder SetBigContentTitle (string text)
    {
        JavaObject.CallAJO ("setBigContentTitle", text);
        return this;
    }

     [PublicAPI]
    public BigTextStyleBuilder SetSummaryText (string text)
    {
        JavaObject.CallAJO ("setSummaryText", text);
        return this;
    }

     [PublicAPI]
    public BigTextStyleBuilder
        WithBigContentTitle (string text)
    {
        JavaObject.CallAJO ("setBigContentTitle", text);
        return this;
    }

     [PublicAPI]
    public BigTextStyleBuilder WithSummaryText (string text)
    {
        JavaObject.CallAJO ("setSummaryText", text);
        return this;
    }
}

class MessagingStyleBuilder
{
    public AndroidJavaObject JavaObject;

     [PublicAPI]
    public MessagingStyleBuilder AddMessage
        (string text, long timestamp, string sender)
    {
        // Sends text, timestamp and sender as three separate arguments in that order; the long
        // timestamp is passed unchanged.
        JavaObject.CallAJO ("addMessage", text, timestamp, sender);
        return this;
    }

     [PublicAPI]
    public MessagingStyleBuilder WithMessage
        (string text, long timestamp, string sender)
    {
        JavaObject.CallAJO ("addMessage", text, timestamp, sender);
        return this;
    }

     [PublicAPI]
    public string GetConversationTitle ()
    {
        // No C# copy of the title is kept; the value is read from the Java object on each call.
        return JavaObject.CallStr ("getConversationTitle");
    }

     [PublicAPI]
    public MessagingStyleBuilder AddMessage (BravoMex.AndroidGoodies.Notification.MessagingStyle.Message message)
    {
        // Passes the message's wrapped Java object (message.AJO), not the C# wrapper, to the same
        // addMessage name as the three-argument overload; a null message throws on the AJO access
        // before any Java call.
        JavaObject.CallAJO ("addMessage", message.AJO);
        return this;
    }

     [PublicAPI]
    public string GetUserDisplayName ()
    {
        return JavaObject.CallStr ("getUserDisplayName");
    }

     [PublicAPI]
    public MessagingStyleBuilder SetGroupConversation
        (bool isGroupConversation)
    {
        JavaObject.CallAJO ("setGroupConversation", isGroupConversation);
        return this;
    }

     [PublicAPI]
    public MessagingStyleBuilder
        WithMessageObject (BravoMex.AndroidGoodies.Notification.MessagingStyle.Message message)
    {
        JavaObject.CallAJO ("addMessage", message.AJO);
        return this;
    }

     [PublicAPI]
    public MessagingStyleBuilder SetConversationTitle
        (string conversationTitle)
    {
        JavaObject.CallAJO ("setConversationTitle", conversationTitle);
        return this;
    }

     [PublicAPI]
    public MessagingStyleBuilder WithGroupConversation
        (bool isGroupConversation)
    {
        JavaObject.CallAJO ("setGroupConversation", isGroupConversation);
        return this;
    }

     [PublicAPI]
    public bool IsGroupConversation ()
    {
        // Reads the flag from Java each time via CallBool rather than from any stored C# value.
        return JavaObject.CallBool ("isGroupConversation");
    }

     [PublicAPI]
    public MessagingStyleBuilder
        WithConversationTitle (string conversationTitle)
    {
        JavaObject.CallAJO ("setConversationTitle", conversationTitle);
        return this;
    }
}

class MessagingMessage
{
    /// <summary>
    /// Read-only view: every method queries this Java object and nothing is stored on the C# side.
    /// </summary>
    public AndroidJavaObject JavaObject;

     [PublicAPI]
    public string GetText ()
    {
        return JavaObject.CallStr ("getText");
    }

     [PublicAPI]
    public string GetSenderName ()
    {
        // Despite its name, this asks Java for getSender, the same call GetSender makes, and
        // returns the result as a string.
        return JavaObject.CallStr ("getSender");
    }

     [PublicAPI]
    public long GetTimestamp ()
    {
        // Returns the Java long as-is; GetMessageTimestamp makes the same call.
        return JavaObject.CallLong ("getTimestamp");
    }

     [PublicAPI]
    public string GetSender ()
    {
        return JavaObject.CallStr ("getSender");
    }

     [PublicAPI]
    public string GetMessageText ()
    {
        return JavaObject.CallStr ("getText");
    }

     [PublicAPI]
    public long GetMessageTimestamp ()
    {
        return JavaObject.CallLong ("getTimestamp");
    }
}

class BigPictureStyleBuilder
{
    public AndroidJavaObject JavaObject;

     [PublicAPI]
    public BigPictureStyleBuilder WithBigPicture (Texture2D tex)
    {
        // The texture is converted by Texture2DToAndroidBitmap on each call, so this and
        // SetBigPicture repeat the conversion every time they run.
        JavaObject.CallAJO ("bigPicture", tex.Texture2DToAndroidBitmap ());
        return this;
    }

     [PublicAPI]
    public BigPictureStyleBuilder SetSummaryText (string text)
    {
        JavaObject.CallAJO ("setSummaryText", text);
        return this;
    }

     [PublicAPI]
    public BigPictureStyleBuilder SetBigContentTitle (string title)
    {
        JavaObject.CallAJO ("setBigContentTitle", title);
        return this;
    }

     [PublicAPI]
    public BigPictureStyleBuilder SetBigPicture (Texture2D tex)
    {
        JavaObject.CallAJO ("bigPicture", tex.Texture2DToAndroidBitmap ());
        return this;
    }

     [PublicAPI]
    public BigPictureStyleBuilder SetBigLargeIcon (Texture2D tex)
    {
        // Uses the same texture conversion as the big picture but sends the result to
        // bigLargeIcon; WithBigLargeIcon is the other name for this call.
        JavaObject.CallAJO ("bigLargeIcon", tex.Texture2DToAndroidBitmap ());
        return this;
    }

     [PublicAPI]
    public BigPictureStyleBuilder WithBigContentTitle (string title)
    {
        JavaObject.CallAJO ("setBigContentTitle", title);
        return this;
    }

     [PublicAPI]
    public BigPictureStyleBuilder WithSummaryText (string text)
    {
        JavaObject.CallAJO ("setSummaryText", text);
        return this;
    }

     [PublicAPI]
    public BigPictureStyleBuilder WithBigLargeIcon (Texture2D tex)
    {
        JavaObject.CallAJO ("bigLargeIcon", tex.Texture2DToAndroidBitmap ());
        return this;
    }
}

class InboxStyleBuilder
{
    /// <summary>
    /// Must hold the Java inbox style object before any line or title is added.
    /// </summary>
    public AndroidJavaObject JavaObject;

     [PublicAPI]
    public InboxStyleBuilder SetSummaryText (string text)
    {
        JavaObject.CallAJO ("setSummaryText", text);
        return this;
    }

     [PublicAPI]
    public InboxStyleBuilder AddLine (string line)
    {
        // Each call sends one addLine to Java; WithLine and WithExtraLine make the identical call,
        // so mixing them still adds one line per call.
        JavaObject.CallAJO ("addLine", line);
        return this;
    }

     [PublicAPI]
    public InboxStyleBuilder WithInboxTitle (string title)
    {
        // Despite its name, this sets the big content title, the same call SetBigContentTitle
        // makes.
        JavaObject.CallAJO ("setBigContentTitle", title);
        return this;
    }

     [PublicAPI]
    public InboxStyleBuilder SetBigContentTitle (string title)
    {
        JavaObject.CallAJO ("setBigContentTitle", title);
        return this;
    }

     [PublicAPI]
    public InboxStyleBuilder WithLine (string line)
    {
        JavaObject.CallAJO ("addLine", line);
        return this;
    }

     [PublicAPI]
    public InboxStyleBuilder WithInboxSummaryText (string text)
    {
        // Same Java call as SetSummaryText.
        JavaObject.CallAJO ("setSummaryText", text);
        return this;
    }

     [PublicAPI]
    public InboxStyleBuilder WithExtraLine (string line)
    {
        JavaObject.CallAJO ("addLine", line);
        return this;
    }
}
