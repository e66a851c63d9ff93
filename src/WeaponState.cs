/*
 * Plain data that pairs a name with a list of model objects.
 */
using System.Collections.Generic;
using UnityEngine;
public class WeaponState
{
    public string name;
    public List<GameObject> weaponModels;
}
