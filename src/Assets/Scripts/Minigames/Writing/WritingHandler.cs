/*
 * Turns mouse or touch drags into drawn strokes over a symbol and checks them against the symbol's
 * tracing parts. Each frame, Update raycasts at the pointer, and TouchHandle sorts the hit
 * collider by its tag. A press on the current part's first tracing point starts a line. Dragging
 * adds points and records the tracing-point indices visited. Leaving onto the background, or
 * releasing before the part matches, reports a wrong part. When the recorded indices match the
 * part's order, the part finishes once the pointer leaves its last point; the line is then
 * smoothed, and the next part either continues the same stroke or waits for a new press.
 */
using System.Collections.Generic;
using Assets.Scripts.Constants;
using Assets.Scripts.Minigames.MinigamesController;
using Assets.Scripts.Minigames.Symbols;
using Assets.Scripts.Utils;
using UnityEngine;
using UnityEngine.Events;

namespace Assets.Scripts.Minigames.Writing
{
    public class WritingHandler : MonoBehaviour
    {
        /// <summary>
        /// Serves both as the LineRenderer width and as the X and Y scale of each circle point, so
        /// dots and lines are drawn equally thick.
        /// </summary>
        [SerializeField]
        private float _lineWidth = 1f;
        [SerializeField]
        private BaseMinigameController minigameController;

        /// <summary>
        /// Passed to Curve.MakeSmooth when a part finishes; a value of zero or less skips
        /// smoothing.
        /// </summary>
        [SerializeField]
        private float _lineSmoothness = 10f;

        [SerializeField]
        private GameObject _lineRendererPrefab = null;

        [SerializeField]
        private GameObject _circlePointPrefab = null;

        [SerializeField]
        private Material _writingMaterial = null;

        [SerializeField]
        private Color _writingColor;

        /// <summary>
        /// A drag point is kept only if it lies at least this far from the last kept point, not
        /// from last frame's position. With 0.1, a move of 0.05 adds nothing until later moves
        /// carry the pointer 0.1 away from that point.
        /// </summary>
        [SerializeField]
        private float _minDistanceBetweenPoints = 0.1f;

        /// <summary>
        /// How far the pointer must move back out past its closest approach to the last tracing
        /// point's centre before a matched part is finished.
        /// </summary>
        [SerializeField]
        private float _toleranceForDistFromColliderEnterPointAndCenter = 0.01f;

        /// <summary>
        /// Coming within this distance of the last tracing point's centre finishes a matched part
        /// at once.
        /// </summary>
        [SerializeField]
        private float _toleranceToCenterForStop = 0.12f;

        [SerializeField]
        private BaseSymbol _currentSymbol = null;

        /// <summary>
        /// Update checks this first; while it is false, no input is read at all.
        /// </summary>
        [SerializeField]
        private bool _writingEnabled = false;

        /// <summary>
        /// Raised only on a valid first press; BaseWritingBoard listens to it to end its hint.
        /// </summary>
        public UnityEvent OnWritingPartStarted;
        public UnityEvent OnCurrentPartSucceeded;
        public UnityEvent OnPartWrongWriting;
        public UnityEvent OnSymbolIsDone;
        public UnityEvent OnBonusTouched;

        //for writing
        private int _previousTracingPointIndex = 0;
        /// <summary>
        /// Tracing-point indices visited in the current stroke, without consecutive repeats;
        /// MatchesOrder compares them with the current part's order.
        /// </summary>
        private readonly List<int> _currentTracingPoints = new List<int>();
        private Vector3 _previousPosition = Vector3.zero;
        /// <summary>
        /// Every line object still on screen, including finished parts and the line being drawn.
        /// </summary>
        private readonly List<GameObject> _currentLines = new List<GameObject>();
        private GameObject _currentLineGo = null;
        private LineRenderer _currentLineRenderer = null;
        private WritingLine _currentLineAttributes = null;
        /// <summary>
        /// Set by any press over a collider, even a press that does not start a line.
        /// </summary>
        private bool _isWriting = false;
        
        /// <summary>
        /// True from a valid start on a tracing point until CancelWriting; exposed as
        /// StartTouchWriting.
        /// </summary>
        private bool startWriting;
        /// <summary>
        /// Marks that the last stroke was judged wrong; cleared in any frame the pointer is over a
        /// collider.
        /// </summary>
        private bool isFirstOutAreaSymbol = false;
        
