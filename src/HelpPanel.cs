/*
 * Closes the help panel when its close button is clicked.
 */
using UnityEngine;

public class HelpPanel : Panel
{
    public void OnCloseClick()
    {
        Close();
    }
}
