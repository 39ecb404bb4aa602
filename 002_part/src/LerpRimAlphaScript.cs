/*
 * Pulses the rim alpha of this object's material between alphaLerpMinVal and alphaLerpMaxVal,
 * pushing rimPower and amount to the shader every frame.
 */
using UnityEngine;

public class LerpRimAlphaScript : MonoBehaviour {
	private Material thisMaterial;
	private float alphaLerpVal;
	
	public float alphaLerpMinVal=0.45f;
	public float alphaLerpMaxVal=0.65f;
	public float speed=50;
	
	public float amount=0.05f;
	public float rimPower=1.5f;

	private float delta=1;


		// Use this for initialization
	void Start () {
		thisMaterial=gameObject.renderer.material;
		alphaLerpVal=alphaLerpMinVal;
	}
	
	// Update is called once per frame
	void Update () {
		thisMaterial.SetFloat("_RimPower",rimPower);
		thisMaterial.SetFloat("_Amount",amount);
		
		alphaLerpVal= Mathf.Clamp(alphaLerpVal + Time.deltaTime * speed * delta, alphaLerpMinVal, alphaLerpMaxVal);

		thisMaterial.SetColor("_RimColor",new Color(1,1,1,alphaLerpVal));
		// delta flips sign at each bound, so the clamped alpha ping-pongs; with speed 50 the
		// default 0.2 span is crossed in about 0.004 s.
		if(alphaLerpVal<=alphaLerpMinVal)
		{
			delta=1;
		}
		if(alphaLerpVal>=alphaLerpMaxVal)
		{
			delta=-1;
		}
	}
}