        /// <summary>
        /// True when a finished part's last point is also the next part's first point, so the
        /// stroke carried on into the next part without lifting.
        /// </summary>
        private bool _newPathStartedWithoutInterruption;

        //for bonus
        private List<GameObject> _currentBonusPoints = new List<GameObject>();

        //SOUND
        private DarkTonic.MasterAudio.PlaySoundResult sndWhiteNoise;
        /// <summary>
        /// Volume that the white noise fades back up to at the start of each stroke.
        /// </summary>
        private float sndWhiteNoiseOriginVol;

        //If trigger is out => may be completed current part instead of error
        private bool _finishCurrentPartWhenTriggerOut = false;
        /// <summary>
        /// Closest distance seen so far between the pointer and _currLastTracingPointPos while
        /// waiting to leave a matched part's last point.
        /// </summary>
        private float _lastDistFromEnterPointAndColliderCenter = 0f;
        private Vector2 _currLastTracingPointPos;

        //for letter tracing
        float traceLetterLength = 0.7f;
        /// <summary>
        /// Trace and letter games change whether leaving the area, or lifting after a continued
        /// stroke, counts as an error.
        /// </summary>
        bool isTraceGame = false;
        bool isLetterGame = false;
        /// <summary>
        /// Set after a part matched, when the stroke enters a bonus point in a trace game or strays
        /// from the start mark in a letter game; some later out-of-area cases report an error only
        /// when this is set.
        /// </summary>
        bool needToSayError = false;
        /// <summary>
        /// Set once the stroke's indices matched a part; from then on, some error reports depend on
        /// needToSayError.
        /// </summary>
        bool prevSegmentDone = false;
        
        //Properties

        public bool StartTouchWriting
        {
            get
            {
                return startWriting;
            }
        }
        
        public bool IsFirstOutAreaSymbol
        {
            get
            {
                return isFirstOutAreaSymbol;
            }
        }

        public ISymbol CurrentSymbol
        {
            get
            {
                return _currentSymbol;
            }
        }

        public Color WritingColor
        {
            get
            {
                return _writingColor;
            }
            // Only stored here; the color reaches the shared material when the next line or circle
            // point is created.
            set
            {
                _writingColor = value;
            }
        }
        
        private void OnDestroy()
        {
            // The guard means the sound is stopped only while a MasterAudio instance exists.
            if (DarkTonic.MasterAudio.MasterAudio.SafeInstance)
            {
                DarkTonic.MasterAudio.MasterAudio.StopAllOfSound("white_noise");
            }
        }
        
        private void OnDisable()
        {
            if (DarkTonic.MasterAudio.MasterAudio.SafeInstance)
            {
                DarkTonic.MasterAudio.MasterAudio.StopAllOfSound("white_noise");
            }
        }

        //MONOBEHAVIOURS
        private void Start()
        {
            WritingColor = _writingColor;

            sndWhiteNoiseOriginVol = SoundConstants.WhiteNoiseVoice;

            // Ids 1 and 5 to 8 count as trace games and ids 3 and 4 as letter games; any other id
            // is neither.
            isTraceGame = minigameController.MinigameId == 1 ||
                minigameController.MinigameId == 5 ||
                          minigameController.MinigameId == 6 ||
                          minigameController.MinigameId == 7 ||
                          minigameController.MinigameId == 8;

            isLetterGame = minigameController.MinigameId == 3 ||
                minigameController.MinigameId == 4;
        }


