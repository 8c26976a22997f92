using UnityEngine;

/// <summary>   Values that represent AnimationStates. </summary>
public enum AnimationStates : int {
	Idle, Prepare, PrepareIdle, Cast_Skill_0, Cast_Skill_1, Cast_Skill_2, Attack, Celebrate, ReceiveDamage, Death
}

/// <summary>   Values that represent AttackTypes. </summary>
public enum AttackType : short {
	/// <summary>
	/// NONE is 0, the default; inserting members shifts the numbers of later ones.
	/// </summary>
	ATTACK_TYPE_NONE,
    ATTACK_TYPE_WEAPON, ATTACK_TYPE_FIRE, ATTACK_TYPE_WATER, ATTACK_TYPE_AIR, ATTACK_TYPE_MIND, ATTACK_TYPE_HEALING, ATTACK_TYPE_LIGHT, ATTACK_TYPE_DARKNESS
}
