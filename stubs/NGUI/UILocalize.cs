// Stand-in for NGUI 2.x's UILocalize: sets the text of the UILabel on its GameObject to
// Localization.Localize(key), on Start, when enabled again after that, and on OnLocalize.
using UnityEngine;

public class UILocalize : MonoBehaviour
{
	public string key;

	bool mStarted;

	void Start()
	{
		mStarted = true;
		Localize();
	}

	void OnEnable()
	{
		if (mStarted) Localize();
	}

	void OnLocalize()
	{
		Localize();
	}

	public void Localize()
	{
		if (string.IsNullOrEmpty(key)) return;
		UILabel lbl = GetComponent<UILabel>();
		if (lbl != null) lbl.text = Localization.Localize(key);
	}
}