        private void Update()
        {
            if (!_writingEnabled)
            {
                return;
            }


            // A raycast with a zero direction returns the 2D collider under the pointer; z is
            // zeroed because only the 2D position is used.
            var pos = Camera.main.ScreenToWorldPoint(Input.mousePosition);

            pos.z = 0;
            var hit = Physics2D.Raycast(pos, Vector2.zero);

            if( hit.collider != null )
            {
                isFirstOutAreaSymbol = false;

                // A press resets the error flags first, so each stroke is judged on its own.
                if (Input.GetMouseButtonDown(0))
                {
                    initParamForCheckingDistance();
                    TouchHandle(hit.collider.gameObject, true, pos);
                    _isWriting = true;
                }
                else if(_isWriting)
                {
                    TouchHandle(hit.collider.gameObject, false, pos);
                }
            }

            // A release ends only a stroke that recorded at least one tracing point; a press that
            // never began a line is not judged here.
            if(Input.GetMouseButtonUp(0) && _isWriting && _currentTracingPoints.Count > 0)
            {
                // A part whose order already matched is finished even if the pointer has not yet
                // left its last point; CancelWriting then drops the fresh line that
                // FinishCurrentPart created.
                if (CheckIfCurrentPartDone())
                {
                    FinishCurrentPart();
                    CancelWriting();
                }
                else
                {
                    CancelWriting();

                    //if problem with empty space
                    if (_newPathStartedWithoutInterruption)
                    {
                        // After a stroke carried on from a finished part, lifting early is an
                        // error only in trace and letter games. Even there, it counts only if no
                        // part matched since the press, or if needToSayError was set afterwards;
                        // other games report nothing.
                        _newPathStartedWithoutInterruption = false;
                        if (isTraceGame || isLetterGame)
                        {
                            if (prevSegmentDone)
                            {
                                if (needToSayError)
                                {
                                    isFirstOutAreaSymbol = true;
                                    SoundManager.PlayOutOfAreaSymbol();
                                    initParamForCheckingDistance();
                                    OnPartWrongWriting.Invoke();
                                }
                            }
                            else
                            {
                                isFirstOutAreaSymbol = true;
                                SoundManager.PlayOutOfAreaSymbol();
                                OnPartWrongWriting.Invoke();
                            }
                        }
                    }
                    else
                    {
                        // A stroke begun by a fresh press that fails is always reported as wrong.
                        isFirstOutAreaSymbol = true;
                        SoundManager.PlayOutOfAreaSymbol();
                        OnPartWrongWriting.Invoke();
                    }
                        
                }

            }
        }
        
        /// <summary>
        /// Clears the per-stroke error tracking; called on each press and after an out-of-area
        /// error is voiced.
        /// </summary>
        private void initParamForCheckingDistance()
        {
            prevSegmentDone = false;
            needToSayError = false;
        }

        //INTERFACE METHODS
        public void SetSymbol(BaseSymbol symbol)
        {
            // Resets the outgoing symbol and all stroke state before the swap, so no indices from
            // the old symbol carry over.
            if(_currentSymbol != null)
            {
                ResetProcess();
            }

            _currentSymbol = symbol;
        }

        public void StartWriting()
        {
            // A symbol must be set first; a second start is logged and ignored.
            if (_currentSymbol == null)
            {
                throw new System.Exception("Symbol to write was not loaded");
            }

            if (_writingEnabled)
            {
                Debug.LogError("Writing has already been started");
                return;
            }

            _writingEnabled = true;
        }

        public void StopWriting()
        {
            _writingEnabled = false;
        }

        /// <summary>
        /// Requires a symbol to be set, since it calls ResetSymbol on it.
        /// </summary>
        public void ResetProcess()
        {
            _currentSymbol.ResetSymbol();
            ResetState();
        }

        /// <summary>
        /// Destroys the drawn lines but keeps the stroke state and _isWriting. Because the current
        /// line reference is cleared, further drags add nothing until the next valid press.
        /// </summary>
        public void ClearLines()
        {
            if (_currentLines.Count > 0)
            {
                foreach (var line in _currentLines)
                {
                    Destroy(line);
                }

                _currentLines.Clear();
            }

            _currentLineGo = null;
            _currentLineRenderer = null;
            _currentLineAttributes = null;
        }

        /// <summary>
        /// Changes the one shared material used by every line and circle point, so all strokes fade
        /// together.
        /// </summary>
        public void SetLinesAlpha(float a)
        {
            var color = _writingMaterial.color;
            color.a = a;
            _writingMaterial.color = color;
        }

