/*
 * Drives an RGB color editor. Open activates the object, stores the start color and three
 * callbacks, and sets the three sliders. Each SetRedColor, SetGreenColor or SetBlueColor call
 * changes one channel of currentColor, refreshes the swatch and labels, and reports the color
 * through OnChangeColor. ClickOk hides the picker, then calls OnOk. ClickCancel first restores
 * initialColor and reports it through OnChangeColor, hides the picker, then calls OnCancel. Open
 * must run before Close, Cancel or the click handlers, since it caches the GameObject they
 * deactivate.
 */
using UnityEngine;

public class UIColorPicker : MonoBehaviour {
	private GameObject myGameObject;
	public Color initialColor;
	public Color currentColor;
	public System.Action<Color> OnChangeColor;
	public System.Action OnOk;
	public System.Action OnCancel;

	public UISprite currentColorSprite;

	public UILabel RedLabel;
	public UILabel GreenLabel;
	public UILabel BlueLabel;

	public UISlider RedSlider;
	public UISlider GreenSlider;
	public UISlider BlueSlider;

	public void Open (Color startColor, System.Action<Color> OnChangeColor, System.Action OnOk, System.Action OnCancel) {
		Debug.Log ("Open Color picker");
		if (myGameObject == null) {
			myGameObject = gameObject;
		}
		myGameObject.SetActive (true);
		// Alpha is forced to 1, so both initialColor and currentColor start opaque, and the
		// channel setters never change alpha.
		startColor.a = 1;

		initialColor = startColor;
		currentColor = startColor;
		this.OnChangeColor = OnChangeColor;
		this.OnOk = OnOk;
		this.OnCancel = OnCancel;

		InitSliders (startColor);
	}

	public void Close () {
		Debug.Log ("Close Color picker");
		myGameObject.SetActive (false);
	}

	public void Cancel () {
		// Reporting initialColor through OnChangeColor undoes any live previews that callback
		// applied while the sliders moved.
		currentColor = initialColor;
		if (OnChangeColor != null) {
			OnChangeColor(initialColor);
		}
		Close ();
	}

	private void InitSliders (Color color) {
		RedSlider.sliderValue = color.r;
		GreenSlider.sliderValue = color.g;
		BlueSlider.sliderValue = color.b;
	}

	private void UpdateCurrentColor () {
		UpdateCurrentColorSprite ();
		UpdateCurrentColorLabels ();
		
		if (OnChangeColor != null) {
			Debug.Log ("OnChangeColor");   
			OnChangeColor(currentColor);
		}
	}
	
	private void UpdateCurrentColorSprite () {
		if (currentColorSprite != null) {     
			currentColorSprite.color = currentColor;
		}
	}
	
	private void UpdateCurrentColorLabels () {
		// Channels in 0..1 are shown as 0..255 and truncated by the int cast: r = 0.5 gives 127.5,
		// which is shown as 127.
		RedLabel.text   = "R : " + (int)(currentColor.r * 255);
		GreenLabel.text = "G : " + (int)(currentColor.g * 255);
		BlueLabel.text  = "B : " + (int)(currentColor.b * 255);
	}
	
	public void SetRedColor (float red) {
		currentColor.r = red;
		UpdateCurrentColor ();
	}
	
	public void SetGreenColor (float green) {
		currentColor.g = green;
		UpdateCurrentColor ();
	}
	
	public void SetBlueColor (float blue) {
		currentColor.b = blue;
		UpdateCurrentColor ();
	}

	public void ClickOk () {
		Close ();
		if (OnOk != null) {
			OnOk();
		}
	}

	public void ClickCancel () {
		Cancel ();
		if (OnCancel != null) {
			OnCancel();
		}
	}
}
