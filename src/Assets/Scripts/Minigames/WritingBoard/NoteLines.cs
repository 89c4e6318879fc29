/*
 * Draws a set of guide lines by cloning a hidden template line once for each requested height.
 * SetupLines replaces any earlier clones, and Show and Hide toggle all clones together.
 */
using System.Collections.Generic;
using Goodies.ExtensionMethods;
using UnityEngine;

namespace Assets.Scripts.Minigames.WritingBoard
{
    public class NoteLines : MonoBehaviour
    {

        [SerializeField]
        private Transform _baseLine;

        private List<LineRenderer> _lines = new List<LineRenderer>();

        private void Awake()
        {
            var lr = _baseLine.GetComponent<LineRenderer>();

            if(lr == null)
            {
                Debug.LogError("Base line does not have line renderer component");
            }

            // Clones copy this inactive state, so new lines stay hidden until Show is called.
            _baseLine.gameObject.SetActive(false);
        }

        public void SetupLines(List<float> yPositions, float symbolYScale)
        {
            // Earlier clones are destroyed first, so each call replaces the set; an empty list
            // leaves no lines.
            Clear();

            if (yPositions.Count == 0)
            {
                return;
            }

            for (int i = 0, cnt = yPositions.Count; i < cnt; i++)
            {
                var lineTransform = Instantiate(_baseLine);
                // Heights are scaled by the symbol's Y scale before being passed to SetY: 0.5 with
                // a scale of 2 gives 1.
                lineTransform.SetY(yPositions[i] * symbolYScale);
                lineTransform.SetParent(this.transform);

                _lines.Add(lineTransform.GetComponent<LineRenderer>());
            }
        }

        public void Clear()
        {
            foreach (var line in _lines)
            {
                // Only clones are destroyed; the template is always kept.
                if (line.transform != _baseLine)
                {
                    Destroy(line.gameObject);
                }
            }

            _lines.Clear();
        }

        public void Show()
        {
            foreach (var line in _lines)
            {
                line.gameObject.SetActive(true);
            }
        }

        public void Hide()
        {
            foreach (var line in _lines)
            {
                line.gameObject.SetActive(false);
            }
        }

        [System.Serializable]
        private class NoteLinesData
        {
            
        }
    }
}
