/// <summary>
/// Three grapple movement modes; None is the enum's default value.
/// </summary>
public enum GrappleMovement
{
    None,
    Drag,
    Jump
}
