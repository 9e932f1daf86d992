/// <summary>
/// Selects which vehicle physics scripts apply; the default is Rcc.
/// </summary>
public static class VehiclePhysics
{
    public enum VehiclePhysicsScripts
    {
        Default, Rcc
    }

    public static VehiclePhysicsScripts CurrentVehiclePhysics = VehiclePhysicsScripts.Rcc;
}
