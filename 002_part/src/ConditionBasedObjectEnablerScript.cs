/*
 * Shows one of two objects from a boolean and fills two value fields. SetValue activates
 * trueEnablerObject when true and falseEnablerObject when false, skips whichever is unassigned,
 * then passes title and detail on.
 */
using UnityEngine;

public class ConditionBasedObjectEnablerScript : MonoBehaviour {

	public GameObject trueEnablerObject;
	public GameObject falseEnablerObject;
	
	public ValueEditScript titleObject;
	public ValueEditScript detailObject;
	
	int _index;
	public int index{
		get {
			return _index;
		}
		set {
			_index = value;
		}
	}
	public bool DebugIstrue;
	
	public void SetValue(bool isTrue, string title, string detail){
DebugIstrue = isTrue;
		
		if(trueEnablerObject != null){
			NGUITools.SetActive(trueEnablerObject.gameObject,isTrue);
		}
		
		if(falseEnablerObject != null){
			NGUITools.SetActive(falseEnablerObject.gameObject,!isTrue);		
		}
		
		// Unlike the enabler objects, these two references are not null-checked, so both must be
		// assigned.
		titleObject.SetValue(title);
		detailObject.SetValue(detail);
	}
}
