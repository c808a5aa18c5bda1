/*
 * For each of the first maxWeapon slots, a PlayerPrefs value of 1 under "GunN" sets
 * wB[N-1].haveWeapon, so Gun3 unlocks wB[2].
 */
using UnityEngine;

public class SetWeapon : MonoBehaviour
{
    public int maxWeapon;
    public WeaponBehavior[] wB;

    // Use this for initialization
    void Awake()
    {
        for (int i = 0; i < maxWeapon; i++)
        {
            if (PlayerPrefs.GetInt("Gun" + (i + 1), 0) == 1)
            {
                wB[i].haveWeapon = true;
            }
        }
    }

}
