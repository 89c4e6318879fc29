/*
 * Builds an L-tracing minigame scene from code and drives it with text commands. Build clears the
 * engine, then inside the scene loader creates the camera, the background, the audio groups, the
 * symbol, the prefabs, and the handler, board and controller. It fills their private serialized
 * fields by name through Engine.Set and prints their events to the console. Run handles one
 * command per call, advancing frames so the scene can react. Build must come first, since a click
 * finds its object by name.
 */
using System;
using System.Globalization;
using System.Linq;
using Assets.Scripts.Gui.MinigamesGui;
using Assets.Scripts.Minigames.MinigamesController;
using Assets.Scripts.Minigames.Symbols;
using Assets.Scripts.Minigames.Writing;
using Assets.Scripts.Minigames.WritingBoard;
using DarkTonic.MasterAudio;
using UnityEngine;

/// <summary>
/// The engine's part: builds the tracing scene in code, as a scene file would hold it, and plays
/// the input commands on it.
/// </summary>
public static class ExampleScene
{
    /// <summary>
    /// Each name becomes a sound group on the voice bus with a 1-second clip; playing a name
    /// missing here makes the audio stub warn and play nothing.
    /// </summary>
    private static readonly string[] VoiceGroups =
    {
        "wo_1", "wo_2", "mh_1", "cg_1", "cg_2", "cg_3", "cg_4", "cg_5", "cg_6", "cg_7",
        "rp_1", "rp_2", "rp_3", "rp_4", "mi_1", "mi_3", "mi_5", "mi_5_1", "tn_help", "ts_help",
        "m_1", "m_2", "m_3", "tr_1", "tr_2", "tr_3", "tr_4", "tr_5", "tr_6", "tr_7", "tr_8", "tr_9", "tr_10",
        "tn_l", "w_sun", "w_leaf", "l_s", "l_l", "l_a", "l_b"
    };

    public static void Build()
    {
        Engine.Clear();
        Engine.LoadScene(() =>
        {
            Make("Main Camera", "MainCamera", 0, 0, -10).AddComponent<Camera>();
            // The 12 by 12 box centred at (2, 2) spans -4 to 8 on both axes, so it covers the
            // whole symbol; z 1 puts it behind the symbol at z 0.
            Make("Writing background", "Writing background", 2, 2, 1).AddComponent<BoxCollider2D>().size = new Vector2(12, 12);

            var audio = Make("MasterAudio").AddComponent<MasterAudio>();
            foreach (var group in VoiceGroups)
            {
                audio.CreateGroup(group, "voice", 1f);
            }
            audio.CreateGroup("white_noise", "sound", 60f);
            audio.CreateGroup("snd_click", "sound", 0.2f);

            // The symbol: an L traced down (points 1, 2, 3) then right (3, 4, 5), and a dot (6).
            var symbol = Make("Symbol L", "Symbol", 0, 0, 0);
            // The stem box (offset (0, 2), 1 by 5) spans y -0.5 to 4.5, holding points 1 to 3. The
            // foot box (offset (2, 0), 5 by 1) spans x -0.5 to 4.5, holding points 3 to 5. Point 6
            // at (4, 4) lies in neither.
            var stem = symbol.AddComponent<BoxCollider2D>();
            stem.offset = new Vector2(0, 2);
            stem.size = new Vector2(1, 5);
            var foot = symbol.AddComponent<BoxCollider2D>();
            foot.offset = new Vector2(2, 0);
            foot.size = new Vector2(5, 1);
            // The bonus point sits on the stem at y 3, between tracing point 1 (y 4) and point 2
            // (y 2).
            Make("Bonus point", "Bonus point", 0, 3, -0.5f, symbol).AddComponent<CircleCollider2D>().radius = 0.3f;
            var points = new[] { new Vector2(0, 4), new Vector2(0, 2), new Vector2(0, 0), new Vector2(2, 0), new Vector2(4, 0), new Vector2(4, 4) };
            // Array slot i becomes tracing point i + 1, so the indices run from 1 to 6, the same
            // numbers the part orders below use.
            for (int i = 0; i < points.Length; i++)
            {
                var point = Make("Tracing point " + (i + 1), "TracingPoint", points[i].x, points[i].y, -1, symbol);
                point.AddComponent<CircleCollider2D>().radius = 0.4f;
                var tracingPoint = point.AddComponent<TracingPoint>();
                Engine.Set(tracingPoint, "_index", i + 1);
                Engine.Set(tracingPoint, "_isSingleTouch", i == 5);
            }
            var orders = new[] { new[] { 1, 2, 3 }, new[] { 3, 4, 5 }, new[] { 6 } };
            var parts = orders.Select((order, i) =>
            {
                var part = Make("Part " + (i + 1), "Untagged", 0, 0, 0, symbol);
                part.AddComponent<Renderer>().material = new Material();
                var tracingPart = part.AddComponent<TracingPart>();
                Engine.Set(tracingPart, "_order", order);
                // Order holds 1-based indices, so the start mark goes at points[order[0] - 1]. For
                // part 2, order {3, 4, 5} gives points[2] = (0, 0), the corner.
                var start = points[order[0] - 1];
                Engine.Set(tracingPart, "_startMark", Make("Start mark " + (i + 1), "Untagged", start.x, start.y, -2, symbol));
                return tracingPart;
            }).ToArray();
            var baseSymbol = symbol.AddComponent<BaseSymbol>();
            Engine.Set(baseSymbol, "_tracingParts", parts);

            var line = Engine.Prefab("Line");
            line.AddComponent<LineRenderer>();
            line.AddComponent<WritingLine>();
            line.AddComponent<WritingLineSetup>();
            var dot = Engine.Prefab("Dot");
            dot.AddComponent<Renderer>();

            var minigame = Make("Minigame");
            var handler = Make("Writing handler").AddComponent<WritingHandler>();
            Engine.Set(handler, "minigameController", minigame.AddComponent<MinigameBController>());
            Engine.Set(handler, "_lineRendererPrefab", line);
            Engine.Set(handler, "_circlePointPrefab", dot);
            Engine.Set(handler, "_writingMaterial", new Material());

            var boardObject = Make("Board");
            boardObject.AddComponent<WritingBoardGui>();
            var board = boardObject.AddComponent<SymbolWritingBoard>();
            Engine.Set(board, "_gui", boardObject.GetComponent<WritingBoardGui>());
            Engine.Set(board, "_writingHandler", handler);
            Engine.Set(board, "_symbolToWriteRoot", Make("Symbol root", "Untagged", 0, 0, 0, boardObject).transform);
            Engine.Set(board, "_hintData._hintDelay", 3f);
            Engine.Set(board, "_hintData._blinkTime", 0.5f);

            var controller = minigame.GetComponent<MinigameBController>();
            // These fields must be set before the controller's Start, which loads _symbol onto
            // _writingBoard, sets up step 1 and starts the writing and the hints.
            Engine.Set(controller, "_minigameId", 1);
            Engine.Set(controller, "_writingBoard", board);
            Engine.Set(controller, "_symbol", baseSymbol);

            handler.OnWritingPartStarted.AddListener(() => Console.WriteLine("part started"));
            handler.OnCurrentPartSucceeded.AddListener(() => Console.WriteLine("part succeeded"));
            handler.OnPartWrongWriting.AddListener(() => Console.WriteLine("wrong writing"));
            handler.OnBonusTouched.AddListener(() => Console.WriteLine("bonus touched"));
            board.OnSymbolDone.AddListener(() => Console.WriteLine("symbol done"));

            var twitterManager = Make("Twitter").AddComponent<TwitterManager>();
            twitterManager.twitterParent = Make("Twitter SNS");
            twitterManager.twitterParent.SetActive(false);
            twitterManager.twitterAgent = twitterManager.twitterParent.AddComponent<TwitterSNSAgent>();
            twitterManager.twitterParent.AddComponent<TwitterSNSListener>();

            Make("Social").AddComponent<SocialShare>().textToShare = "I traced the letter L!";
            Make("Poll").AddComponent<PolljoyUtil>();
        });
    }

