using UnityEngine;

public class CamTarget : MonoBehaviour {
    public Transform target;
    float camSpeed = 6;
    Vector3 lerpPos;

    // Update is called once per frame
    void Update () {
        // Closes a share of the remaining gap each frame. At 60 fps that share is 6/60 = 0.1, so
        // the camera covers 10% of the gap per frame.
        lerpPos = (target.position - transform.position) * Time.deltaTime * camSpeed;
        transform.position += lerpPos;
	}
}