        //PRIVATE METHODS
        private void TouchHandle(GameObject touchedObject, bool firstTouch, Vector3 touchPos)
        {
            string tag = touchedObject.tag;
            
            
            // Drag points are added only over these tags, and only while a line exists, which
            // requires a valid start.
            bool canUpdateLine = (tag.Equals("Symbol")
               || tag.Equals("TracingPoint") 
               || tag.Equals("Bonus point") 
               || tag.Equals("Writing background"))
               && _currentLineGo != null;

            bool isTracePoint = tag.Equals("TracingPoint");

            //check if are things to handle
            if (!firstTouch && canUpdateLine != false)
            {
                float dist = Mathf.Abs(Vector2.Distance(touchPos, _previousPosition));

                if (dist >= _minDistanceBetweenPoints)
                {
                    _previousPosition = touchPos;

                    CreateNewCirclePoint(touchPos, _currentLineGo.transform);
                    _currentLineAttributes.AddPoint(touchPos);

                    //line renderer follow current finger position
                    _currentLineRenderer.SetVertexCount(_currentLineAttributes.NumberOfPoints);
                    _currentLineRenderer.SetPosition(_currentLineAttributes.NumberOfPoints - 1, touchPos);
                }

                // After a part matched, two cases mark a later error as worth reporting: entering
                // a bonus point in a trace game, or, in a letter game, being traceLetterLength or
                // farther from the current part's start mark over anything but a tracing point.
                if (prevSegmentDone)
                {
                    //go to bonus zone
                    if (tag == "Bonus point" && isTraceGame)
                    {
                        needToSayError = true;
                    }
                    //go out area
                    else if (touchedObject.tag != "TracingPoint" && isLetterGame)
                    {
                        var distToStartMark = Mathf.Abs(Vector2.Distance(touchPos, _currentSymbol.GetCurrentTracingPart().StartMark.transform.position));

                        if (distToStartMark >= traceLetterLength)
                        {
                            needToSayError = true;
                        }

                    }
                }

                //wrong 
                if (tag == "Writing background")
                {
                    // On the background, a part that already matched counts as finished; otherwise
                    // the stroke is cancelled and reported wrong.
                    if (_finishCurrentPartWhenTriggerOut)
                    {
                        FinishCurrentPart();
                        return;
                    }
                    isFirstOutAreaSymbol = true;

                    CancelWriting();

                    // In trace games the sound plays only if no part matched since the press, or
                    // if the stroke strayed after one; OnPartWrongWriting fires in every case.
                    if (isTraceGame)
                    {
                        if (prevSegmentDone)
                        {
                            if (needToSayError)
                            {
                                SoundManager.PlayOutOfAreaSymbol();
                                initParamForCheckingDistance();
                            }
                        }
                        else
                        {
                            SoundManager.PlayOutOfAreaSymbol();
                        }
                    }
                    else
                    {
                        SoundManager.PlayOutOfAreaSymbol();
                    }
                    

                    OnPartWrongWriting.Invoke();
                }
                else
                {
                    //check if bonus point was passed
                    if (tag == "Bonus point" && !_currentBonusPoints.Contains(touchedObject))
                    {
                        // Each bonus point is counted once per part; the list is cleared when a
                        // part finishes or the stroke resets.
                        _currentBonusPoints.Add(touchedObject);
                        OnBonusTouched.Invoke();
                    }

                    // While waiting to leave a matched part's last point, moving back out from it
                    // or reaching its centre finishes the part.
                    if (tag == "TracingPoint")
                    {
                        //Check if need to finish current part
                        if (_finishCurrentPartWhenTriggerOut
                            && CheckDistFromColliderEnterPointAndCenter(touchPos))
                        {
                            FinishCurrentPart();
                            return;
                        }


                        var tracingPoint = touchedObject.GetComponent<TracingPoint>();

                        // Single-touch points are not recorded during a drag; they only start a
                        // stroke.
                        if (tracingPoint.IsSingleTouch)
                        {
                            return;
                        }

                        int index = tracingPoint.Index;

                        // Consecutive hits on the same point add one index, but returning to a
                        // point does not merge: A, B, A is recorded as three indices.
                        if (index != _previousTracingPointIndex)
                        {
                            _currentTracingPoints.Add(index);
                            _previousTracingPointIndex = index;
                        }

                        // On the first match, the point's centre and the current distance become
                        // the baseline for CheckDistFromColliderEnterPointAndCenter. Later hits
                        // skip this because the match has already set the flag.
                        if (!_finishCurrentPartWhenTriggerOut && CheckIfCurrentPartDone())
                        {
                            //to start with setting current tracing point as last
                            _currLastTracingPointPos = tracingPoint.transform.position;
                            _lastDistFromEnterPointAndColliderCenter = Vector2.Distance(touchPos, _currLastTracingPointPos);
                        }
                    }
                    else
                    {
                        // Over the symbol or a bonus point after a match, the pointer has left the
                        // last tracing point, so the part finishes.
                        if (_finishCurrentPartWhenTriggerOut)
                        {
                            FinishCurrentPart();
                        }
                    }
                }
            }
            //else init data for new line
            else if (firstTouch )
            {
                // A press starts a stroke only on the tracing point that comes first in the
                // current part's order; a press anywhere else starts no line.
                if (isTracePoint)
                {
                    var tracingPointAttributes = touchedObject.GetComponent<TracingPoint>();
                    var index = tracingPointAttributes.Index;
                    var currentPart = _currentSymbol.GetCurrentTracingPart();

                    if(currentPart.Order[0] != index)
                    {
                        return;
                    }

                    OnWritingPartStarted.Invoke();

                    _currentTracingPoints.Add(index);
                    _previousTracingPointIndex = index;
                    _previousPosition = touchPos;
                    _currentLineGo = CreateNewLine();
                    _currentLines.Add(_currentLineGo);
                    _currentLineRenderer = _currentLineGo.GetComponent<LineRenderer>();
                    _currentLineAttributes = _currentLineGo.GetComponent<WritingLine>();

                    // A single-touch start gets a dot but no line vertex.
                    if (tracingPointAttributes.IsSingleTouch)
                    {
                        CreateNewCirclePoint(touchPos, _currentLineGo.transform);
                    }
                    else
                    {
                        //do not skip setting of circle point, if we want circle for check current tracing point
                        CreateNewCirclePoint(touchPos, _currentLineGo.transform);
                        _currentLineAttributes.AddPoint(touchPos);

                        _currentLineRenderer.SetVertexCount(_currentLineAttributes.NumberOfPoints);
                        _currentLineRenderer.SetPosition(_currentLineAttributes.NumberOfPoints - 1, touchPos);
                    }

                    //SOUND
                    startWriting = true;
                    // White noise starts and fades up to its original volume over 0.2 seconds;
                    // CancelWriting fades it back to zero.
                    sndWhiteNoise = DarkTonic.MasterAudio.MasterAudio.PlaySound("white_noise");
                    DarkTonic.MasterAudio.MasterAudio.FadeSoundGroupToVolume("white_noise", sndWhiteNoiseOriginVol, 0.2f);

                    //To check if we doesn't move at all
                    if (CheckIfCurrentPartDone())
                    {
                        // A part whose order consists of just this one point is finished on the
                        // press itself.
                        FinishCurrentPart();
                    }
                }
            }
        }

