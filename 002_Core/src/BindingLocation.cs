/*
 * Names of transforms inside a character model, both skeleton bones and attachment points, kept as
 * shared constants so lookups such as GetNeck and GetHand find the same children by name.
 */
using UnityEngine;

public class BindingLocation
{
	/// <summary>
	/// Bone names, which must match exactly, including spaces.
	/// </summary>
	static public readonly string kBoneRoot = "Bip001";
	static public readonly string kBonePelvis = "Bip001 Pelvis";
	static public readonly string kBoneSpine = "Bip001 Spine";
	static public readonly string kBoneNeck = "Bip001 Neck";
	static public readonly string kBoneHead = "Bip001 Head";

	/// <summary>
	/// Attachment point names.
	/// </summary>
	static public readonly string kOrigin = "bind_origin";
	static public readonly string kHit = "bind_hit";
	static public readonly string kHead = "bind_head";
	static public readonly string kName = "bind_name";
	static public readonly string kBody = "bind_body";
	static public readonly string kSit = "bind_sit";

	static public readonly string kLeftHand = "bind_lhand";
	static public readonly string kRightHand = "bind_rhand";

	static public readonly string kShield = "bind_shield";
	static public readonly string kBack = "bind_back";
	static public readonly string kSeat = "bind_seat";
	static public readonly string kPate = "bind_pate";

	static public readonly string kHoof1 = "bind_hoof1";
	static public readonly string kHoof2 = "bind_hoof2";
	static public readonly string kHoof3 = "bind_hoof3";
	static public readonly string kHoof4 = "bind_hoof4";

	static public readonly string kLeftShoulder = "bind_leftshoulder";
	static public readonly string kRightShoulder = "bind_rightshoulder";

	static public readonly string kFlag = "bind_qizi";

	/// <summary>
	/// Weapon effect points; the numbered variants are separate names, not indexes into
	/// kWeaponEffect.
	/// </summary>
	static public readonly string kWeaponEffect = "bind_wpn";
    static public readonly string kWeaponEffect01 = "bind_wpn01";
    static public readonly string kWeaponEffect02 = "bind_wpn02";
    static public readonly string kWeaponEffect03 = "bind_wpn03";

    #region 绑定位置点
    /// <summary>
    /// 获取脖子
    /// </summary>
    /// <param name="avatar"></param>
    /// <returns></returns>
    static public Transform GetNeck(AvatarAgent avatar)
	{
		// Looks up the neck bone, not an attachment point, on the given avatar through
		// BehaviourRef.FindChild.
		return BehaviourRef.FindChild(avatar, kBoneNeck);
	}

	/// <summary>
	/// 获取手
	/// </summary>
	/// <param name="avatar"></param>
	/// <param name="right"></param>
	/// <returns></returns>
	static public Transform GetHand(AvatarAgent avatar, bool right)
	{
		// right set to true selects kRightHand and false selects kLeftHand; both are attachment
		// points rather than bones.
		return BehaviourRef.FindChild(avatar, right ? kRightHand : kLeftHand);
	}
	#endregion
}
