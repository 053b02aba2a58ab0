/*
 * Bodyboard rider display. On construction it finds the bodyboarder animation controller in the
 * scene. setTexturesAndMeshes then picks the rider model, caches the shared materials of the body,
 * board, fin and hair objects, and applies the user's outfit and a silhouette colour taken from
 * the wave colour. SetDebugColor tints those cached materials.
 */
using UnityEngine;
using System.Collections.Generic;

public class YRRiderDisplayBodyboard : YRRiderDisplay
{
	private Material body = null;
	private Material board = null;
	private Material fins = null;
	private Material hairs = null;
	
	protected Dictionary<YRRiderAnimation,string> __animationMapping;

	/************************ Init rider method ********************************/
	public YRRiderDisplayBodyboard()
	{
		__animationMapping = new Dictionary<YRRiderAnimation, string>();
		
		// If "Engine/RiderControl" is missing, animCtrl is left unassigned and nothing is logged.
		// A warning is logged only when the object exists but lacks the component.
		GameObject riderControlGO = GameObject.Find("Engine/RiderControl");
		if (riderControlGO != null) {
			animCtrl = riderControlGO.GetComponent<BodyboarderAnimController>();
			if (animCtrl == null) Debug.LogWarning("Engine/RiderControl::RiderAnimController NOT FOUND");
		}
	}
	
	public override void setTexturesAndMeshes(int _idMeshBody, int _idMeshBoard, Texture _textBody, Texture _textBoard, int _idMeshFins, Texture _textFins)
	{
		// Only id 3 selects a model, the light rider. Ids 1, 2 and any other value leave
		// __rider3DObject as it was before this call.
		switch (_idMeshBody)
		{
			case 1:
				break;
			case 2:
				break;
			case 3:
				if (AppParams.Instance.logRider) Debug.Log("[YRRiderDisplayBodyboard] - Select Light rider");
				ShowRiderLight();
				__rider3DObject = __riderLight;
				break;
		}

		FillAnimationMapping();
		
		__socle = GameObject.Find("socle");
		setObject(__rider3DObject);

		// Each Find must return an object, because .renderer is read on its result directly. A
		// sharedMaterial is the asset shared by every renderer using it, so later colour changes
		// affect all of them.
		body = GameObject.Find("root_skeleton_light").renderer.sharedMaterial;
		board = GameObject.Find("bodyboard").renderer.sharedMaterial;
		fins = GameObject.Find("palme_droite").renderer.sharedMaterial;
		hairs = GameObject.Find("hair").renderer.sharedMaterial;
		
		UpdateOutfit();
		UpdateColor();
	}

	protected override void CheckMaterials()
	{

	}

	public void UpdateTextures(Texture bodyTex, Texture boardTex, Texture finsTex) {
		YRRiderConfigs.Instance.outfitOLD.SetTextures(bodyTex, boardTex, finsTex);
	}
	
	public void UpdateOutfit() {
		UserCustomization customization = GameManager.Instance.GetUserCustomization();
		// With no user (engine-only mode) the rider keeps the outfit of the scene.
		if (customization != null)
			YRRiderConfigs.Instance.outfit.Equip(customization);
	}

	public override void UpdateColor() {
		Color botColor = YREnvironment.Instance.waveMainColor;
		// Alpha is forced to 1 so the silhouette is fully opaque, whatever the wave colour's
		// alpha.
		botColor.a = 1f;
		YRRiderConfigs.Instance.outfitOLD.SetSilhouetteColor(botColor);
	}

	private void FillAnimationMapping() {
	}

	private void PlayAnimation(YRRiderAnimation anim) {
		// The dictionary indexer throws KeyNotFoundException when anim has no entry in
		// __animationMapping.
		__rider3DObject.animation.Play(__animationMapping[anim]);
	}

	public void SetDebugColor(Color color) {
		// Color is a struct, so forcing alpha to 1 changes only this copy. Materials left null,
		// such as before setTexturesAndMeshes has run, are skipped.
		color.a = 1f;
		if (body != null) body.SetColor("_Color", color);
		if (board != null) board.SetColor("_Color", color);
		if (fins != null) fins.SetColor("_Color", color);
		if (hairs != null) hairs.SetColor("_Color", color);
	}
}
