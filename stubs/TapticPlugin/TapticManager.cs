// Stand-in for the haptics plug-in: there is no device here, so an impact is printed.
namespace TapticPlugin
{
    public enum ImpactFeedback { Medium }

    public static class TapticManager
    {
        public static void Impact(ImpactFeedback feedback) => UnityEngine.Debug.Log("Vibrate: " + feedback);
    }
}
