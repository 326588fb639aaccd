/// <summary>
/// Animator layers; the number is the layer index.
/// </summary>
public enum AnimaterLayer
{
    BaseLayer = 0
}
