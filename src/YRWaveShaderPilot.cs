/*
 * Owns the wave and foam materials and applies requested values to them from Update. Callers such
 * as YRWaveShader set the caustic texture, texture scale, calm/choppy factor, shininess, breaking
 * times, jumps and vertical speed. Update then writes the caustic texture only when flagged,
 * calm/choppy and shininess only when they differ from the last value written, and scroll offsets
 * and crest times every frame. SetWaveTexScale is the exception and writes to the material at
 * once.
 */
using UnityEngine;

public class YRWaveShaderPilot : MonoBehaviour
{
	public bool runInEditMode = false;
	public Material waveMaterial;
	public Material foamMaterial;
	public Texture2D caustic;

	private bool causticNeedUpdate;

	private Vector2 calmChoppyTexScale;

	public Vector4 breakingTimes;

	[Range(-1.0f, 1.0f)]
	public float factSideSpeed;
	
	public float sideSpeedMax = 1.0f;

    public float factDecal = 0.0f;
    public float lastDecal = 0.0f;
    public float sideDecal = 0.0f;
	public float sideDecalW = 0.0f;
    private float jumpDecal = 0.0f;
    public int jumpNumber = 0;
    private bool jumped;
	public float verticalDecal;
    public float verticalSpeed = 1.0f;

    public float waveDecal = -0.07f;

    public Vector2 startFoamOffset = Vector2.zero;
	
	[Range(0.0f, 1.0f)]
	public float calmVsShoppy = 0f;
	/// <summary>
	/// Starts at 0 like calmVsShoppy, so the material keeps its own _calmVSchoppy until a value
	/// other than 0 is set; lastShininess works the same way.
	/// </summary>
	private float lastCalmVsChoppy = 0f;
	[Range(0.0f, 1.0f)]
	public float shininess = 0f;
	private float lastShininess = 0f;
	
	private Vector2 tmpVec2;
	private Vector4 tmpVec4;

	void Update()
	{
		if(causticNeedUpdate)
		{
			UpdateCaustics();
		}
		UpdateCalmVsChoppy();
		UpdateShininess();
		UpdateWaveSpeed();
		UpdateCrestTimes();
	}

	private void UpdateCaustics()
	{
		waveMaterial.SetTexture("_BumpMapChoppy", caustic);
		causticNeedUpdate = false;
	}

	/// <summary>
	/// Only records the texture; it reaches _BumpMapChoppy on the next Update, and a second call
	/// before then simply replaces it.
	/// </summary>
	public void SetCausticTexture(ref Texture2D _causticTex)
	{
		causticNeedUpdate = true;
		caustic = _causticTex;
	}

	private void UpdateWaveTexScale()
	{
		waveMaterial.SetTextureScale("_BumpMapChoppy", calmChoppyTexScale);
		waveMaterial.SetTextureScale("_BumpMapCalm", calmChoppyTexScale);
	}

	public void SetWaveTexScale(Vector2 scale)
	{
		calmChoppyTexScale = scale;
		UpdateWaveTexScale();
	}

	private void UpdateCalmVsChoppy()
	{
		if(calmVsShoppy != lastCalmVsChoppy)
		{
			waveMaterial.SetFloat("_calmVSchoppy", calmVsShoppy);
			lastCalmVsChoppy = calmVsShoppy;
		}
	}
	
	/// <summary>
	/// Clamped to [0, 1]; the material, and so GetCalmVsChoppyFactor, changes only after the next
	/// Update.
	/// </summary>
	public void SetCalmChoppyFactor(float calmVSChoppyFactor)
	{
		calmVsShoppy = Mathf.Clamp01(calmVSChoppyFactor);
	}

	public float GetCalmVsChoppyFactor()
	{
		return waveMaterial.GetFloat("_calmVSchoppy");
	}
	private void UpdateShininess()
	{
		if(shininess != lastShininess)
		{
			waveMaterial.SetFloat("_Shininess", shininess);
			lastShininess = shininess;
		}
	}
	
	public void SetShininessFactor(float shininessFactor)
	{
		shininess = shininessFactor;
	}

	public float GetShininessFactor()
	{
		return waveMaterial.GetFloat("_Shininess");
	}

