/*
 * Shows, hides and resets one symbol for the board flow. Awake forwards the writing handler's
 * symbol-done event to _onSymbolDone, so _writingHandler must be set by then. The immediate show
 * and hide switch the object's active state and IsShown together. ShowRoutine sets IsShown only
 * after waiting the show time. SetupSymbolToStep does not read stepNo and needs a symbol already
 * loaded, as MinigameBController.Start does by calling LoadSymbol first.
 */
using System.Collections;
using UnityEngine;

namespace Assets.Scripts.Minigames.WritingBoard
{
    /// <summary>
    /// The board that shows one symbol to write.
    /// </summary>
    public class SymbolWritingBoard : BaseWritingBoard
    {
        private void Awake()
        {
            _writingHandler.OnSymbolIsDone.AddListener(_onSymbolDone.Invoke);
        }

        public override void ShowImmediatelly()
        {
            gameObject.SetActive(true);
            IsShown = true;
        }

        public override void HideImmediatelly()
        {
            gameObject.SetActive(false);
            IsShown = false;
        }

        public override IEnumerator ShowRoutine()
        {
            gameObject.SetActive(true);
            yield return new WaitForSeconds(_boardAnimData.ShowTime);
            IsShown = true;
        }

        public override IEnumerator HideRoutine()
        {
            yield return new WaitForSeconds(_boardAnimData.HideTime);
            HideImmediatelly();
        }

        public override void ResetCurrentSymbol()
        {
            _writingHandler.ResetProcess();
            _writingHandler.ClearLines();
        }

        public override IEnumerator HideCurrentTask()
        {
            // Each yield return StartCoroutine waits for that routine to finish, so the writings
            // begin hiding only after the symbol is hidden.
            yield return StartCoroutine(HideCurrentSymbol());
            yield return StartCoroutine(HideCurrentWritings());
        }

        /// <summary>
        /// The loaded symbol is shown again from its first part, with no lines.
        /// </summary>
        public override void SetupSymbolToStep(int stepNo)
        {
            _currentSymbol.gameObject.SetActive(true);
            ResetCurrentSymbol();
            _currentSymbol.SetAlpha(1f);
        }
    }
}
