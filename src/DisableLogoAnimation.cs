/*
 * Waits the set number of seconds, then switches off the object's Animator.
 */
using UnityEngine;
using System.Collections;

public class DisableLogoAnimation : MonoBehaviour {

    public float timing;
    IEnumerator Start()
    {
        yield return new WaitForSeconds(timing);
        GetComponent<Animator>().enabled = false;
    }
}
