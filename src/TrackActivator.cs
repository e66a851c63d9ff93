/*
 * In Awake, sets the skybox for GameManager's current track and enables the first child of the
 * matching Track object. Track 2 also enables two particle children. Any other track number
 * changes nothing.
 */
using UnityEngine;

public class TrackActivator : MonoBehaviour
{

    [SerializeField]
    private Material[] skybox;
    private void Awake()
    {
     if(GameManager.Instance.currentTrack == 1)
        {
            RenderSettings.skybox = skybox[0];
            GameObject.Find("Track1").transform.GetChild(0).gameObject.SetActive(true);            
        }

     else if (GameManager.Instance.currentTrack == 2)
        {
           Transform particle =  GameObject.FindGameObjectWithTag("Particle").transform;

            particle.GetChild(0).gameObject.SetActive(true);
            particle.GetChild(1).gameObject.SetActive(true);


            RenderSettings.skybox = skybox[1];
            GameObject.Find("Track2").transform.GetChild(0).gameObject.SetActive(true);           
        }

    }
}
