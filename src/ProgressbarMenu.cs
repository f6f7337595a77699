/*
 * Two-sprite progress bar. Start records the front sprite's full width. DoCountown shows both
 * sprites and fills the front over a number of seconds, then hides them. Reset hides the bar and
 * raises a shared exit flag briefly, which stops countdowns that are already running.
 */
using System.Collections;
using UnityEngine;

public class ProgressbarMenu : MonoBehaviour
{
    public tk2dSlicedSprite back;
    public tk2dSlicedSprite front;

    private float hundredpercent;
    private bool coroutineexit = false;


    // Use this for initialization
    void Start()
    {
        // The width is read before Deactivate, so the front sprite's width as placed in the scene
        // counts as 100%. Calling Updatepercentage before Start scales against 0.
        hundredpercent = front.dimensions.x;
        Deactivate();
    }

    public void Updatepercentage(float perc)
    {
        // perc is not clamped. With a full width of 200, 0.5 gives 100 and 1.5 gives 300.
        front.dimensions = new Vector2(hundredpercent * perc, front.dimensions.y);
    }

    public void Activate()
    {
        front.GetComponent<Renderer>().enabled = true;
        back.GetComponent<Renderer>().enabled = true;

        Updatepercentage(0.0f);
    }

    public void Deactivate()
    {
        front.GetComponent<Renderer>().enabled = false;
        back.GetComponent<Renderer>().enabled = false;

    }

    public void DoCountown(float timer)
    {
        Activate();
        StartCoroutine(ProgressAndDeactivate(timer));
    }


    public IEnumerator ProgressAndDeactivate(float timer)
    {
        // A countdown started while a Reset's exit flag is up waits for it to drop, so the flag
        // stops only the countdowns that were running before.
        while (coroutineexit)
            yield return null;
        for (float time = 0; time < timer; time += Time.deltaTime)
        {
            // The fraction is time/timer. For example, with a timer of 4, one second in gives
            // 0.25. The loop stops just short of 1, and a timer of 0 or less skips it and hides
            // the bar at once.
            Updatepercentage(1.0f / timer * time);
            if (coroutineexit)
                yield break;

            yield return new WaitForEndOfFrame();

        }
        Deactivate();
    }

    public void Reset()
    {
        StartCoroutine(CoroutineKiller());
        Deactivate();
    }

    public IEnumerator CoroutineKiller()
    {
        coroutineexit = true;
        // WaitForSeconds counts scaled time, so multiplying by timeScale keeps the flag up for
        // about 0.2 real seconds. For example, at timeScale 2 it waits 0.4 scaled seconds.
        yield return new WaitForSeconds(0.2f * Time.timeScale);
        coroutineexit = false;
    }

}
