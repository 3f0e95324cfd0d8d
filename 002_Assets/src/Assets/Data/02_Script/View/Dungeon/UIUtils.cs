using UnityEngine;

// UI 도우미
public static class UIUtils
{
    // grid 아래의 오브젝트를 모두 grid 의 레이어로 맞춘다 (새로 만든 슬롯이 grid 와 같은 카메라에 보이도록)
    public static void changeRecursivelyLayer(UIGrid grid)
    {
        changeRecursivelyLayer(grid.transform, grid.gameObject.layer);
    }

    private static void changeRecursivelyLayer(Transform parent, int layer)
    {
        foreach (Transform child in parent)
        {
            child.gameObject.layer = layer;
            changeRecursivelyLayer(child, layer);
        }
    }
}
