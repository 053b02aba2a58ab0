using UnityEngine;

/// <summary>
/// Loads the next level in the background. The loaded level replaces the current one only once
/// its activation is allowed, either when the load starts or later through AllowSceneActivation
/// (the login, the play buttons, the splash screen's skip button).
/// </summary>
public class BackgroundSceneLoader : Singleton<BackgroundSceneLoader>
{
	protected AsyncOperation	m_LoadingOperation = null;
	protected string			m_LoadingLevel = string.Empty;

	public void LoadLevelInBackground(string _level, bool _allowSceneActivation = false)
	{
		// A load still waiting for its activation is not cancelled; only the new one is followed
		// from here on.
		if (IsLoading())
		{
			Debug.LogWarning("[BackgroundSceneLoader] " + m_LoadingLevel + " is still loading while " + _level + " starts");
		}

		Debug.Log("[BackgroundSceneLoader] Loading " + _level + " in background (activation allowed: " + _allowSceneActivation + ")");
		m_LoadingLevel = _level;
		m_LoadingOperation = Application.LoadLevelAsync(_level);
		m_LoadingOperation.allowSceneActivation = _allowSceneActivation;
	}

	/// <summary>
	/// Lets the level being loaded replace the current one. With no level loading it does
	/// nothing: it is not kept for the next load, which must allow its own activation.
	/// </summary>
	public void AllowSceneActivation()
	{
		if (!IsLoading())
		{
			Debug.Log("[BackgroundSceneLoader] AllowSceneActivation: no level is loading");
			return;
		}

		Debug.Log("[BackgroundSceneLoader] Activation allowed for " + m_LoadingLevel);
		m_LoadingOperation.allowSceneActivation = true;
	}

	public bool IsLoading()
	{
		return m_LoadingOperation != null && !m_LoadingOperation.isDone;
	}

	/// <summary>
	/// From 0 to 100. The engine's progress stops at 0.9 while the activation is not allowed,
	/// which means the level is loaded and only waits to be shown, so 0.9 gives 100: the loading
	/// labels hide and the splash screen's skip button comes back at that point. 0 before any
	/// load, 100 once the last load is done.
	/// </summary>
	public float GetCurrentLoadingProgress()
	{
		if (m_LoadingOperation == null)
			return 0f;
		if (m_LoadingOperation.isDone)
			return 100f;

		return Mathf.Clamp01(m_LoadingOperation.progress / 0.9f) * 100f;
	}
}
