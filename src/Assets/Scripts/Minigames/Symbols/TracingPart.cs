using System.Collections.Generic;
using System.Linq;
using UnityEngine;

namespace Assets.Scripts.Minigames.Symbols
{
    /// <summary>
    /// One stroke of a symbol: the tracing point indices to visit, in order, and the mark shown
    /// where it starts.
    /// </summary>
    public class TracingPart : MonoBehaviour
    {
        [SerializeField]
        private int[] _order;

        [SerializeField]
        private GameObject _startMark;

        public int[] Order
        {
            get
            {
                return _order;
            }
        }

        public GameObject StartMark
        {
            get
            {
                return _startMark;
            }
        }

        public bool MatchesOrder(List<int> tracingPoints)
        {
            return tracingPoints.SequenceEqual(_order);
        }
    }
}
