// The example plays the Unity host: it holds the project's assets, prefabs and two scenes in code,
// runs the frames, and passes the commands typed on standard input on as device input.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using Calnoro.VME.Behaviours;
using Calnoro.VME.Cinemachine;
using Calnoro.VME.Events;
using Calnoro.VME.Media;
using Calnoro.VME.Player;
using Calnoro.VME.ScriptableObjects;
using Calnoro.VME.Variables;
using Cinemachine;
using RenderHeads.Media.AVProVideo;
using UnityEngine;
using UnityEngine.AI;
using UnityEngine.EventSystems;
using UnityEngine.Events;
using UnityEngine.InputSystem;
using UnityEngine.Playables;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds the prefabs and both scenes, then loops: each line from standard input becomes input
/// sends or an action, frames run, and a status line prints.
/// </summary>
public static class Program
{
    /// <summary>
    /// Length of one frame, at 30 per second; Frames rounds seconds to a whole number of these, so
    /// wait 1 runs 30 frames and wait 0.01 runs none.
    /// </summary>
    const float FrameTime = 1f / 30;
    /// <summary>
    /// Director time of the intro's signal; Frames invokes _introSignal on the frame where the
    /// director's time goes from below this to at or above it.
    /// </summary>
    const double SignalTime = 5;
    const string Usage = "usage: tap X Y | drag DX DY | pinch D | wheel Y | press ZoomOut|ZoomPrevious|ZoomNext | wait SECONDS | gizmos";
    static UnityEvent _introSignal;
    /// <summary>
    /// False at start and while the POV camera is enabled, true once it is disabled; press refuses
    /// every button while it is false.
    /// </summary>
    static bool _zoomButtonsShown;

