/// <summary>
/// Three layer phases, start, end and loop, with implicit values 0, 1 and 2.
/// </summary>
public enum LayerStyle
{
    start,
    end,
    loop
}
