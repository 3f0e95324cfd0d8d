using AssemblyCSharp;
using UnityEngine;

public class RecipeOpenController : MonoBehaviour
{
	public UnitEquipInfoController unitEquipController;

	private void OnEnable()
	{
		RepeatTimer.StartTimer(this, delegate
		{
			this.unitEquipController.startRecipe();
		}, 0.2f);
	}
}
