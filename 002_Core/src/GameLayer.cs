/*
 * Builds the layer masks once, in the static constructor, by shifting 1 left by each LayerID
 * value. The terrain mask also covers Objects_PZ. The player click mask joins terrain, mount and
 * item, but not character.
 */
using UnityEngine;


public static class GameLayer
{
    public static int TerrainLayermask;
    public static int CharacterLayermask;
    public static int MountLayermask;
    public static int ItemLayermask;
    public static int PlayerClickLayermask;

    static GameLayer()
    {
        TerrainLayermask = 1 << LayerID.Terrain.GetHashCode() | 1 << LayerID.Objects_PZ.GetHashCode();
        CharacterLayermask = 1 << LayerID.Role.GetHashCode();
        MountLayermask = 1 << LayerID.Mount.GetHashCode();
        ItemLayermask = 1 << LayerID.Item.GetHashCode();
        PlayerClickLayermask = TerrainLayermask | MountLayermask | ItemLayermask;
    }
}
