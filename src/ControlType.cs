/// <summary>
/// Control modes; Touch is 0, the default of an unset field.
/// </summary>
public enum ControlType
{
    Touch = 0,
    Gyro
}
