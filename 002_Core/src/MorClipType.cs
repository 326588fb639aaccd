/// <summary>
/// Segments of a morph clip: start, loop, end, or the whole clip.
/// </summary>
public enum MorClipType
{
    Start,
    Loop,
    End,
    Full
}
