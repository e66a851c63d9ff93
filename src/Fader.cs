using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

// The screen fade: alpha is the black overlay's opacity, 0 clear and 1 black. Update runs the steps
// in the order chained; a step returns true on the frame it ends.
public class Fader : MonoBehaviour
{
    private static Fader instance;
    public float alpha;
    private readonly Queue<Func<bool>> steps = new Queue<Func<bool>>();

    public static Fader Instance
    {
        get
        {
            if (instance == null)
            {
                GameObject fader = new GameObject("Fader");
                DontDestroyOnLoad(fader);
                instance = fader.AddComponent<Fader>();
            }
            return instance;
        }
    }

    public Fader FadeIn(float seconds) => Fade(1, seconds);
    public Fader FadeOut(float seconds) => Fade(0, seconds);
    public Fader LoadLevel(string sceneName) => Queue(() => { SceneManager.LoadScene(sceneName); return true; });

    private Fader Fade(float target, float seconds) =>
        Queue(() => (alpha = Math.Clamp(alpha + Math.Sign(target - alpha) * Time.deltaTime / seconds, 0f, 1f)) == target);

    private Fader Queue(Func<bool> step)
    {
        steps.Enqueue(step);
        return this;
    }

    void Update()
    {
        if (steps.Count > 0 && steps.Peek()())
            steps.Dequeue();
    }
}
