/*
 * Fits the UI to the screen width once at start. The parent is stretched horizontally by the
 * screen aspect ratio divided by 2:3. Each listed panel and object is then scaled by the inverse
 * factor, so it keeps its former width. For example, a 640×1136 screen gives 0.563 / 0.667 ≈ 0.845
 * on the parent.
 */
using UnityEngine;

public class FixScreenForiPhone5 : MonoBehaviour
{
    public UIScrollView[] AllPanals;
    public GameObject[] OtherObjToScale;
	void Start()
	{
        float deviceAspectRatio = (float) Screen.width / (float) Screen.height;
        transform.parent.transform.localScale = new Vector3(deviceAspectRatio / 0.666666666666f,1,1);
        // OtherObjToScale is processed only inside this check, so it is scaled only when AllPanals
        // is assigned.
        if (AllPanals != null)
        {
            // Each object's own x scale is multiplied by this inverse of the parent's. With the
            // parent at 0.845 an object at 1 becomes 1.183.
            float offset = 1 / transform.parent.transform.localScale.x;
            for (int i = 0; i < AllPanals.Length; i++)
            {
                AllPanals[i].gameObject.transform.localScale = new Vector3(AllPanals[i].gameObject.transform.localScale.x * offset, AllPanals[i].gameObject.transform.localScale.y, AllPanals[i].gameObject.transform.localScale.z);
            }
            for (int j = 0; j < OtherObjToScale.Length; j++)
            {
                OtherObjToScale[j].gameObject.transform.localScale = new Vector3(OtherObjToScale[j].gameObject.transform.localScale.x * offset, OtherObjToScale[j].gameObject.transform.localScale.y, OtherObjToScale[j].gameObject.transform.localScale.z);
                Debug.Log("ObjScale:" + OtherObjToScale[j].gameObject.transform.localScale);
            }
        }
	}
	void Update()
	{
	}
}
