/*
 * Declares the welcome and share settings tabs in namespace TalroDor.
 */
using UnityEngine;

namespace TalroDor{
    public enum VSTab{
        Welcome,
        ShareSettings,
    }
}
