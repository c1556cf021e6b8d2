// Stand-in for the plug-in that asks the device whether the promoted app is installed: no app is
// installed here.
public static class AppAvailabilityCheck
{
    public static bool CheckIfAppIsAvailable() => false;
}
