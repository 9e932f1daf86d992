/*
 * Holds the settings for an accordion group: whether items change instantly or through a tween,
 * and how long that tween lasts in seconds. The RequireComponent attributes make Unity add the
 * vertical layout, content size fitter and toggle group alongside it.
 */
using UnityEngine.Events;

namespace UnityEngine.UI.Extensions
{
    [RequireComponent(typeof(VerticalLayoutGroup))]
    [RequireComponent(typeof(ContentSizeFitter))]
    [RequireComponent(typeof(ToggleGroup))]

    [AddComponentMenu("UI/Extensions/Accordion/Accordion Group")]
    public class Accordion : MonoBehaviour
    {
        public enum Transition
        {
            Instant,
            Tween
        }

        [SerializeField]
        private Transition m_Transition = Transition.Instant;

        [SerializeField]
        private float m_TransitionDuration = 0.3f;

        public Accordion.Transition transition { get { return m_Transition; } set { m_Transition = value; } }  
        public float transitionDuration { get { return m_TransitionDuration; } set { m_TransitionDuration = value; } }
    }
}
