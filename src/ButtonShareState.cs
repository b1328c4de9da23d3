/*
 * The three display states of a share button: closed, icon, share window.
 */
using UnityEngine;

public enum ButtonShareState
{
    isClosed,
    isIcon,
    isShareWindows
}
