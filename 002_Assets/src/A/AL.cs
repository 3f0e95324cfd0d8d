using UnityEngine;

namespace A
{
    /// <summary>
    /// 월드 맵에 놓이는 UI 하나의 게임 오브젝트입니다(TM이 움직입니다).
    /// </summary>
    public class AL
    {
        public GameObject zy;

        /// <summary>
        /// 사라지는 중이면 true.
        /// </summary>
        public bool zz;

        public AL(string name, bool visible)
        {
            zy = new GameObject(name);
            zy.SetActive(visible);
        }

        public AL(string name, GameObject prefab)
        {
            zy = prefab == null ? new GameObject(name) : (GameObject)Object.Instantiate(prefab);
            zy.name = name;
        }

        /// <summary>
        /// prefab 으로 만들고 왼쪽(true)이나 오른쪽을 보게 합니다.
        /// </summary>
        public AL(string name, GameObject prefab, bool faceLeft) : this(name, prefab)
        {
            C(faceLeft);
        }

        /// <summary>
        /// 부모 아래에 놓습니다.
        /// </summary>
        public void C(Transform parent)
        {
            zy.transform.parent = parent;
        }

        /// <summary>
        /// 자리를 옮깁니다.
        /// </summary>
        public void E(Vector3 position)
        {
            zy.transform.localPosition = position;
        }

        /// <summary>
        /// 움직이기 전에, 사라지는 중이 아니면 보이게 합니다.
        /// </summary>
        public void B()
        {
            if (!zz && !zy.activeSelf)
            {
                zy.SetActive(true);
            }
        }

        /// <summary>
        /// 왼쪽(true)이나 오른쪽을 보게 합니다.
        /// </summary>
        public void C(bool faceLeft)
        {
            Vector3 scale = zy.transform.localScale;
            scale.x = faceLeft ? -Mathf.Abs(scale.x) : Mathf.Abs(scale.x);
            zy.transform.localScale = scale;
        }

        public void D(bool visible)
        {
            zy.SetActive(visible);
        }
    }
}
