// The host's part of the example: it plays Unity for the game's building scene. It builds the
// scene's objects as the scene file would, runs frames, turns user actions into input and reads
// back what the screen shows. Nothing of the game's logic is here.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using RoverGo.UI.Common;
using RoverGo.UI.Game.Audio;
using RoverGo.UI.Game.Building;
using RoverGo.UI.MainMenu;
using TMPro;
using UnityEngine;
using UnityEngine.UI;

namespace RoverGo.Examples
{
    /// <summary>
    /// Holds the loaded scene's two screens and its build area, which the example's steps drive and
    /// read. Each Load resets the engine and builds a new instance.
    /// </summary>
    public class BuildingScene
    {
        /// <summary>
        /// Sixty frames per second, so each frame advances about 0.0167 s.
        /// </summary>
        private const float FrameTime = 1f / 60f;

        public BuildingUI BuildingUI { get; private set; }
        public BuildingMenuUI BuildingMenuUI { get; private set; }
        /// <summary>
        /// The same transform that the pressing manager tests presses against and whose children
        /// Describe lists as parts.
        /// </summary>
        public Transform BuildArea { get; private set; }

        /// <summary>
        /// A fresh engine with the building scene loaded and started; the player's data lives in
        /// the given folder.
        /// </summary>
        public static BuildingScene Load(string persistentDataPath)
        {
            EngineHost.Reset();
            Directory.CreateDirectory(persistentDataPath);
            Application.persistentDataPath = persistentDataPath;
            Application.streamingAssetsPath = Path.Combine(AppContext.BaseDirectory, "StreamingAssets");
            // A square 1000 by 1000 screen. With an orthographicSize of 0.6 the view is 1.2 units
            // high, giving about 833.3 pixels per unit in ToScreen.
            Screen.width = 1000;
            Screen.height = 1000;

            var camera = new GameObject("Main Camera").AddComponent<Camera>();
            camera.orthographicSize = 0.6f;
            // Centres the view on (0.5, 0.5), so the view spans -0.1 to 1.1 on both axes.
            camera.transform.position = new Vector3(0.5f, 0.5f, -10f);
            new GameObject("BuildingAudioSource").AddComponent<AudioSource>().clip = Resources.Load<AudioClip>("Audio/Building");
            new GameObject("PreservedAudioSource").AddComponent<AudioSource>().gameObject.AddComponent<PreserveBetweenScenesAudioSource>();

            var root = new GameObject("BuildingScene");
            // The root stays inactive while fields are filled, so no component's Awake, OnEnable
            // or Start runs before its references are set. Activating it below starts them all
            // together.
            root.SetActive(false);
            var scene = new BuildingScene();
            var audio = Fill(AddScreen<GameAudioPlayer>(root));
            audio.MusicSource.loop = true;
            scene.BuildingUI = Fill(AddScreen<BuildingUI>(root));
            scene.BuildingMenuUI = Fill(AddScreen<BuildingMenuUI>(root));
            scene.BuildArea = scene.BuildingUI.BuildArea;
            // The build area is centred on the same point as the camera.
            scene.BuildArea.position = new Vector3(0.5f, 0.5f);
            var zoomHandler = AddScreen<ZoomHandler>(root);
            // Starts disabled; while enabled, its Update would pan the camera on every held press
            // and drag.
            zoomHandler.enabled = false;
            var pressingSessionManager = AddScreen<PressingSessionManager>(root);
            pressingSessionManager.BuildArea = scene.BuildArea;
            var initializer = AddScreen<BuildingSceneInitializer>(root);
            initializer.BuildingUI = scene.BuildingUI;
            initializer.BuildingMenuUI = scene.BuildingMenuUI;
            initializer.PressingSessionManager = pressingSessionManager;
            initializer.GameAudioPlayer = audio;
            root.SetActive(true);
            // Gives the initializer's Start coroutine frames to get past its database yield and
            // finish wiring before the first action.
            scene.Frames(2);
            return scene;
        }

        public void Frames(int count)
        {
            for (var i = 0; i < count; i++)
            {
                EngineHost.Frame(FrameTime);
            }
        }

