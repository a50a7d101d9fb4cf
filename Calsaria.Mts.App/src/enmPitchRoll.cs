namespace Calsaria.Mts.App
{
    /// <summary>
    /// Which rotation a pitch and roll view shows: about the cross axis (pitch), the long axis
    /// (roll) or the vertical axis (yaw).
    /// </summary>
    public enum enmPitchRoll
    {
        Pitch = 0,

        Roll = 1,

        Yaw = 2
    }
}
