/*
 * Pulses the object's scale forever with iTween. After loadtime seconds it scales by 0.5, the
 * completion callback Xiao scales it back by 2, and that completion calls Da, which waits loadtime
 * again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class WithButtonAnimation : MonoBehaviour
{
    // Start is called before the first frame update
    [SerializeField]private float loadtime = 0.5f;
    void Start()
    {
        Da();
    }
    void Da() 
    {
        StartCoroutine(BianDa());
    }
    IEnumerator BianDa() 
    {
        yield return new WaitForSeconds(loadtime);
        // Halving and then doubling returns the scale to its start, for example 1 to 0.5 to 1, so
        // the loop does not drift.
        iTween.ScaleBy(this.gameObject, iTween.Hash("x", 0.5, "y", 0.5, "looptype", iTween.LoopType.none, "speed", 0.5f, "EaseType", "linear", "oncomplete", "Xiao", "onupdatetarget", this.gameObject));
    }
    void Xiao() 
    {
        StartCoroutine(BianXiao());
    }
    IEnumerator BianXiao()
    {
        yield return null;
        iTween.ScaleBy(this.gameObject, iTween.Hash("x", 2f, "y", 2f, "looptype", iTween.LoopType.none, "speed", 0.5f, "EaseType", "linear", "oncomplete", "Da", "onupdatetarget", this.gameObject));
    }
}
