using UnityEngine;
using A;

//장신구 상세 정보 : 아이템 상세 정보 화면이 장신구를 보여준다 (setAccessoryInfo)
public class AccDetailInfoController : ItemDetailInfoController {
}
