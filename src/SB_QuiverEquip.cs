/*
 * Equips the selected quiver product, then saves the game manager state.
 */
using UnityEngine;

public class SB_QuiverEquip : SpecialButton {

	protected override void Action()
	{
		QuiverManager.Instance.EquipSelectedProduct();
		Singleton<GameManager>.Instance.Save();
	}
}
