/// <summary>
/// Shader配置表
/// </summary>
public class ShaderConfig
{
    public ShaderConfig() { }

    /// <summary>
    /// Character, mount and weapon all share one shader name. A separate name applies only to
    /// highlighting.
    /// </summary>
    public static readonly string kCharacterShader = "Custom/AlphaFade";
    public static readonly string kMountShader = "Custom/AlphaFade";
    public static readonly string kWeaponShader = "Custom/AlphaFade";

    public static readonly string kHighLightShader = "Custom/AlphaFade2X";

    /// <summary>
    /// Property names used to set a material's main color and texture.
    /// </summary>
    public static readonly string kMainColor = "_Color";
    public static readonly string kMainTex = "_MainTex";
}
