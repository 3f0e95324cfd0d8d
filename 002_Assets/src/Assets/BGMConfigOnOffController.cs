/*
 * Shows the on or off button layer for the BGM setting; toggleConfig flips the stored setting,
 * redraws the buttons and sends setBgm to the object named World.
 */
using UnityEngine;

public class BGMConfigOnOffController : MonoBehaviour
{
    public GameObject OnBtnLayer;
    public GameObject OffBtnLayer;

	void OnEnable ()
    {
        setBtn();
	}

    private void setBtn()
    {
        OnBtnLayer.SetActive(A.SO.gbf());
        OffBtnLayer.SetActive(!A.SO.gbf());
    }

    private void toggleConfig()
    {
        A.SO.C();

        setBtn();

        GameObject.Find("World").SendMessage("setBgm");
    }
}
