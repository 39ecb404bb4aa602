/*
 * Pulses the alpha of this object's material colour between 0 and 1: each frame alpha moves by
 * speed per second and reverses direction when it passes either end, so the colour fades in and
 * out.
 */
using UnityEngine;

public class BlinkRimScript : MonoBehaviour 
{
	public float speed;
	Material thisObjectMaterial;
	Color defaultColor;
	Color tempColor;
	float alpha;
	bool isDefaultValue = true;
	int timeDelay = 1;
	
	void Start () 
	{	
		thisObjectMaterial = gameObject.renderer.material;
		defaultColor = thisObjectMaterial.GetColor("_Color");
	}
	
	void Update()
	{
		// With speed 2 at 60 fps, alpha moves about 0.033 per frame, so one 0-to-1 sweep takes
		// half a second.
		alpha += speed * Time.deltaTime;
		if(alpha < 0){
			alpha = 0;
			speed *= -1;
		}
		
		if(alpha > 1){
			alpha = 1;
			speed *= -1;
		}
		
		defaultColor.a = alpha;
		thisObjectMaterial.SetColor("_Color",defaultColor);
	}
	
	void BlinkRim()
	{	
		if(isDefaultValue)
		{
			defaultColor.a = 0;
		}else
		{
			defaultColor.a = 1;
		}
		thisObjectMaterial.SetColor("_Color",defaultColor);
		Invoke("BlinkRim",timeDelay);
	}
}
