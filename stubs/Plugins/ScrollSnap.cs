// Stand-in for the UI Extensions ScrollSnap: pages through the children of its "Viewport/List" child.
namespace UnityEngine.UI.Extensions
{
    public class ScrollSnap : MonoBehaviour
    {
        public int CurrentScreen;

        void OnEnable()
        {
            CurrentScreen = 0;
            Move();
        }

        public void NextScreen()
        {
            if (CurrentScreen < transform.Find("Viewport/List").childCount - 1)
                CurrentScreen++;
            Move();
        }

        // One page is the viewport's width.
        void Move()
        {
            Transform list = transform.Find("Viewport/List");
            RectTransform viewport = list == null ? null : list.parent.GetComponent<RectTransform>();
            if (viewport != null)
                list.localPosition = new Vector3(-CurrentScreen * viewport.sizeDelta.x, list.localPosition.y, list.localPosition.z);
        }
    }
}