    /// <summary>
    /// Plays one input command: down X Y, move X Y, up, wait S, or click OBJECT METHOD [ARG].
    /// </summary>
    public static void Run(string command)
    {
        var words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0 || words[0].StartsWith("#"))
        {
            return;
        }
        switch (words[0])
        {
            case "down":
            case "move":
                // Down and move share one path: the third argument is true only for down, and the
                // fourth is false. A missing X or Y throws IndexOutOfRangeException.
                Engine.Pointer(Number(words[1]), Number(words[2]), words[0] == "down", false);
                Engine.Frame();
                break;
            case "up":
                // Up carries no coordinates, so it reuses Input.mousePosition as the release
                // point.
                Engine.Pointer(Input.mousePosition.x, Input.mousePosition.y, false, true);
                Engine.Frame();
                break;
            case "wait":
                // The 0.001 of slack absorbs float error. With frames of 0.25, waiting 1 from time
                // 0 ends after four frames even if the sum comes to 0.9999. A wait of 0 or less
                // runs no frame.
                for (float end = Time.time + Number(words[1]) - 0.001f; Time.time < end;)
                {
                    Engine.Frame();
                }
                break;
            case "click":
                // GetMethod finds only public methods, and First picks the first MonoBehaviour on
                // the object that has one by that name; First throws if none does.
                var target = GameObject.Find(words[1]).GetComponents<MonoBehaviour>()
                    .First(c => c.GetType().GetMethod(words[2]) != null);
                // Only the fourth word, if there is one, is passed, as a string. The method must
                // therefore take no parameter or one string parameter, and any further words are
                // dropped.
                target.GetType().GetMethod(words[2]).Invoke(target, words.Skip(3).Take(1).ToArray());
                Engine.Frame();
                break;
            default:
                throw new ArgumentException("Unknown command: " + command);
        }
    }

    private static float Number(string text)
    {
        return float.Parse(text, CultureInfo.InvariantCulture);
    }

    private static GameObject Make(string name, string tag = "Untagged", float x = 0, float y = 0, float z = 0, GameObject parent = null)
    {
        // Position is set after parenting and is the world position, so x, y and z are world
        // coordinates wherever the parent is.
        var go = new GameObject(name) { tag = tag };
        if (parent != null)
        {
            go.transform.SetParent(parent.transform);
        }
        go.transform.position = new Vector3(x, y, z);
        return go;
    }
}
