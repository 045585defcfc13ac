using UnityEngine;
using System.Collections;

public class TimeTriggerController : MonoBehaviour {
    public float[] triggerTime;
    public float startDelay;
    public bool loop=false;
    public bool startTriggerOn = true;

    Cannon cannon;
    // Use this for initialization
    void OnEnable() {
        cannon = GetComponent<Cannon>();
        StartCoroutine(triggerController());
    }

    /// <summary>
    /// Each triggerTime entry is a wait followed by one toggle. The cannon is forced on after every
    /// pass, so only the first pass can start off.
    /// </summary>
    private IEnumerator triggerController() {
        if (startTriggerOn) {
            if (!cannon.isTriggerOn) {
                cannon.triggerOn();
            }
        } else {
            cannon.triggerOff();
        }
        yield return new WaitForSeconds(startDelay);
        do {
            for (int i = 0; i < triggerTime.Length; i++) {
                yield return new WaitForSeconds(triggerTime[i]);
                if (cannon.isTriggerOn) {
                    cannon.triggerOff();
                } else {
                    cannon.triggerOn();
                }
            }

            //even if the after triggering the last one, we are still at the same state that we were in before triggering.. so just need to reverse it to get into the starting state.. this is important for proper looping of the while cycle
            if (!cannon.isTriggerOn) {
                cannon.triggerOn();
            }
        } while (loop);
    }

    /// <summary>
    /// Disabling leaves the cannon off. OnEnable restarts the schedule from the beginning.
    /// </summary>
    void OnDisable() {
        cannon.triggerOff();
        StopAllCoroutines();
    }
}
