/*
 * On waking, puts the object's renderer on the "Symbol" sorting layer at order 2, fixing where
 * strokes draw within that layer.
 */
using UnityEngine;

namespace Assets.Scripts.Minigames.Writing
{
    public class WritingLineSetup : MonoBehaviour
    {

        private Renderer _renderer;

        private void Awake()
        {
            _renderer = GetComponent<Renderer>();
            SetupRenderer();
        }

        private void SetupRenderer()
        {
            _renderer.sortingLayerName = "Symbol";
            _renderer.sortingOrder = 2;
        }
    }
}
