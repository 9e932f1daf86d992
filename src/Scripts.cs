/// <summary>
/// Static references shared across scenes; LoaderScript sets audioManager in Awake.
/// </summary>
public static class Scripts
{
    public static AudioManager audioManager;
    public static InterfaceScript InterfaceScript;
}
