/*
 * Stores an accordion group's transition mode and its duration and exposes both through
 * properties; the required attributes make Unity add a vertical layout group, a content size
 * fitter and a toggle group alongside it.
 */
namespace UnityEngine.UI.Extensions
{
    [RequireComponent(typeof(VerticalLayoutGroup))]
    [RequireComponent(typeof(ContentSizeFitter))]
    [RequireComponent(typeof(ToggleGroup))]
    [AddComponentMenu("UI/Extensions/Accordion/Accordion Group")]
    public class Accordion : MonoBehaviour
    {
        public enum Transition { Instant, Tween }

        [SerializeField]
        private Transition m_Transition = Transition.Instant;

        [SerializeField]
        private float m_TransitionDuration = 0.3f;

        public Transition transition
        {
            get { return m_Transition; }
            set { m_Transition = value; }
        }

        public float transitionDuration
        {
            get { return m_TransitionDuration; }
            set { m_TransitionDuration = value; }
        }
    }
}
