/*
 * Base for writing boards that host one symbol at a time and drive a WritingHandler. LoadSymbol
 * moves the symbol under the board, hands it to the handler and applies the colors from
 * WritingData; StartWriting and StopWriting only forward to the handler. A hint, once started,
 * waits HintDelay and then blinks the current part's start mark every BlinkTime until the first
 * valid stroke start or StopHint. Subclasses supply showing, hiding and per-step setup, and can
 * reuse the fade and clear coroutines.
 */
using Assets.Scripts.Gui.MinigamesGui;
using Assets.Scripts.Minigames.Symbols;
using UnityEngine;
using UnityEngine.Events;
using System.Collections;
using Assets.Scripts.Minigames.Writing;
using System;

namespace Assets.Scripts.Minigames.WritingBoard
{
    public abstract class BaseWritingBoard : MonoBehaviour, IWritingBoard
    {

        [SerializeField]
        protected WritingBoardGui _gui;

        [SerializeField]
        protected WritingHandler _writingHandler;

        [SerializeField]
        protected Transform _symbolToWriteRoot;

        [SerializeField]
        protected HintData _hintData;

        [SerializeField]
        protected BoardAnimData _boardAnimData;

        [SerializeField]
        protected WritingData _writingData;

        [SerializeField]
        protected UnityEvent _onSymbolDone;


        /// <summary>
        /// Set only by LoadSymbol and null until then, which StopHint and the hide coroutines check
        /// for.
        /// </summary>
        protected BaseSymbol _currentSymbol;

        //hint
        protected bool _hintEnabled = false;
        /// <summary>
        /// StartHint does not reset _lastBlinkTime, so once the delay passes, the first blink comes
        /// as soon as BlinkTime has elapsed since any earlier blink, often at once.
        /// </summary>
        protected float _hintDelayStarted = 0f;
        protected float _lastBlinkTime = 0f;

        public abstract void ShowImmediatelly();
        public abstract void HideImmediatelly();

        public abstract IEnumerator ShowRoutine();
        public abstract IEnumerator HideRoutine();

        //actions
        public abstract void ResetCurrentSymbol();
        public abstract IEnumerator HideCurrentTask();
        public abstract void SetupSymbolToStep(int stepNo);

        public WritingBoardGui Gui
        {
            get
            {
                return _gui;
            }
        }

        public bool IsShown
        {
            get;
            protected set;
        }

        public UnityEvent OnSymbolDone
        {
            get
            {
                return _onSymbolDone;
            }
        }

        /// <summary>
        /// Subclasses that override Update must call this base method for the hint to run.
        /// </summary>
        protected virtual void Update()
        {
            if (_hintEnabled)
            {
                UpdateHint();
            }
        }
	    public virtual void StartWriting() {
	 	    _writingHandler.StartWriting();
	    }
	    public virtual void StopWriting() {
	 	    _writingHandler.StopWriting();
	    }
        
        public bool checkIsWriting()
        {
            return _writingHandler.StartTouchWriting;
        }

        public bool checkOutOfAreaSymbol()
        {
            return _writingHandler.IsFirstOutAreaSymbol;
        }

        public virtual void LoadSymbol(BaseSymbol symbol)
        {
            if (symbol == null)
            {
                Debug.LogError("Symbol is null");
                return;
            }

            _currentSymbol = symbol;
            // The symbol is left inactive here; showing it is up to other code.
            _currentSymbol.gameObject.SetActive(false);

            //preserve origin symbol scale
            var symbolScale = _currentSymbol.transform.localScale;
            // SetParent keeps world placement and so changes local values; restoring the saved
            // local scale and position keeps them unchanged under the new parent.
            var symbolLocalPosition = _currentSymbol.transform.localPosition;

            // Without a root, the board itself becomes the parent.
            if (_symbolToWriteRoot == null)
            {
                _currentSymbol.transform.SetParent(this.transform);
            }
            else
            {
                _currentSymbol.transform.SetParent(_symbolToWriteRoot);
            }

            _currentSymbol.transform.localScale = symbolScale;
            _currentSymbol.transform.localPosition = symbolLocalPosition;

            // SetSymbol resets any previous symbol before storing this one.
            _writingHandler.SetSymbol(_currentSymbol);

            _currentSymbol.SetTracingPartColors(_writingData.TracingBaseColor, _writingData.TracingLightColor);
            _writingHandler.WritingColor = _writingData.LineColor;
        }

        /// <summary>
        /// Ends a running hint first, so the start mark is left visible, then defers to the
        /// subclass reset.
        /// </summary>
        public virtual void UnloadCurrentSymbol()
        {
            if (_hintEnabled)
            {
                StopHint();
            }
 
            ResetCurrentSymbol();
        }

        public virtual void ClearWritings()
        {
            _writingHandler.ClearLines();
        }