	private void UpdateWaveSpeed()
	{
		sideDecal = factSideSpeed;
        // Each Jump is consumed once, and several calls before one Update keep only the last
        // decal. The cast truncates toward zero, so 2.7 adds 2 and -1.5 adds -1.
        if(jumped)
        {
            jumpNumber += (int)jumpDecal;
            jumped = false;
        }
		// verticalDecal grows without bound; only its remainder mod 1 reaches the materials.
		verticalDecal += verticalSpeed * Time.deltaTime;

		float verticalDecalMod = verticalDecal % 1.0f;
		// C# float % keeps the dividend's sign, so jumpNumber 3 with waveDecal -0.07 gives -0.21,
		// not 0.79.
		float jumpNumberMod = (jumpNumber * waveDecal) % 1.0f;
		tmpVec4.Set(verticalDecalMod, jumpNumberMod, 1.0f, 1.0f);
		waveMaterial.SetVector("_WaveStuff", tmpVec4);

		tmpVec2.Set(verticalDecalMod, 0.0f);
		Vector2 newTextureOffSet = tmpVec2;
		waveMaterial.SetTextureOffset("_BumpMapCalm", newTextureOffSet);

		if(Time.frameCount % 500==0 )
		{
			ClampWaveTexturesOffsets();
		}

		float foamDecalX = (verticalDecal * 0.25f) % 1.0f;
		// For jumpNumber 100 this is -0.375. After adding startFoamOffset and applying % 1 again,
		// each component lies in (-1, 1).
		float foamDecalY = (-(jumpNumber * 0.00375f)) % 1.0f;
		tmpVec2.Set(foamDecalX, foamDecalY);

		tmpVec2 += startFoamOffset;
		tmpVec2.x %= 1.0f;
		tmpVec2.y %= 1.0f;
		foamMaterial.mainTextureOffset = tmpVec2;
	}

	private void ClampWaveTexturesOffsets()
	{
	}

	public void SetFactSideSpeed(float _factSideSpeed, float decal)
	{
		factSideSpeed = decal;
	}

    public void Jump(float decal)
    {
        jumpDecal = decal;
        jumped = true;
    }

	public void SetVerticalSpeed(float _verticalSpeed)
	{
		verticalSpeed = _verticalSpeed;
	}
	
	/*
	reset the offset of the foam texture
	*/
	public void ResetFoam()
	{
		// Float Random.Range includes both ends, so each offset component is in [0, 1].
		tmpVec2.Set(Random.Range(0.0f, 1.0f), Random.Range(0.0f, 1.0f));
		startFoamOffset = tmpVec2;
	}

	public void SetWaveBreakingTimes(Vector4 breakingTimes)
	{
		this.breakingTimes = breakingTimes;
	}

	public void UpdateCrestTimes()
	{
		// Copied to the foam material's _waveState every frame, even when unchanged.
		tmpVec4.Set(breakingTimes.x, breakingTimes.y, breakingTimes.z, breakingTimes.w);
		foamMaterial.SetVector("_waveState", tmpVec4);
	}
	
	/** Colors setters */
	public void SetColor(string name, Color color)
	{
		waveMaterial.SetColor(name,color);
	}
	public void SetMainColor(Color color)
	{
		waveMaterial.SetColor("_Color",color);
	}
	
	public void SetReflectColor(Color color)
	{
		waveMaterial.SetColor("_ReflectColor",color);
	}
	
	public void SetSpecColor(Color color)
	{
		waveMaterial.SetColor("_SpecColor",color);
	}
	
	public void SetFlatColor(Color color)
	{
		waveMaterial.SetColor("_Section1CC",color);
	}
	
	public void SetBottomColor(Color color)
	{
		waveMaterial.SetColor("_Section2CC",color);
	}
	
	public void SetLipColor(Color color)
	{
		waveMaterial.SetColor("_Section3CC",color);
	}
	
	/** Colors Getters */
	public Color32 GetMainColor()
	{
		// The implicit Color to Color32 conversion clamps each channel to [0, 1] and stores it as
		// a byte, so values above 1 are lost in all these getters.
		return waveMaterial.GetColor("_Color");
	}
	public Color32 GetReflectColor()
	{
		return waveMaterial.GetColor("_ReflectColor");
	}
	public Color32 GetSpecColor()
	{
		return waveMaterial.GetColor("_SpecColor");
	}
	public Color32 GetFlatColor()
	{
		return waveMaterial.GetColor("_Section1CC");
	}
	public Color32 GetBottomColor()
	{
		return waveMaterial.GetColor("_Section2CC");
	}
	public Color32 GetLipColor()
	{
		return waveMaterial.GetColor("_Section3CC");
	}

}
