// Stand-in for the standard assets' LookatTarget camera script (not its code): the mission arrow.
using UnityEngine;

namespace UnityStandardAssets.Cameras {
    public class LookatTarget : MonoBehaviour {
        public Transform target;

        /// <summary>Targets the active object tagged LookAtTarget, the tag the missions set.</summary>
        public void FindAndTargetPlayer() {
            var found = GameObject.FindGameObjectWithTag("LookAtTarget");
            target = found ? found.transform : null;
        }

        /// <summary>Looks again when it has no target, or the target went inactive or lost its tag.</summary>
        void Update() {
            if (target == null || !target.gameObject.activeInHierarchy || !target.CompareTag("LookAtTarget")) {
                FindAndTargetPlayer();
            }
            if (target) {
                transform.LookAt(target.position);
            }
        }
    }
}
