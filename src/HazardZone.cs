/*
 * Runs a shrinking hazard zone in up to three stages. Each stage is a 60 s realtime wait, then a
 * ten-tick on-screen countdown, then 10 s of realtime shrinking toward a smaller scale. Update
 * turns the startCountDown flag into the repeating TimerCounter call. TimerCounter turns
 * isShrinking on, and DisableShrink turns it off and queues the next stage.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class HazardZone : MonoBehaviour
{
    private float CountDownValue = 10;
    /// <summary>
    /// Stage number from 1 to 3; Update uses it to pick the target scale.
    /// </summary>
    private int ShrinkCount = 1;
    public bool isShrinking;
    public bool startCountDown;
    public Text ZoneLog;
    private Image ZoneBG;
    private Transform m_transform;
    [SerializeField]
    private AudioSource danger;

    void Start()
    {
        m_transform = transform;
        ZoneBG = ZoneLog.transform.GetComponentInParent<Image>();

        StartCoroutine(CountDown());
    }

    void Update()
    {
        if (startCountDown)
        {
            // The flag is cleared at once, so the repeating call is scheduled only once per stage.
            InvokeRepeating("TimerCounter", 1, 1);
            startCountDown = false;
            ZoneBG.enabled = true;
            danger.Play();
        }

        if(isShrinking)
        {
            // Each stage eases the scale toward a smaller target at a rate per second, scaled by
            // the unscaled frame time, so the zone closes alike at every frame rate and on the
            // same clock as the realtime waits.
            switch (ShrinkCount)
            {
                case 1:
                    m_transform.localScale = Vector3.Lerp(m_transform.localScale, new Vector3(240, 240, 240), 0.4f * Time.unscaledDeltaTime);
                    break;
                case 2:
                    m_transform.localScale = Vector3.Lerp(m_transform.localScale, new Vector3(180, 180, 180), 0.6f * Time.unscaledDeltaTime);
                    break;
                case 3:
                    m_transform.localScale = Vector3.Lerp(m_transform.localScale, new Vector3(110, 110, 110), 0.08f * Time.unscaledDeltaTime);
                    break;
            }
        }
    }

    void TimerCounter()
    {
        // Starting from 10, the ticks show 9 down to 0. The tenth tick, about 10 s after the
        // first, reaches 0 and ends the countdown.
        CountDownValue--;
        ZoneLog.text = "SHRINKING HAZARD ZONE IN <color=#bf2424>" + (int)CountDownValue +" S</color>. If You Got Out Of The Zone Your Helath Will Start Decreasing.";

        if (CountDownValue <= 0)
        {
            CancelInvoke("TimerCounter");
            CountDownValue = 10;
            isShrinking = true;
            ZoneBG.enabled = true;
            startCountDown = false;

            StartCoroutine(DisableShrink());
        }
    }

    IEnumerator DisableShrink()
    {
        yield return new WaitForSecondsRealtime(10f);
        isShrinking = false;
        ZoneLog.text = string.Empty;
        ZoneBG.enabled = false;

        // After stage 3 no new countdown starts, so the zone keeps its last scale.
        if (ShrinkCount < 3)
        {
            ShrinkCount += 1;
            StartCoroutine(CountDown());
        }
    }

    IEnumerator CountDown()
    {
        yield return new WaitForSecondsRealtime(60f);
        startCountDown = true;
    }

}
