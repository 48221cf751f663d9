// Stand-in for the Spine Unity runtime (namespace Spine.Unity): the skeleton components.
using UnityEngine;

namespace Spine.Unity
{
    public class SkeletonGraphic : MonoBehaviour
    {
        private AnimationState m_AnimationState;

        public AnimationState AnimationState
        {
            get
            {
                if (m_AnimationState == null)
                {
                    m_AnimationState = new AnimationState();
                }
                return m_AnimationState;
            }
        }
    }

    public class SkeletonAnimation : MonoBehaviour
    {
    }
}