        /// <summary>
        /// Returns true when the pointer is within _toleranceToCenterForStop of the centre, or has
        /// moved out more than the tolerance past its closest distance; otherwise, as the pointer
        /// gets closer, the baseline drops. With a baseline of 0.3: 0.25 lowers the baseline to
        /// 0.25, 0.255 returns false, 0.27 is 0.02 beyond and returns true, and 0.1 returns true.
        /// </summary>
        private bool CheckDistFromColliderEnterPointAndCenter(Vector2 currPos)
        {
            var dist = Vector2.Distance(currPos, _currLastTracingPointPos);
            if ((dist > _lastDistFromEnterPointAndColliderCenter) ||
                (dist <= _toleranceToCenterForStop))
            {
                if ((dist - _lastDistFromEnterPointAndColliderCenter) > _toleranceForDistFromColliderEnterPointAndCenter ||
                    (dist <= _toleranceToCenterForStop))
                {
                    return true;
                }
            }
            else
            {
                _lastDistFromEnterPointAndColliderCenter = dist;
            }
            return false;
        }

        /// <summary>
        /// Marks the part as done on the symbol, closes its line, opens a new line, and then either
        /// ends the symbol or prepares the next part.
        /// </summary>
        private void FinishCurrentPart()
        {
            _finishCurrentPartWhenTriggerOut = false;
            _currentSymbol.SetCurrentPartSucceeded();
   
            // A part made of one tracing point keeps its raw dot; otherwise smoothing rebuilds the
            // line and releases the current line references.
            if (_currentTracingPoints.Count != 1 && _lineSmoothness > 0)//Not for single points
            {
                SmoothCurrentLine();
            }

            //init for new line
            _currentLineGo = CreateNewLine();
            // The fresh line is tracked even when the symbol is now done; in that case
            // CancelWriting below destroys it.
            _currentLines.Add(_currentLineGo);
            _currentLineRenderer = _currentLineGo.GetComponent<LineRenderer>();
            _currentLineAttributes = _currentLineGo.GetComponent<WritingLine>();

            _currentTracingPoints.Clear();
            _currentBonusPoints.Clear();

            OnCurrentPartSucceeded.Invoke();

            if (_currentSymbol.IsDone())
            {
                CancelWriting();

                StopWriting();

                OnSymbolIsDone.Invoke();
            }
            else
            {
                //Last point of part is first of another, so we don't need to remove last circle point and preserve last tracing point as current
                var nextPart = _currentSymbol.GetCurrentTracingPart();

                // The next part is read after SetCurrentPartSucceeded, so it is whatever the
                // symbol now reports as current. If it starts where this part ended, its first
                // index is seeded and drawing continues into the new line without a new press;
                // otherwise the stroke ends.
                if (nextPart.Order[0] == _previousTracingPointIndex)
                {
                    _currentTracingPoints.Add(_previousTracingPointIndex);
                    _newPathStartedWithoutInterruption = true;
                }
                else
                {
                    CancelWriting();
                    _newPathStartedWithoutInterruption = false;
                }
            }
        }

