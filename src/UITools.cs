/*
 * Holds the shared color picker and forwards OpenColorPicker requests to it.
 */
using UnityEngine;
using System;

public class UITools : MonoBehaviour {
	public GameObject ColorPickerGO;
	public UIColorPicker colorPicker {get;set;}
	
	void Awake () {
		// The object is switched on and back off around the lookup, so it starts hidden until
		// UIColorPicker.Open activates it.
		if (ColorPickerGO != null) {
			ColorPickerGO.SetActive(true);
			colorPicker = ColorPickerGO.GetComponent<UIColorPicker>();
			ColorPickerGO.SetActive(false);
		} else {
			Debug.LogWarning("UI Tools - Color Picker not found");
		}
	}
	
	public void OpenColorPicker (Color initialColor, Action<Color> OnChangeColor, Action OnOk, Action OnCancel) {
		colorPicker.Open(initialColor, OnChangeColor, OnOk, OnCancel);
	}
}
