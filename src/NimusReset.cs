/*
 * Puts this object and its trigger back under parentGO and hides the trigger.
 */
using UnityEngine;

public class NimusReset : MonoBehaviour
{
    public Transform parentGO;
    public GameObject trigger;

    public void Reset()
    {
        transform.parent = parentGO;
        trigger.transform.parent = parentGO;
        trigger.SetActive(false);
    }
}
