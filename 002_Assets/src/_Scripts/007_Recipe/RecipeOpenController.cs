/*
 * When enabled, waits 0.2 seconds and then calls startRecipe on unitEquipController.
 */
using UnityEngine;

public class RecipeOpenController : MonoBehaviour
{
	public UnitEquipInfoController unitEquipController;

	private void OnEnable()
	{
		Util.GameExtensions.InvokeDelayed(this, delegate
		{
			this.unitEquipController.startRecipe();
		}, 0.2f);
	}
}
