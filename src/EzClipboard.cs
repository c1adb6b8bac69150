/*
 * Gives static access to clipboard text and chooses a platform implementation lazily: Unity's
 * system copy buffer in the editor, otherwise the Android clipboard service reached through JNI.
 * The wrapper catches and logs exceptions, so callers never see one; a failed read returns an
 * empty string.
 */
using System;
using UnityEngine;

public class EzClipboard {
    private static IClipboard _clipboard;
    /// <summary>
    /// Created on first use; the editor's in the editor, else the Android implementation.
    /// </summary>
    static IClipboard clipboard {
        get {
            if (_clipboard==null) {
                _clipboard = Application.isEditor ? (IClipboard)new EditorClipboard() : new AndroidClipboard();
            }
            return _clipboard;
        }
    }

    public static void SetText(string text) {
        try {
            // Null or empty text is dropped, so the clipboard keeps its previous content.
            if (!string.IsNullOrEmpty(text)) {
                clipboard.SetText(text);
            }
        } catch (Exception e) {
            Debug.LogWarning("Failed to set text to clipboard: "+e.Message);
        }
    }

    public static string GetText() {
        // Returned when the read throws; a successful read can also return empty from the Android
        // side.
        var text = string.Empty;
        try {
            text = clipboard.GetText();
        } catch (Exception e) {
            Debug.LogWarning("Failed to get text from clipboard: "+e.Message);
        }
        return text;
    }
}

class EditorClipboard : IClipboard
{
    public void SetText (string text)
    {
        GUIUtility.systemCopyBuffer = text;
    }

    public string GetText ()
    {
        return GUIUtility.systemCopyBuffer;
    }
}

class AndroidClipboard : IClipboard
{
    public void SetText (string text)
    {
        // The clipboard service is looked up through the current activity on every call; nothing
        // is cached between calls.
        var activity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
        var context = new AndroidJavaClass("android.content.Context");
        var clipMan = activity.Call<AndroidJavaObject>("getSystemService", context.GetStatic<string>("CLIPBOARD_SERVICE"));
        AndroidJavaClass clipData = new AndroidJavaClass("android.content.ClipData");
        // The first argument is only the clip's label; the second is the copied text.
        AndroidJavaObject clip = clipData.CallStatic<AndroidJavaObject>("newPlainText", "data", text);
        clipMan.Call("setPrimaryClip", clip);
    }

    public string GetText ()
    {
        var activity = new AndroidJavaClass("com.unity3d.player.UnityPlayer").GetStatic<AndroidJavaObject>("currentActivity");
        var context = new AndroidJavaClass("android.content.Context");
        var clipMan = activity.Call<AndroidJavaObject>("getSystemService", context.GetStatic<string>("CLIPBOARD_SERVICE"));

        // Both checks return empty instead of reading a missing or non-text clip.
        if (!clipMan.Call<bool>("hasPrimaryClip")) {
            return string.Empty;
        }

        var clipDescription = clipMan.Call<AndroidJavaObject>("getPrimaryClipDescription");

        var clipDescriptionClass = new AndroidJavaClass("android.content.ClipDescription");
        if (!clipDescription.Call<bool>("hasMimeType", clipDescriptionClass.GetStatic<string>("MIMETYPE_TEXT_PLAIN"))) {
            return string.Empty;
        }

        var clip = clipMan.Call<AndroidJavaObject>("getPrimaryClip");
        // Only the clip's first item is read.
        var item = clip.Call<AndroidJavaObject> ("getItemAt", 0);
        var jstr = item.Call<AndroidJavaObject> ("getText");
        // getText yields a CharSequence, so toString converts it to a Java string before it is
        // marshalled to C#.
        return jstr.Call<string>("toString");
    }
}
