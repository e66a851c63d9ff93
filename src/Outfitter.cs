/*
 * Shows only the renderers of the weapon slot whose index matches the WeaponState of the child
 * CharacterDemoController. Start hides every slot's models and then enables the current slot's
 * models. Update compares the index with the last one seen and swaps models only when it changes.
 * The weapons list must therefore have a slot for every index WeaponState can take.
 */
using System.Collections.Generic;
using UnityEngine;

[System.Serializable]
public class Outfitter : MonoBehaviour {

    CharacterDemoController ac;
    int oldWeaponIndex;
    [SerializeField]
    public List<WeaponSlot> weapons;

    // Use this for initialization
    void Start () {
        ac =  GetComponentInChildren<CharacterDemoController>();
        for (int i = 0; i < weapons.Count; i++)
            {
              for (int j = 0; j < weapons[i].models.Count; j++)
              {
                weapons[i].models[j].enabled = false;
            }
        }

		for (int i = 0; i < weapons[ac.WeaponState].models.Count; i++)
			weapons[ac.WeaponState].models [i].enabled = true;

			oldWeaponIndex = ac.WeaponState;

	}

    // Update is called once per frame
    void Update () {
        // This runs every frame, but does nothing until the index changes.
        if (ac.WeaponState != oldWeaponIndex)
        {
            for (int i = 0; i < weapons[oldWeaponIndex].models.Count; i++)
                weapons[oldWeaponIndex].models[i].enabled = false;

            for (int i = 0; i < weapons[ac.WeaponState].models.Count; i++)
                weapons[ac.WeaponState].models[i].enabled = true;

            oldWeaponIndex = ac.WeaponState;
        }
    }
}

[System.Serializable]
public class WeaponSlot
{
   [SerializeField]
    public List<Renderer> models = new List<Renderer>();
}
