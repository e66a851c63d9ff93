/*
 * On start, hides the first child of both the Track1 and Track2 objects.
 */
using UnityEngine;

public class TrackDeactivator : MonoBehaviour {


	// Use this for initialization
	void Start () {
        GameObject.Find("Track1").transform.GetChild(0).gameObject.SetActive(false);
        GameObject.Find("Track2").transform.GetChild(0).gameObject.SetActive(false);
    }
}
