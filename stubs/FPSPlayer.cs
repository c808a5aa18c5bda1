// Stand-ins for the first-person player asset: FPSPlayer marks the player, PlayerWeapons holds the first
// weapon and WeaponBehavior whether the player has that weapon.
using UnityEngine;

public class FPSPlayer : MonoBehaviour { }

public class PlayerWeapons : MonoBehaviour
{
    public int firstWeapon;
}

public class WeaponBehavior : MonoBehaviour
{
    public bool haveWeapon;
}