        /// <summary>
        /// Carries out one line of user action; see the README for the lines.
        /// </summary>
        public void Do(string line)
        {
            // Repeated spaces are ignored.
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            // Invariant culture, so "0.5" parses the same on every machine.
            double Number(int index) => double.Parse(words[index], CultureInfo.InvariantCulture);
            switch (words.FirstOrDefault())
            {
                case "press":
                    // Moves the pointer to the build point and holds the button. The frame lets
                    // PressingSessionManager see a new press there.
                    Input.mousePosition = ToScreen(Number(1), Number(2));
                    Input.SetMouseButton(0, true);
                    Frames(1);
                    break;
                case "drag":
                    // Moves only the pointer; the button stays as it was. The next Update moves
                    // every open session whose position differs.
                    Input.mousePosition = ToScreen(Number(1), Number(2));
                    Frames(1);
                    break;
                case "release":
                    // The next Update sees the button go up after being held and releases all
                    // sessions.
                    Input.SetMouseButton(0, false);
                    Frames(1);
                    break;
                case "tap":
                    Tap(words[1], words.Skip(2).ToArray());
                    Frames(1);
                    break;
                case "ok":
                case "cancel":
                    // Uses whichever box is shown, checking the message box first. First throws
                    // when neither is active.
                    var messageBox = new[] {BuildingUI.MessageBox, BuildingUI.Top5Box}.First(b => b.gameObject.activeSelf);
                    (words[0] == "ok" ? messageBox.OkButton : messageBox.CancelButton).OnPointerClick(null);
                    Frames(1);
                    break;
                case "scroll":
                    // The scroll is set for one frame, then reset, because ZoomHandler applies it
                    // on every frame. A value of 0.5 multiplies the size by 0.5 once.
                    Input.SetAxis("Mouse ScrollWheel", (float)Number(1));
                    Frames(1);
                    Input.SetAxis("Mouse ScrollWheel", 0f);
                    break;
                case "frames":
                    // The number is truncated: "2.9" runs 2 frames.
                    Frames((int)Number(1));
                    break;
                default:
                    throw new ArgumentException("Unknown action: " + line);
            }
        }

        /// <summary>
        /// What the screen shows: counters, the player's state, notes and messages, and the parts
        /// of the rover with their positions.
        /// </summary>
        public string Describe()
        {
            var ui = BuildingUI;
            var lines = new[]
            {
                $"wheels {ui.WheelCounter.text} | springs {ui.SpringCounter.text} | rockets {ui.RocketCounter.text} | races {ui.RemainingRacesCounter.text}" +
                $" | money {ui.MoneyText.text} | stars {ui.StarCountText.text} | grid {OnOff(ui.GridButton.isOn)} | zoom {OnOff(ui.ZoomButton.isOn)}" +
                $" | remove button {(ui.RemoveButton.gameObject.activeSelf ? "shown" : "hidden")}" +
                $" | view {Camera.main.orthographicSize * 2:0.###} wide at ({Camera.main.transform.position.x:0.###}, {Camera.main.transform.position.y:0.###})",
                ui.UpgradePartsPanel.activeSelf ? "note: upgrade your parts in the rover shop" : null,
                ui.MessageBox.gameObject.activeSelf ? "message: " + ui.MessageBox.Text.text : null,
                ui.Top5Box.gameObject.activeSelf ? "message: " + ui.Top5Box.Text.text : null,
                "parts: " + string.Join(", ", BuildArea.Cast<Transform>()
                    .Where(t => t.GetChild(0).GetComponent<Renderer>().enabled)
                    .Select(t => $"{t.gameObject.name} ({t.position.x:0.###}, {t.position.y:0.###})"))
            };
            // Lines for hidden notes and boxes are null and left out.
            return string.Join(Environment.NewLine, lines.Where(l => l != null));
        }

        /// <summary>
        /// Does what the bound widget does: the draggable parts start on a press where they sit,
        /// below the build area; a toggle flips before it calls; a button just calls.
        /// </summary>
        private void Tap(string methodName, string[] arguments)
        {
            if (methodName == "StartAddingWheel" || methodName == "StartAddingRocket")
            {
                // Presses at the bottom centre of the screen, where the part buttons sit, and
                // leaves the button held. A later drag then moves the new part and a release
                // places it.
                Input.mousePosition = new Vector3(Screen.width / 2f, 0f);
                Input.SetMouseButton(0, true);
                Frames(1);
            }
            if (methodName == "ToggleGrid" || methodName == "ToggleZoom")
            {
                var toggle = methodName == "ToggleGrid" ? BuildingUI.GridButton : BuildingUI.ZoomButton;
                // The toggle is flipped before the call, so the bound method reads the new isOn.
                toggle.isOn = !toggle.isOn;
            }
            // BuildingUI is tried before BuildingMenuUI. The arguments are passed as strings, so
            // the method must take that many string parameters, or Invoke throws.
            var screen = new MonoBehaviour[] {BuildingUI, BuildingMenuUI}.First(s => s.GetType().GetMethod(methodName) != null);
            screen.GetType().GetMethod(methodName).Invoke(screen, arguments);
        }