        /// <summary>
        /// A match has side effects: it clears needToSayError, sets prevSegmentDone and arms
        /// finishing on exit, so even callers that only test the result change state.
        /// </summary>
        private bool CheckIfCurrentPartDone()
        {
            if(_currentLineGo == null || _currentTracingPoints.Count == 0)
            {
                return false;
            }

            var currentPart = _currentSymbol.GetCurrentTracingPart();

            if (currentPart == null)
            {
                return false;
            }

            var isPartDone = currentPart.MatchesOrder(_currentTracingPoints);
            if(isPartDone)
            {
                needToSayError = false;
                prevSegmentDone = true;
                _finishCurrentPartWhenTriggerOut = true;
            }
            return isPartDone;
        }

        private void CancelWriting()
        {
            // Only the in-progress line is removed; finished parts were already handed off when a
            // new line was created.
            _currentLines.Remove(_currentLineGo);
            Destroy(_currentLineGo);
            _currentLineGo = null;
            _currentLineRenderer = null;
            _currentLineAttributes = null;

            ResetState();

            _isWriting = false;
            _finishCurrentPartWhenTriggerOut = false;
            
            startWriting = false;
            
            DarkTonic.MasterAudio.MasterAudio.FadeSoundGroupToVolume("white_noise", 0, 0.5f);
        }

        /// <summary>
        /// Rebuilds the finished line from the smoothed points, keeping circle points only at the
        /// two ends.
        /// </summary>
        private void SmoothCurrentLine()
        {
            var smoothed = Curve.MakeSmooth(_currentLineAttributes.Points.ToArray(), _lineSmoothness);

            int childCount = _currentLineGo.transform.childCount;
            // Destroy takes effect at the end of the frame, so the children stay in place and
            // GetChild(i) keeps valid indices during this loop.
            for (int i = 0; i < childCount; i++)
            {
                Destroy(_currentLineGo.transform.GetChild(i).gameObject);
            }

            _currentLineAttributes.Clear();

            for (int i = 0; i < smoothed.Length; i++)
            {
                if (i == 0 || i == smoothed.Length - 1)
                {
                    CreateNewCirclePoint(smoothed[i],_currentLineGo.transform);
                }

                _currentLineAttributes.AddPoint(smoothed[i]);

                _currentLineRenderer.SetVertexCount(i + 1);
                _currentLineRenderer.SetPosition(i, smoothed[i]);
            }

            // Releases the smoothed line so it stays drawn; FinishCurrentPart assigns a new
            // current line right after.
            _currentLineGo = null;
            _currentLineRenderer = null;
            _currentLineAttributes = null;
        }

        private void CreateNewCirclePoint(Vector3 position, Transform parent)
        {
            var circle = Instantiate(_circlePointPrefab);

            circle.transform.SetParent(parent);
            circle.transform.localScale = new Vector3(_lineWidth, _lineWidth);
            circle.GetComponent<Renderer>().sharedMaterial = _writingMaterial;
            // Setting the shared material's color recolors every existing line and circle point
            // that uses it.
            circle.GetComponent<Renderer>().sharedMaterial.color = _writingColor;
            circle.transform.position = position;
        }

        private GameObject CreateNewLine()
        {
            var go = Instantiate(_lineRendererPrefab);
            var line = go.GetComponent<LineRenderer>();

            line.SetWidth(_lineWidth, _lineWidth);
            line.sharedMaterial = _writingMaterial;
            // As with circle points, this color change applies to all strokes drawn with the
            // shared material.
            line.sharedMaterial.color = _writingColor;

            return go;
        }

        /// <summary>
        /// Clears only the index, bonus and exit tracking; line objects and error flags are left to
        /// the callers.
        /// </summary>
        private void ResetState()
        {
            _previousPosition = Vector2.zero;
            _currentTracingPoints.Clear();
            _previousTracingPointIndex = 0;
            _currentBonusPoints.Clear();
            _finishCurrentPartWhenTriggerOut = false;
        }
    }
}
