/*
 * Pulses this object: DoScale records the current scale, grows to 110% of it over 0.5 s, then
 * returns to the recorded scale over 0.2 s. A call made mid-pulse records the enlarged scale as
 * its return target.
 */
using UnityEngine;

public class GravityLevelScaler : MonoBehaviour
{
	private Vector3 normalScale = Vector3.zero;

    public void DoScale()
    {
        this.normalScale = new Vector3(this.gameObject.transform.localScale.x, this.gameObject.transform.localScale.y, this.gameObject.transform.localScale.z);
        iTween.ScaleTo(this.gameObject, iTween.Hash("x", this.normalScale.x * 1.1, "y", this.normalScale.y * 1.1, "z", this.normalScale.z * 1.1, "time", 0.5, "onComplete", "ScaleToNormal"));
    }

    private void ScaleToNormal()
    {
        iTween.ScaleTo(this.gameObject, iTween.Hash("x", this.normalScale.x, "y", this.normalScale.y, "z", this.normalScale.z, "time", 0.2));
    }
}
