/*
 * Holds a minigame's serialized id and exposes it read-only through MinigameId to subclasses such
 * as MinigameBController.
 */
using UnityEngine;

namespace Assets.Scripts.Minigames.MinigamesController
{
    public class BaseMinigameController : MonoBehaviour
    {
        [SerializeField]
        private int _minigameId;

        public int MinigameId
        {
            get
            {
                return _minigameId;
            }
        }
    }
}
