using UnityEngine;

namespace Assets.Scripts.Gui.MinigamesGui
{
    /// <summary>
    /// The writing board's GUI.
    /// </summary>
    public class WritingBoardGui : MonoBehaviour
    {
    }
}
