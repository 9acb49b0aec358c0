// Stand-in for the dual-wield add-on that the plug-in depends on.
using UnityEngine;

namespace Balrond.DualMastery.Assets
{
    public class AnimatorLease : MonoBehaviour { }

    public class PairedAnimationState : MonoBehaviour
    {
        public static PairedAnimationState Resolve(Player player)
        {
            return (PairedAnimationState)player.GetComponent(typeof(PairedAnimationState));
        }
    }

    public class AnimationControllerService
    {
        public void Refresh(Player player)
        {
            if (player.m_animator.GetComponent(typeof(AnimatorLease)) == null)
                player.m_animator.gameObject.AddComponent<AnimatorLease>();
        }

        public void ReleaseOwnController(AnimatorLease lease, Animator animator, bool restore)
        {
            animator.gameObject.components.Remove(lease);
        }
    }
}

namespace Balrond.DualMastery.Compatibility
{
    public class ExternalAnimationCompatibility : MonoBehaviour
    {
        public static ExternalAnimationCompatibility Resolve(Player player, bool create)
        {
            var found = (ExternalAnimationCompatibility)player.GetComponent(typeof(ExternalAnimationCompatibility));
            return found == null && create ? player.gameObject.AddComponent<ExternalAnimationCompatibility>() : found;
        }
    }
}
