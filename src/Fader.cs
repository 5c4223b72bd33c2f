using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Persistent screen fader. FadeIn, LoadLevel and FadeOut each queue one step and return the
/// fader, so Fader.Instance.FadeIn(d).LoadLevel(name).FadeOut(d) covers the screen, changes the
/// scene once it is covered and uncovers it again. Steps run one after another in unscaled time,
/// so they also run while the game is paused.
/// </summary>
public class Fader : MonoBehaviour
{
    #region Variables

    private static Fader instance;

    CanvasGroup Group;

    Queue<IEnumerator> Steps = new Queue<IEnumerator>();

    bool Running;

    #endregion

    #region Singleton

    /// <summary>
    /// Created on first use and kept across scenes. Unity's overloaded == treats a destroyed
    /// fader as null, so a new one is made then.
    /// </summary>
    public static Fader Instance
    {
        get
        {
            if (instance == null)
            {
                GameObject faderObject = new GameObject("Fader");
                DontDestroyOnLoad(faderObject);

                instance = faderObject.AddComponent<Fader>();
                instance.Group = faderObject.AddComponent<CanvasGroup>();
                instance.Group.alpha = 0;
                instance.Group.blocksRaycasts = false;
            }
            return instance;
        }
    }

    #endregion

    #region Steps

    /// <summary>
    /// Covers the screen: alpha up to 1 over duration seconds.
    /// </summary>
    public Fader FadeIn(float duration)
    {
        return Queue(Fade(1, duration));
    }

    /// <summary>
    /// Uncovers the screen: alpha down to 0 over duration seconds.
    /// </summary>
    public Fader FadeOut(float duration)
    {
        return Queue(Fade(0, duration));
    }

    public Fader LoadLevel(string sceneName)
    {
        return Queue(Load(sceneName));
    }

    Fader Queue(IEnumerator step)
    {
        Steps.Enqueue(step);
        if (!Running)
        {
            Running = true;
            StartCoroutine(RunSteps());
        }
        return this;
    }

    /// <summary>
    /// Runs the queued steps in order inside this one coroutine, which lives on the persistent
    /// fader, so a scene change does not stop it.
    /// </summary>
    IEnumerator RunSteps()
    {
        while (Steps.Count > 0)
        {
            IEnumerator step = Steps.Dequeue();
            while (step.MoveNext())
            {
                yield return step.Current;
            }
        }
        Running = false;
    }

    /// <summary>
    /// Moves alpha from where it is to target; while any alpha is left the fader blocks input.
    /// </summary>
    IEnumerator Fade(float target, float duration)
    {
        float start = Group.alpha;
        Group.blocksRaycasts = true;
        for (float time = 0; time < duration; time += Time.unscaledDeltaTime)
        {
            Group.alpha = Mathf.Lerp(start, target, time / duration);
            yield return null;
        }
        Group.alpha = target;
        Group.blocksRaycasts = target > 0;
    }

    IEnumerator Load(string sceneName)
    {
        SceneManager.LoadScene(sceneName);
        yield break;
    }

    #endregion
}
