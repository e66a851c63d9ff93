/*
 * Holds the chosen track; Awake stores the newest instance in the static Instance.
 */
using UnityEngine;

public class GameManager : MonoBehaviour
{
    public static GameManager Instance;
    // The chosen track: 1 or 2.
    public int currentTrack;

    private void Awake()
    {
        Instance = this;
    }
}