        private static Vector3 ToScreen(double x, double y)
        {
            var camera = Camera.main;
            // Pixels per world unit. For x = 1 the screen x is (1 - 0.5) * 833.3 + 500, about
            // 916.7.
            var pixelsPerUnit = Screen.height / (2f * camera.orthographicSize);
            return new Vector3(((float)x - camera.transform.position.x) * pixelsPerUnit + Screen.width / 2f,
                ((float)y - camera.transform.position.y) * pixelsPerUnit + Screen.height / 2f);
        }

        private static string OnOff(bool on) => on ? "on" : "off";

        private static T AddScreen<T>(GameObject root) where T : Component
        {
            // Each widget object is named after its field or type, which Describe and the grouping
            // below rely on.
            var gameObject = new GameObject(typeof(T).Name);
            gameObject.transform.SetParent(root.transform, false);
            return gameObject.AddComponent<T>();
        }

        /// <summary>
        /// These texts each go into a row of their own named after the field plus "Row".
        /// </summary>
        private static readonly string[] WidgetsInRows = {"DropTimeText", "AdvanceTimeText", "PremiumPassProductPriceText"};
        /// <summary>
        /// These buttons all go into one shared "Buttons" object.
        /// </summary>
        private static readonly string[] WidgetsInButtonGroup = {"GoButton", "PractiseButton", "BuyMoreRacesButton", "MissionButton"};

        /// <summary>
        /// Gives each public widget field of a screen an object of its own, as the scene file
        /// does: most stand side by side under the screen, a few texts in a row of their own, the
        /// race buttons in a group. The game's own widgets get their widgets too. Images show
        /// blank sprites and clips are blank.
        /// </summary>
        public static T Fill<T>(T screen) where T : Component
        {
            foreach (var field in screen.GetType().GetFields(BindingFlags.Public | BindingFlags.Instance))
            {
                if (field.FieldType == typeof(AudioClip))
                {
                    // Clips are loaded from "Audio/" plus the field name.
                    field.SetValue(screen, Resources.Load<AudioClip>("Audio/" + field.Name));
                    continue;
                }
                // Fields that are neither objects nor components, such as numbers and strings, are
                // left as they are.
                if (field.FieldType != typeof(GameObject) && !typeof(Component).IsAssignableFrom(field.FieldType))
                {
                    continue;
                }
                var parent = screen.transform;
                if (WidgetsInRows.Contains(field.Name) || WidgetsInButtonGroup.Contains(field.Name))
                {
                    var groupName = WidgetsInRows.Contains(field.Name) ? field.Name + "Row" : "Buttons";
                    // An earlier field may already have created the group, so it is reused; this
                    // keeps all four race buttons under one "Buttons" object.
                    parent = screen.transform.Cast<Transform>().FirstOrDefault(t => t.gameObject.name == groupName);
                    if (parent == null)
                    {
                        parent = new GameObject(groupName).transform;
                        parent.SetParent(screen.transform, false);
                    }
                }
                var widget = new GameObject(field.Name);
                widget.transform.SetParent(parent, false);
                // Every widget except graphics and audio sources gets an Image whose sprite comes
                // from "Images/" plus the field name. Graphic fields become the graphic component
                // themselves below.
                if (!typeof(Graphic).IsAssignableFrom(field.FieldType) && field.FieldType != typeof(AudioSource))
                {
                    widget.AddComponent<Image>().sprite = Resources.Load<Sprite>("Images/" + field.Name);
                }
                if (typeof(Button).IsAssignableFrom(field.FieldType))
                {
                    // Buttons get a text component as well.
                    widget.AddComponent<TextMeshProUGUI>();
                }
                if (field.Name == "StarCountText")
                {
                    widget.AddComponent<StarAnimator>();
                }
                if (field.Name == "UpgradePartsPanel")
                {
                    // Four note images sit inside the upgrade panel.
                    for (var i = 0; i < 4; i++)
                    {
                        new GameObject("Note" + i).AddComponent<Image>().transform.SetParent(widget.transform, false);
                    }
                }
                if (new[] {"EarnStarPanel", "UpgradePartsPanel", "ZoomModePanel"}.Contains(field.Name) || field.FieldType == typeof(MessageBox))
                {
                    // These panels and every message box start inactive, so Describe shows no note
                    // or message until the game activates them.
                    widget.SetActive(false);
                }
                // GameObject fields get the object, Transform fields its transform, and every
                // other field a new component of the field's own type.
                var value = field.FieldType == typeof(GameObject) ? (object)widget
                    : field.FieldType == typeof(Transform) ? widget.transform
                    : widget.AddComponent(field.FieldType);
                field.SetValue(screen, value);
                // The game's own behaviours are filled in turn; a MessageBox field, for example,
                // gets its own text and buttons this way.
                if (value is MonoBehaviour ownWidget && ownWidget.GetType().Namespace.StartsWith("RoverGo"))
                {
                    Fill(ownWidget);
                }
            }
            return screen;
        }
    }
}
