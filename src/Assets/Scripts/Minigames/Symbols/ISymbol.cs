using UnityEngine;

namespace Assets.Scripts.Minigames.Symbols
{
    /// <summary>
    /// A symbol traced part by part, in order.
    /// </summary>
    public interface ISymbol
    {
        /// <summary>
        /// Null once every part is done.
        /// </summary>
        TracingPart GetCurrentTracingPart();

        void SetCurrentPartSucceeded();

        bool IsDone();

        void ResetSymbol();

        void SetTracingPartColors(Color baseColor, Color lightColor);

        void SetAlpha(float a);
    }
}
