/*
 * Hides its GameObject after it has been active longer than lifeTime seconds, and OnEnable resets
 * the timer so the object can be re-enabled and reused.
 */
using UnityEngine;

public class EffectLifeTime : MonoBehaviour {
    private float curTime;
    public float lifeTime = 1;
	
    void OnEnable()
    {
        curTime = 0;
    }

	// Update is called once per frame
	void Update () {
        curTime += Time.deltaTime;
        if (curTime > lifeTime)
        {
            curTime = 0;
            this.gameObject.SetActive(false);
        }
	}
}
