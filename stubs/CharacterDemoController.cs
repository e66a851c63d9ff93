// Stand-in for the character pack's demo controller: WeaponState is the weapon slot in hand, which
// the pack's controls set.
using UnityEngine;

public class CharacterDemoController : MonoBehaviour
{
    public int WeaponState;
}
