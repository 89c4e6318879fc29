using System.Collections;

namespace Assets.Scripts.Minigames.WritingBoard
{
    /// <summary>
    /// What each kind of writing board does its own way.
    /// </summary>
    public interface IWritingBoard
    {
        void ShowImmediatelly();
        void HideImmediatelly();

        IEnumerator ShowRoutine();
        IEnumerator HideRoutine();

        void ResetCurrentSymbol();
        IEnumerator HideCurrentTask();
        void SetupSymbolToStep(int stepNo);
    }
}
