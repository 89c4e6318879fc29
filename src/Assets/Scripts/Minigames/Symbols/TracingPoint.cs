/*
 * Carries a tracing point's index, numbered as in TracingPart.Order (from 1 in the example scene),
 * and whether the point is single-touch; both are serialized fields exposed read-only.
 */
using UnityEngine;

namespace Assets.Scripts.Minigames.Symbols
{
    /// <summary>
    /// On each tracing point's collider object, tagged "TracingPoint".
    /// </summary>
    public class TracingPoint : MonoBehaviour
    {
        [SerializeField]
        private int _index;

        [SerializeField]
        private bool _isSingleTouch;

        public int Index
        {
            get
            {
                return _index;
            }
        }

        public bool IsSingleTouch
        {
            get
            {
                return _isSingleTouch;
            }
        }
    }
}
