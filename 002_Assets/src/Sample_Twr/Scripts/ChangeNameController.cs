/*
 * Checks a new user name locally, sends it through the manager's E call and reports the outcome
 * with toasts. An empty name or one whose weighted length exceeds 14 is rejected before any
 * request is made.
 */
using A;
using UnityEngine;

public class ChangeNameController : MonoBehaviour
{
    public UIInput UserNameInput;

    private void Start()
    {
    }

    private void Update()
    {
    }

    public void changeUserName()
    {
        string text = this.UserNameInput.text;
        if (string.IsNullOrEmpty(text))
        {
            MainViewController.ToastAlert("변경 이름을 입력해 주세요.");
        }
        else if (this.GetStringLength(text) > 14)
        {
            MainViewController.ToastAlert("변경 이름을 최대 범위 안에서 입력해 주세요.");
        }
        else
            MainDataManager.GetEquipCharManager().E(text, new System.Action<VLB>(this.cbChangeUserName));
    }

    private void cbChangeUserName(VLB result)
    {
        // On success the manager's B is called with MEB.VBB.B and the popup hides. On failure the
        // three known RESULT_CODE values pick specific messages; any other keeps the generic one.
        // The failure message is passed through MR.B before display.
        if (result.RESULT)
        {
            MainDataManager.GetEquipCharManager().B(MEB.VBB.B);
            MainViewController.ToastAlert("이름 변경을 완료하였습니다.");
            this.gameObject.SetActive(false);
        }
        else
        {
            string bText = "이름 변경 중 오류가 발생했습니다.";
            string resultCode = result.RESULT_CODE;
            switch (resultCode)
            {
                case "PROHIBITE_NAME":
                    bText = "사용할 수 없는 단어가 포함된 이름입니다.";
                    break;
                case "SAME_NAME_EXIST":
                    bText = "이미 같은 이름을 가진 유저가 있습니다.";
                    break;
                case "NONE_CHANGE_NAME":
                    bText = "이름 변경권이 없습니다.";
                    break;
            }
            MainViewController.ToastAlert(MR.B(bText));
        }
    }

    /// <summary>
    /// Counts each UTF-16 char below 128 as 1 and every other char as 2, so a surrogate pair counts
    /// 4.
    /// </summary>
    private int GetStringLength(string s)
    {
        int num = 0;
        string str = s;
        for (int index = 0; index < str.Length; ++index)
        {
            int ch = (int)str[index];
            if (ch < 128)
            {
                ++num;
            }
            else
                num += 2;
        }
        return num;
    }
}
