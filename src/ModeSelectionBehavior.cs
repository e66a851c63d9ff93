/*
 * Lets a UI event load the named scene through the shared Fader's chained half-second fades.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class ModeSelectionBehavior : MonoBehaviour
{
    public void ChangeScene(string sceneName)
    {
        Fader.Instance.FadeIn(.5f).LoadLevel(sceneName).FadeOut(.5f);
    }
}
