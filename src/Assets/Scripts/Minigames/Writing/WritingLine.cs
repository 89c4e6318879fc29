/*
 * Stores, in order, the positions added to one drawn stroke, so WritingHandler can size its
 * LineRenderer and pass the points to smoothing.
 */
using System.Collections.Generic;
using UnityEngine;

namespace Assets.Scripts.Minigames.Writing
{
    public class WritingLine : MonoBehaviour
    {

        private readonly List<Vector3> _points = new List<Vector3>();

        public int NumberOfPoints
        {
            get
            {
                return _points.Count;
            }
        }

        /// <summary>
        /// Returns the live list itself, so callers see later additions and clears.
        /// </summary>
        public List<Vector3> Points
        {
            get
            {
                return _points;
            }
        }

        public void AddPoint(Vector3 point)
        {
            _points.Add(point);
        }

        public void Clear()
        {
            _points.Clear();
        }
    }
}