        /// <summary>
        /// Subscribing StopHint means the first valid stroke start ends the hint.
        /// </summary>
        public void StartHint()
        {
            _hintEnabled = true;
            _hintDelayStarted = Time.time;

            _writingHandler.OnWritingPartStarted.AddListener(StopHint);
        }

        /// <summary>
        /// Unsubscribes itself and shows the start mark, since blinking may have left it hidden.
        /// </summary>
        public void StopHint()
        {
            _hintEnabled = false;
            _writingHandler.OnWritingPartStarted.RemoveListener(StopHint);

            if (_currentSymbol != null)
            {
                var tracingPart = _currentSymbol.GetCurrentTracingPart();
                if (tracingPart != null)
                {
                    var mark = tracingPart.StartMark;

                    if (mark != null)
                    {
                        mark.SetActive(true);
                    }
                }
            }
        }

        /// <summary>
        /// Fades the symbol's alpha from 1 toward 0 over HideTaskTime, one step per frame end.
        /// </summary>
        protected virtual IEnumerator HideCurrentSymbol()
        {
            if (_currentSymbol == null)
            {
                yield break;
            }

            float currTime = 0f;
            float endTime = _boardAnimData.HideTaskTime;

            while (currTime < endTime)
            {
                currTime += Time.deltaTime;
                float normalizedTime = currTime / endTime;
                _currentSymbol.SetAlpha(1 - normalizedTime);
                yield return new WaitForEndOfFrame();
            }

            // The last step can overshoot below zero, so alpha is pinned to exactly 0; with a
            // HideTaskTime of 0 the loop is skipped and only this runs.
            _currentSymbol.SetAlpha(0);
        }

        protected virtual IEnumerator HideCurrentWritings()
        {
            if (_currentSymbol == null)
            {
                yield break;
            }

            _writingHandler.ClearLines();

            // yield return 0 waits one frame before the coroutine ends.
            yield return 0;
        }

        /// <summary>
        /// Does nothing until HintDelay has passed since StartHint, then toggles the mark whenever
        /// BlinkTime has passed since the last toggle. With HintDelay 2 and BlinkTime 0.5, the mark
        /// flips every half second from two seconds on.
        /// </summary>
        private void UpdateHint()
        {
            var elapsedTime = Time.time - _hintDelayStarted;

            if (elapsedTime < _hintData.HintDelay)
            {
                return;
            }

            elapsedTime = Time.time - _lastBlinkTime;

            if (elapsedTime >= _hintData.BlinkTime)
            {
                _lastBlinkTime = Time.time;
                BlinkHint();
            }
        }

        /// <summary>
        /// Expects a loaded symbol with a current part; the part is read fresh on each blink.
        /// </summary>
        private void BlinkHint()
        {
            var mark = _currentSymbol.GetCurrentTracingPart().StartMark;

            if (mark != null)
            {
                mark.SetActive(!mark.activeSelf);
            }
        }

        /// <summary>
        /// Hint timings set in the inspector, in seconds, compared against Time.time.
        /// </summary>
        [Serializable]
        protected class HintData
        {
            [SerializeField]
            private float _hintDelay = 0f;

            [SerializeField]
            private float _blinkTime;

            public float HintDelay
            {
                get
                {
                    return _hintDelay;
                }
            }

            public float BlinkTime
            {
                get
                {
                    return _blinkTime;
                }
            }
        }

        /// <summary>
        /// Durations set in the inspector; of the three, only HideTaskTime is read in this class.
        /// </summary>
        [Serializable]
        protected class BoardAnimData
        {
            [SerializeField]
            private float _showTime = 1f;

            [SerializeField]
            private float _hideTime = 1f;

            [SerializeField]
            private float _hideTaskTime = 1f;

            public float ShowTime
            {
                get
                {
                    return _showTime;
                }
            }

            public float HideTime
            {
                get
                {
                    return _hideTime;
                }
            }

            public float HideTaskTime
            {
                get
                {
                    return _hideTaskTime;
                }
            }
        }

        /// <summary>
        /// Colors applied in LoadSymbol: LineColor to the strokes, and the other two to the
        /// symbol's tracing parts.
        /// </summary>
        [Serializable]
        protected class WritingData
        {
            [SerializeField]
            private Color _lineColor = Color.red;

            [SerializeField]
            private Color _tracingBaseColor = Color.gray;

            [SerializeField]
            private Color _tracingLightColor = Color.black;

            public Color LineColor
            {
                get
                {
                    return _lineColor;
                }
            }

            public Color TracingBaseColor
            {
                get
                {
                    return _tracingBaseColor;
                }
            }

            public Color TracingLightColor
            {
                get
                {
                    return _tracingLightColor;
                }
            }
        }
    }
}
