// Stand-in for NGUI 2.x's UISlider: holds its value (0 to 1) and sends functionName with the new
// value when it changes: to eventReceiver when there is one, else to its own object and children.
using UnityEngine;

public class UISlider : MonoBehaviour
{
	public GameObject eventReceiver;
	public string functionName = "OnSliderChange";

	float mValue = 1f;

	public float sliderValue
	{
		get { return mValue; }
		set
		{
			float v = Mathf.Clamp01(value);
			if (v == mValue) return;
			mValue = v;
			if (string.IsNullOrEmpty(functionName)) return;
			if (eventReceiver != null) eventReceiver.SendMessage(functionName, mValue, SendMessageOptions.DontRequireReceiver);
			else gameObject.BroadcastMessage(functionName, mValue, SendMessageOptions.DontRequireReceiver);
		}
	}
}