    public static void Main()
    {
        Screen.width = 1280;
        Screen.height = 720;
        // One GameEvent per zoom command, keyed by its name; the same instances go to both camera
        // prefabs and the museum's listener. The keys, less ZoomIn, also bound what press accepts.
        var events = new[] { "ZoomIn", "ZoomOut", "ZoomPrevious", "ZoomNext" }.ToDictionary(n => n, n => new GameEvent { name = n });
        var previousAvailable = new BoolVariable();
        var nextAvailable = new BoolVariable();
        var intro = new VmeScene { SceneFilename = "Intro" };
        var museum = new VmeScene { SceneFilename = "Museum", StartPosition = new Vector3(0, 1.7f, 4), StartRotation = Quaternion.Euler(0, 180, 0) };
        var currentScene = new SceneVariable { Value = museum };

        var marker = new GameObject("Marker");
        var followTarget = new GameObject("FollowTarget");
        var povCamera = new GameObject("PovCamera");
        var povVirtualCamera = povCamera.AddComponent<CinemachineVirtualCamera>();
        // Outranks the zoom camera's default 0, so while neither priority changes the brain makes
        // the POV copy live.
        povVirtualCamera.Priority = 10;
        povCamera.AddComponent<PovInputController>().Set("onZoomInEvent", events["ZoomIn"]).Set("onZoomOutEvent", events["ZoomOut"]);
        var povController = povCamera.AddComponent<PovController>().Set("movementMarkerPrefab", marker);
        // On adds the log before the call, so each camera switch prints a line before flipping
        // _zoomButtonsShown.
        On(povController, "OnPovCameraEnabled", "POV camera enabled", () => _zoomButtonsShown = false);
        On(povController, "OnPovCameraDisabled", "POV camera disabled", () => _zoomButtonsShown = true);
        // When the prefab is instantiated, this listener is rebound to the copied controller,
        // because the controller is among the copied objects; listeners on other targets are kept.
        povVirtualCamera.m_OnCameraLive.AddListener(povController.OnCameraActivated);
        povCamera.AddComponent<CinemachinePovExtension>();
        povCamera.AddComponent<CinemachineCameraShakeExtension>().Range = 0.05f;

        var zoomCamera = new GameObject("ZoomCamera");
        var zoomVirtualCamera = zoomCamera.AddComponent<CinemachineVirtualCamera>();
        zoomCamera.AddComponent<CinemachineTransposer>();
        zoomCamera.AddComponent<ZoomInputController>().Set("onZoomInEvent", events["ZoomIn"]).Set("onZoomOutEvent", events["ZoomOut"]);
        var zoomController = zoomCamera.AddComponent<ZoomController>().Set("onZoomInEvent", events["ZoomIn"]).Set("onZoomOutEvent", events["ZoomOut"])
            .Set("onZoomPreviousEvent", events["ZoomPrevious"]).Set("onZoomNextEvent", events["ZoomNext"]).Set("followTargetPrefab", followTarget);
        zoomVirtualCamera.m_OnCameraLive.AddListener(zoomController.OnCameraActivated);

        Engine.Scenes[intro.SceneFilename] = () => Intro(museum);
        Engine.Scenes[museum.SceneFilename] = () =>
        {
            var mainCamera = MainCamera();
            mainCamera.transform.position = new Vector3(0, 1.7f, 10);
            new GameObject("EventSystem").AddComponent<EventSystem>();
            var zoomButtons = new GameObject("ZoomButtons").AddComponent<GraphicRaycaster>();
            zoomButtons.max = new Vector2(Screen.width, 80);

            Box("Floor", new Vector3(0, -0.5f, 0), new Vector3(20, 1, 20));
            // Both exhibits hang at z = -5, the screen at x = 2 and the painting at x = -2; the
            // links below give the screen no previous and the painting no next.
            var screen = Exhibit("Screen", 2, previousAvailable, nextAvailable);
            var painting = Exhibit("Painting", -2, previousAvailable, nextAvailable);
            screen.nextZoom = painting;
            painting.previousZoom = screen;
            On(screen.gameObject.AddComponent<EventOnTap>(), "OnTapEvent", "Screen: tapped");
            screen.gameObject.AddComponent<MediaPlayer>().MediaReference = "screen.mp4";
            var handler = screen.gameObject.AddComponent<MediaPlayerHandler>().Set("mediaPlayer", screen.GetComponent<MediaPlayer>())
                .Set("applyToMesh", screen.gameObject.AddComponent<ApplyToMesh>());
            handler.defaultTexture = new Texture2D();
            On(screen, "onZoomInEvent", "Screen: zoom in, video on", handler.OnZoomIn);
            On(screen, "onZoomOutEvent", "Screen: zoom out, video off", handler.OnZoomOut);
            On(painting, "onZoomInEvent", "Painting: zoom in");
            On(painting, "onZoomOutEvent", "Painting: zoom out");

            // A 2 by 2 by 2 box centred at (0, 1, 0); as a trigger it is checked against every
            // other box collider each frame, and Trigger hears enter and exit.
            var zone = Box("TriggerZone", new Vector3(0, 1, 0), new Vector3(2, 2, 2));
            zone.GetComponent<BoxCollider>().isTrigger = true;
            var trigger = zone.AddComponent<Trigger>();
            On(trigger, "OnTriggerEnterEvent", "Trigger: player entered");
            On(trigger, "OnTriggerExitEvent", "Trigger: player left");
            // On the line x = 0, y = 1.7, a range of 2.5 from (0, 1.7, 1) spans z = -1.5 to 3.5;
            // the player starts 9 away at z = 10.
            var sensor = new GameObject("Sensor").AddComponent<PlayerSensor>().Set("range", 2.5f);
            sensor.transform.position = new Vector3(0, 1.7f, 1);
            On(sensor, "InRangeEvent", "Sensor: in range");
            On(sensor, "OnOutOfRangeEvent", "Sensor: out of range");
            On(new GameObject("OnLoad").AddComponent<EventOnSceneLoad>(), "OnSceneLoadEvent", "Museum: loaded");
            var listener = new GameObject("ZoomInListener").AddComponent<GameEventListener>();
            listener.Event = events["ZoomIn"];
            listener.Response.AddListener(() => Debug.Log("ZoomIn listener: answered"));

            // The transform sits at eye height 1.7; the 1.7-high collider is shifted down 0.85 so
            // it spans y = 0 to 1.7, standing on the floor.
            var player = Box("Player", new Vector3(0, 1.7f, 10), new Vector3(0.5f, 1.7f, 0.5f));
            player.GetComponent<BoxCollider>().center = new Vector3(0, -0.85f, 0);
            player.AddComponent<Player>();
            var agent = player.AddComponent<NavMeshAgent>();
            var playerController = player.AddComponent<PlayerController>().Set("virtualCameraPrefabs", new[] { povCamera, zoomCamera })
                .Set("currentScene", currentScene).Set("navMeshAgent", agent);
            // The activation event logs the new live camera, then tells the player controller; on
            // the first activation there is no earlier camera, so previous is null.
            var brain = mainCamera.AddComponent<CinemachineBrain>();
            brain.m_CameraActivatedEvent.AddListener((next, previous) => Debug.Log("Brain: " + next.VirtualCameraGameObject.name + " live"));
            brain.m_CameraActivatedEvent.AddListener(playerController.OnCameraActivated);
        };

        SceneManager.LoadScene(intro.SceneFilename);
        Frames(FrameTime);
        Status();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            try
            {
                // Empty entries are dropped so extra spaces don't shift the arguments; a blank
                // line has no first word, reaches default and prints usage.
                Command(line.Split(' ', StringSplitOptions.RemoveEmptyEntries), events, previousAvailable, nextAvailable);
                Status();
            }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException)
            {
                Console.WriteLine(Usage);
            }
        }
    }

    /// <summary>
    /// Builds the intro: a camera and an 8 s cinematic. On load the skip time is 4; at the 5 s
    /// signal the skip goes to the museum at 8; when the cinematic camera is disabled the
    /// controller changes to the museum.
    /// </summary>
    static void Intro(VmeScene museum)
    {
        MainCamera();
        var cinematic = new GameObject("Cinematic");
        cinematic.AddComponent<PlayableDirector>().duration = 8;
        cinematic.AddComponent<CinematicInputController>();
        var controller = cinematic.AddComponent<CinematicController>();
        On(controller, "onCinematicCameraEnabled", "Intro: cinematic playing, input on");
        On(controller, "onCinematicCameraDisabled", "Intro: cinematic over, input off", () => controller.ChangeScene(museum));
        On(new GameObject("OnLoad").AddComponent<EventOnSceneLoad>(), "OnSceneLoadEvent", "Intro: loaded, a tap skips to 4 s", () => controller.SetSkipTime(4));
        // The timeline's signal at 5 s: from there a tap goes straight to the museum.
        _introSignal = new UnityEvent();
        _introSignal.AddListener(() => Debug.Log("Intro: signal, a tap now opens the museum"));
        _introSignal.AddListener(() => controller.SetSkipToScene(museum));
        _introSignal.AddListener(() => controller.SetSkipTime(8));
    }

    static GameObject MainCamera()
    {
        var mainCamera = new GameObject("MainCamera") { tag = "MainCamera" };
        mainCamera.AddComponent<Camera>();
        return mainCamera;
    }

    static GameObject Box(string name, Vector3 position, Vector3 size)
    {
        var box = new GameObject(name);
        box.transform.position = position;
        box.AddComponent<BoxCollider>().size = size;
        return box;
    }

    static ZoomInOnTap Exhibit(string name, float x, BoolVariable previousAvailable, BoolVariable nextAvailable)
    {
        var exhibit = Box(name, new Vector3(x, 1.5f, -5), new Vector3(1.5f, 1, 0.1f));
        exhibit.transform.rotation = Quaternion.Euler(0, 180, 0);
        return exhibit.AddComponent<ZoomInOnTap>().Set("zoomTarget", exhibit.transform)
            .Set("previousZoomAvailable", previousAvailable).Set("nextZoomAvailable", nextAvailable);
    }

    /// <summary>
    /// Runs one command, then one more frame so its input takes effect before Status prints; a
    /// throw skips that frame.
    /// </summary>
    static void Command(string[] words, System.Collections.Generic.Dictionary<string, GameEvent> events, BoolVariable previousAvailable, BoolVariable nextAvailable)
    {
        // Invariant culture, so 1.5 parses alike on every locale; a missing word throws
        // IndexOutOfRangeException and a bad number FormatException.
        float Number(int index) => float.Parse(words[index], CultureInfo.InvariantCulture);
        var middle = new Vector2(Screen.width / 2f, Screen.height / 2f);
        switch (words.FirstOrDefault())
        {
            case "tap":
                // Position goes first so handlers of the contact and tap read the tapped point;
                // all four sends fall in one frame, so startTime and Time.time match at cancel.
                Send("PrimaryPosition", new Vector2(Number(1), Number(2)), InputActionPhase.Performed);
                Send("PrimaryContact", 1f, InputActionPhase.Started);
                Send("PrimaryContactTap", 1f, InputActionPhase.Performed);
                Send("PrimaryContact", 0f, InputActionPhase.Canceled);
                break;
            case "drag":
                // Press at the middle, move by the delta, hold the delta for one frame, then zero
                // it before release; drag 100 0 moves the pointer from (640, 360) to (740, 360).
                var delta = new Vector2(Number(1), Number(2));
                Send("PrimaryPosition", middle, InputActionPhase.Performed);
                Send("PrimaryContact", 1f, InputActionPhase.Started);
                Send("PrimaryPosition", new Vector2(middle.x + delta.x, middle.y + delta.y), InputActionPhase.Performed);
                Send("PrimaryDelta", delta, InputActionPhase.Performed);
                Frames(FrameTime);
                Send("PrimaryDelta", Vector2.zero, InputActionPhase.Performed);
                Send("PrimaryContact", 0f, InputActionPhase.Canceled);
                break;
            case "pinch":
                // Two touches 100 px apart on the middle row; the second moves by D, so pinch 50
                // widens the gap to 150 and pinch -50 narrows it to 50, held one frame before
                // release.
                Send("PrimaryPosition", middle, InputActionPhase.Performed);
                Send("PrimaryContact", 1f, InputActionPhase.Started);
                Send("SecondaryPosition", new Vector2(middle.x + 100, middle.y), InputActionPhase.Performed);
                Send("SecondaryContact", 1f, InputActionPhase.Started);
                Send("SecondaryPosition", new Vector2(middle.x + 100 + Number(1), middle.y), InputActionPhase.Performed);
                Frames(FrameTime);
                Send("SecondaryContact", 0f, InputActionPhase.Canceled);
                Send("PrimaryContact", 0f, InputActionPhase.Canceled);
                break;
            case "wheel":
                Send("MouseWheel", new Vector2(0, Number(1)), InputActionPhase.Performed);
                break;
            // press ZoomIn and unknown names fail this guard and reach default; a bare press
            // throws here from words[1]. Either way usage prints.
            case "press" when events.ContainsKey(words[1]) && words[1] != "ZoomIn":
                // The zoom buttons are shown while the POV camera is off; previous and next only while available.
                if (!_zoomButtonsShown || (words[1] == "ZoomPrevious" && !previousAvailable.Value) || (words[1] == "ZoomNext" && !nextAvailable.Value))
                    Console.WriteLine(words[1] + ": button hidden");
                else
                    events[words[1]].Raise();
                break;
            case "wait":
                Frames(Number(1));
                break;
            case "gizmos":
                Engine.DrawGizmos();
                break;
            default:
                throw new FormatException();
        }

        Frames(FrameTime);
    }

    static void Send(string action, object value, InputActionPhase phase) => InputAction.Send(action, value, phase);

    /// <summary>
    /// Runs round(seconds / FrameTime) frames, looking the director up before each since scenes
    /// change between frames; with none, before is SignalTime and director.time is never read. A
    /// director going from 4.98 to 5.01 fires the signal once.
    /// </summary>
    static void Frames(float seconds)
    {
        for (var frame = 0; frame < Math.Round(seconds / FrameTime); frame++)
        {
            var director = UnityEngine.Object.FindObjectOfType<PlayableDirector>();
            var before = director ? director.time : SignalTime;
            Engine.Frame(FrameTime);
            if (before < SignalTime && director.time >= SignalTime)
                _introSignal.Invoke();
        }
    }

    /// <summary>
    /// Prints the scene, the player position or '-', camera position and angles, the live virtual
    /// camera or '-', and a clock: the media player's time if there is one, else the director's,
    /// else 0.
    /// </summary>
    static void Status()
    {
        var camera = Camera.main.transform;
        var player = UnityEngine.Object.FindObjectOfType<Player>();
        var live = camera.GetComponent<CinemachineBrain>()?.ActiveVirtualCamera;
        var media = UnityEngine.Object.FindObjectOfType<MediaPlayer>();
        var director = UnityEngine.Object.FindObjectOfType<PlayableDirector>();
        var video = media ? media.Control.GetCurrentTime() : director ? director.time : 0;
        Console.WriteLine($"{camera.gameObject.scene.name} | player {(player ? player.transform.position.ToString() : "-")} | camera {camera.position} angles {camera.rotation.eulerAngles}"
            + $" | live {live?.VirtualCameraGameObject.name ?? "-"} | video {video:F2}");
    }

    // The serializer's part: sets a serialized field, and wires a UnityEvent to a log line and a call.
    static T Set<T>(this T target, string field, object value)
    {
        Field(target, field).SetValue(target, value);
        return target;
    }

    static void On(object target, string field, string log, Action call = null)
    {
        // The field must hold a parameterless UnityEvent: a UnityEvent<T0, T1> fails the cast, and
        // a null value makes AddListener throw.
        var unityEvent = (UnityEvent)Field(target, field).GetValue(target);
        unityEvent.AddListener(() => Debug.Log(log));
        if (call != null)
            unityEvent.AddListener(call);
    }

    /// <summary>
    /// Searches instance fields of the runtime type, public or not, plus inherited public and
    /// protected ones; private fields declared on a base class are not found.
    /// </summary>
    static FieldInfo Field(object target, string name) => target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
}
