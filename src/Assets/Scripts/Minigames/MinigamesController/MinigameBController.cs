using Assets.Scripts.Minigames.Symbols;
using Assets.Scripts.Minigames.WritingBoard;
using UnityEngine;

namespace Assets.Scripts.Minigames.MinigamesController
{
    /// <summary>
    /// The writing minigame: loads its symbol on the board and lets the child write it.
    /// </summary>
    public class MinigameBController : BaseMinigameController
    {
        [SerializeField]
        private BaseWritingBoard _writingBoard;

        [SerializeField]
        private BaseSymbol _symbol;

        private bool _firstTouch = false;

        /// <summary>
        /// True once the child has started writing, and stays so.
        /// </summary>
        public bool FirstTouch
        {
            get
            {
                return _firstTouch;
            }
        }

        public bool FirstOutAreaSymbol
        {
            get
            {
                return _writingBoard.checkOutOfAreaSymbol();
            }
        }

        private void Start()
        {
            _writingBoard.LoadSymbol(_symbol);
            _writingBoard.SetupSymbolToStep(1);
            _writingBoard.StartWriting();
            _writingBoard.StartHint();
        }

        private void Update()
        {
            if (_writingBoard.checkIsWriting())
            {
                _firstTouch = true;
            }
        }
    }
}
