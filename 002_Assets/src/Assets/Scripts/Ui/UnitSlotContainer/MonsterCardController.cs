/*
 * Fills one card from a UnitInfo and relays it by SendMessage; setMonster, reached by SendMessage
 * from the list, must run before the other private methods, which read the stored unit.
 */
using UnityEngine;

public class MonsterCardController : MonoBehaviour 
{
    public UISprite MonsterHeadSprite;
    public UISlider RankSlider;
    public UISprite JobTypeSprite;
    public GameObject SelectedLayer; 
    

    private UnitInfo monster;

	void Start () 
    {
	
	}
	
	// Update is called once per frame
	void Update () 
    {
	
	}
    
    private void setMonster(UnitInfo monster)
    {
        this.monster = monster;
        MonsterHeadSprite.spriteName = monster.SPRITE_NAME;
        // Rank 6 fills the bar; rank 3 fills half.
        RankSlider.sliderValue = monster.RANK / 6f;
        A.KR.B(JobTypeSprite, monster.JOB_TYPE);
        this.gameObject.name = monster.CARD_NAME(1);
    }

    private void showMonsterInfo()
    {
        // Both messages go to the object named 04_Team; only MONSTER uses showMonsterInfo.
        if (monster.HERO_TYPE == "MONSTER")
        {
            GameObject.Find("04_Team").SendMessage("showMonsterInfo", monster);
        }
        else
        {
            GameObject.Find("04_Team").SendMessage("showGrowInfo", monster);
        }
    }

    private void selectMonster()
    {
        // The receiver is the transform four levels up.
        gameObject.transform.parent.parent.parent.parent.SendMessage("selectMonster", monster.UNIT_SEQ);
    }

    public void setSelected(bool selected)
    {
        if (SelectedLayer != null)
        {
            SelectedLayer.SetActive(selected);
        }
    }
}
