/// <summary>
/// Asset categories; each picks the bundle folder an asset is loaded from.
/// </summary>
public enum AssetsType
{
    Character,
    BasicEffect,
    BattleEffect,
    DropItem,
    Monster,
    Summond,
    NPC,
    UIPrefab,
    Sound,
    Template,
    MapInfo,
    DynamicAtlas,
    LuaFile,
    SceneAnim,
    Icon,
    LogicGameObject,
    Pet,
    SceneObject,
    BodyParts,
    Weapons,
    Wings,
    SoulItem,
    Animation,
    AnimatorData,
    SkyBox,
    LightMap
}
