/*
 * Share targets: the native sheet, Facebook, Twitter or WhatsApp.
 */
using UnityEngine;

public enum ShareType
{
    Native,
    Facebook,
    Twitter,
    Whatsapp

}
