/// <summary>
/// Device facts read once per run by DeviceSpecificationCheck. Statics keep their values across
/// scene loads, so onlyOnce skips the check on later loads.
/// </summary>
public class StaticVariables
{
    public static bool onlyOnce = false;
    public static int SystemMemorySize;
    public static int videoGraphicsMemorySize;
    public static bool supportShadows;
}
