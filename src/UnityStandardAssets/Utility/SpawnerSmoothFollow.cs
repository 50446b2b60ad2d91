/*
 * Keeps follow settings editable in the Inspector through SerializeField, with distance 10 and
 * height 5 by default; LateUpdate requests GetTargetTransform while no target is assigned.
 */
using UnityEngine;

namespace UnityStandardAssets.Utility
{
    public class SpawnerSmoothFollow : MonoBehaviour
    {

        // The target we are following
        [SerializeField]
        private Transform target;
        [SerializeField]
        private float rotationDamping;
        [SerializeField]
        private float heightDamping;
        [SerializeField]
        private float distance = 10.0f;
        [SerializeField]
        private float height = 5.0f;


        private void Start()
        {

        }
        public void GetTargetTransform()
        {

        }

        private void LateUpdate()
        {
            // Unity's bool conversion is false both for null and for a destroyed object, so either
            // case triggers the request.
            if (!target) {
                GetTargetTransform();
            }
        }
    }

}
