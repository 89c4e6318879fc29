using UnityEngine;

namespace Assets.Scripts.Minigames.Symbols
{
    /// <summary>
    /// Holds the tracing parts in order and the index of the current one. The current part shows
    /// the light colour and the others the base colour, all at the symbol's alpha.
    /// </summary>
    public class BaseSymbol : MonoBehaviour, ISymbol
    {
        [SerializeField]
        private TracingPart[] _tracingParts;

        private int _currentPartIndex = 0;
        private Color _baseColor = Color.gray;
        private Color _lightColor = Color.black;
        private float _alpha = 1f;

        public TracingPart GetCurrentTracingPart()
        {
            return IsDone() ? null : _tracingParts[_currentPartIndex];
        }

        public void SetCurrentPartSucceeded()
        {
            _currentPartIndex++;
            UpdateColors();
        }

        public bool IsDone()
        {
            return _currentPartIndex >= _tracingParts.Length;
        }

        public void ResetSymbol()
        {
            _currentPartIndex = 0;
            UpdateColors();
        }

        public void SetTracingPartColors(Color baseColor, Color lightColor)
        {
            _baseColor = baseColor;
            _lightColor = lightColor;
            UpdateColors();
        }

        public void SetAlpha(float a)
        {
            _alpha = a;
            UpdateColors();
        }

        private void UpdateColors()
        {
            for (int i = 0; i < _tracingParts.Length; i++)
            {
                var color = i == _currentPartIndex ? _lightColor : _baseColor;
                color.a = _alpha;
                _tracingParts[i].GetComponent<Renderer>().material.color = color;
            }
        }
    }
}
