// The start: builds the game's scenes in code, as the engine would load them, and plays them from
// typed mouse commands, a frame at a time, printing the screen after each.
using System;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityEngine.Video;

public static class Game
{
    /// <summary>
    /// Items are put on this layer, and the picker's ray mask is built from it as 1 &lt;&lt; 8 =
    /// 256, so the ray can hit only the lost items.
    /// </summary>
    private const int PickableLayer = 8;

    /// <summary>
    /// The one score asset that all scenes share.
    /// </summary>
    public static ScoreObject score;

    /// <summary>
    /// This screen position is sent with every frame. Only a click changes it, since move and drag
    /// pass mouse deltas and leave it where it was.
    /// </summary>
    private static Vector2 pointer;

    public static void Main()
    {
        Begin();
        Console.WriteLine(Screen());
        // Reads commands until standard input ends and prints the screen after each one.
        for (string line; (line = Console.ReadLine()) != null;)
        {
            Console.WriteLine(Run(line));
        }
    }

    public static void Begin()
    {
        score = Set(ScriptableObject.CreateInstance<ScoreObject>(), "resultStrings", new[] { "Perfect: everyone got their own item back.", "One mistake.", "Too many mistakes." });
        // Cleared so that calling Begin again starts the pointer at (0, 0), not where the last
        // game left it.
        pointer = default;
        // The list order is the build order, so index 0, the menu, loads first. LoadScene by name
        // searches these names, and each builder runs again on every load, so each load gets fresh
        // objects.
        Host.Begin(("Menu", Menu),
            ("Customer 1", () => CustomerScene("Ann", "Wallet", "What colour is it?", "What was in it?")),
            ("Customer 2", () => CustomerScene("Ben", "Umbrella", "What colour is it?", "Where did you leave it?")),
            ("Results", Results));
    }

    /// <summary>
    /// Plays one typed command and returns the screen, or says that the command is not known.
    /// </summary>
    public static string Run(string line)
    {
        // "click 300 280" splits into three words and parses to 300 and 280. A word that is not a
        // number becomes NaN and fails the check below.
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        float[] numbers = words.Skip(1).Select(w => float.TryParse(w, NumberStyles.Float, CultureInfo.InvariantCulture, out float n) ? n : float.NaN).ToArray();
        // Any verb but the five gives -1, which no count of numbers can equal. An empty line has
        // no first word, so it gives -1 and is rejected too.
        int wanted = words.FirstOrDefault() switch { "move" or "click" or "drag" => 2, "scroll" or "wait" => 1, _ => -1 };
        if (numbers.Length != wanted || numbers.Any(float.IsNaN))
        {
            return $"unknown command: {line} (try move DX DY, click X Y, drag DX DY, scroll N, wait S)";
        }
        switch (words[0])
        {
            case "move":
                // The deltas arrive as the mouse axes, with the left button up.
                Frame(numbers[0], numbers[1], false, 0);
                break;
            case "click":
                // The first frame sees the button go down and the next sees it come up, so a click
                // spans two frames at one pointer position.
                pointer = new Vector2(numbers[0], numbers[1]);
                Frame(0, 0, true, 0);
                Frame(0, 0, false, 0);
                break;
            case "drag":
                // The deltas arrive in the same frame as the press, and a second frame releases
                // the button.
                Frame(numbers[0], numbers[1], true, 0);
                Frame(0, 0, false, 0);
                break;
            case "scroll":
                Frame(0, 0, false, numbers[0]);
                break;
            default:
                // The frame count is the seconds divided by deltaTime, rounded. "wait 1" gives 1 /
                // 0.02 = 50 frames, while "wait 0.01" rounds 0.5 to the even 0 and runs no frame.
                for (int i = 0; i < MathF.Round(numbers[0] / Time.deltaTime); i++)
                {
                    Frame(0, 0, false, 0);
                }
                break;
        }
        return Screen();
    }

    private static void Frame(float mouseX, float mouseY, bool left, float scroll) => Host.Frame(pointer, mouseX, mouseY, left, scroll);

    /// <summary>
    /// What the player sees: the scene and cursor, the view, the items, the texts, buttons,
    /// images and the clip playing.
    /// </summary>
    public static string Screen()
    {
        StringBuilder screen = new StringBuilder($"== {SceneManager.GetActiveScene().name} | cursor {Cursor.lockState}, {(Cursor.visible ? "visible" : "hidden")}\n");
        // Objects come in the order they were made. Inactive ones are left out, along with their
        // children, so the listing follows how each scene was built.
        foreach (GameObject shown in Host.Objects.Where(o => o.activeInHierarchy))
        {
            foreach (Component part in shown.GetComponents<Component>())
            {
                // Each component adds at most one line, and the first arm whose type and condition
                // match wins. A text under a button is skipped because the button line already
                // shows it as its label. A clip shows only while it plays, and an item with a
                // parent also shows which way it faces.
                screen.Append(part switch
                {
                    RaycastPicker => $"view: {Facing(part.transform)}\n",
                    CloseUpCamera => $"close-up camera at {part.transform.position}\n",
                    LostAndFoundObject item => $"item {item.ObjectName}: {item.GetComponent<Renderer>().sharedMaterial.name} at {part.transform.position}"
                        + (part.transform.parent == null ? "\n" : $", turned {Facing(part.transform)}\n"),
                    Button button => $"button [{button.GetComponentInChildren<Text>().text}] at {button.rect}\n",
                    Text text when shown.transform.parent?.GetComponent<Button>() == null => $"text: {text.text}\n",
                    Image image => $"image: {image.sprite.name}\n",
                    VideoPlayer video when video.isPlaying => $"playing clip: {video.clip.name}\n",
                    _ => ""
                });
            }
        }
        return screen.ToString();
    }

    private static string Facing(Transform turned)
    {
        // Yaw is the angle of forward around the vertical axis, measured from +z, and pitch is its
        // angle above the horizontal. For example, forward (1, 0, 0) gives yaw 90.0 and pitch 0.0.
        Vector3 forward = turned.forward;
        return $"yaw {Degrees(MathF.Atan2(forward.x, forward.z))} pitch {Degrees(MathF.Asin(forward.y))}";
    }

    /// <summary>
    /// Adding 0f turns a rounded negative zero into positive zero, so an angle such as -0.04 prints
    /// as 0.0, not -0.0.
    /// </summary>
    private static string Degrees(float radians) => (MathF.Round(radians * 180 / MathF.PI, 1) + 0f).ToString("0.0", CultureInfo.InvariantCulture);

    private static void Menu()
    {
        GameObject menu = Make("Menu");
        // The menu's ResetScore gets the same score asset that the customer and results scenes
        // use.
        Set(menu.AddComponent<ResetScore>(), "scoreObject", score);
        LoadSceneByName play = Set(menu.AddComponent<LoadSceneByName>(), "sceneName", "Customer 1");
        // The Play button covers x 300 to 500 and y 280 to 320, and it loads "Customer 1" through
        // the LoadSceneByName component.
        MakeButton("Play", menu.transform, 300, 280).onClick.AddListener(play.LoadScene);
        // Each scene makes its own event system, because a load discards every object of the scene
        // before it.
        MakeEventSystem();
    }

    /// <summary>
    /// The room with its items, the look-around body and camera, the customer, the close-up
    /// camera, the next-customer canvas and the event system, joined by CameraControls.
    /// </summary>
    private static void CustomerScene(string customerName, string lostItem, params string[] questions)
    {
        // Every customer scene gets the same three items; only which one counts as correct
        // changes.
        LostAndFoundObject[] items = { Item("Umbrella", "black", new Vector3(-3, 0, 3)), Item("Wallet", "brown", new Vector3(2, 0, 4)), Item("Teddy bear", "yellow", new Vector3(4, 0, 1)) };
        GameObject body = Make("Body");
        GameObject view = Make("Camera", body.transform);
        // Values are boxed floats such as -30f because reflection's SetValue does not convert an
        // int to a float field. The component sits on the body and is handed the child camera's
        // transform.
        LookAroundCamera look = Set(body.AddComponent<LookAroundCamera>(), "minVerticalAngle", -30f, "maxVerticalAngle", 30f,
            "minHorizontalAngle", -90f, "maxHorizontalAngle", 90f, "cameraSensitivity", 50f, "cameraTransform", view.transform);
        // The cast to LayerMask is needed for the same reason: a boxed int would not be converted
        // to the field's type.
        RaycastPicker picker = Set(view.AddComponent<RaycastPicker>(), "rayMask", (LayerMask)(1 << PickableLayer), "rayLength", 10f,
            "highlightMaterial", new Material { name = "highlight" });

        GameObject person = Make(customerName);
        Button defaultButton = MakeButton("Default question", person.transform, 20, 20);
        // The default question's button sits at y 20 and each further one 50 higher, so two
        // questions get y 70 and y 120.
        QuestionAnswerButton[] questionButtons = questions.Select((q, i) =>
        {
            Button button = MakeButton("Question", person.transform, 20, 70 + 50 * i);
            // The text handed over is the button's own label, made by MakeButton.
            return Set(button.gameObject.AddComponent<QuestionAnswerButton>(), "buttonText", button.GetComponentInChildren<Text>(), "button", button);
        }).ToArray();
        // Single throws unless exactly one item is named lostItem. The question buttons and
        // question objects line up by index, since both come from the questions array.
        Customer customer = Set(person.AddComponent<Customer>(), "customerName", customerName, "correctObject", items.Single(i => i.ObjectName == lostItem),
            "defaultQuestion", Ask(customerName, "What did you lose?"), "defaultQuestionButton", defaultButton, "questionAnswerButtons", questionButtons,
            "questionAnswerObjects", questions.Select(q => Ask(customerName, q)).ToArray(), "answerText", MakeText("Answer", person.transform),
            "videoPlayer", Make("Video", person.transform).AddComponent<VideoPlayer>(), "remainingQuestions", MakeText("Remaining", person.transform));

        GameObject closeUp = Make("Close-up camera");
        // The close-up points sit at y -10, away from the room's items at y 0. The pivot and the
        // default position share one point, and the zoom runs from z 0 to z 1.5.
        CloseUpCamera closeUpCamera = Set(closeUp.AddComponent<CloseUpCamera>(), "defaultObjectPosition", Make("Default position", null, new Vector3(0, -10, 2)).transform,
            "minVerticalAngle", -60f, "maxVerticalAngle", 60f, "rotationSpeed", 50f, "rotationPivot", Make("Pivot", null, new Vector3(0, -10, 2)).transform,
            "backButton", MakeButton("Back", closeUp.transform, 580, 20), "selectButton", MakeButton("Select", closeUp.transform, 580, 70), "customer", customer,
            "startingZoom", 0.5f, "zoomStart", Make("Zoom start", null, new Vector3(0, -10, 0)).transform, "zoomEnd", Make("Zoom end", null, new Vector3(0, -10, 1.5f)).transform);

        GameObject canvas = Make("Next customer canvas");
        NextCustomerCavas next = Set(canvas.AddComponent<NextCustomerCavas>(), "nextCustomerButton", MakeButton("Next customer", canvas.transform, 300, 280));

        // Made before the event system, so that it hands the pointer to the VRInputModule first.
        GameObject controls = Make("Controls");
        StandaloneInputModule standard = MakeEventSystem();
        // The VRInputModule is added to the same object as the standard module, and both go to
        // CameraControls with the picker, the cameras, the customer, the canvas and the score.
        Set(controls.AddComponent<CameraControls>(), "picker", picker, "lookAroundCamera", look, "closeUpCamera", closeUpCamera,
            "cheatSystem", standard.gameObject.AddComponent<VRInputModule>(), "originalSystem", standard, "customer", customer,
            "transferPosition", Make("Transfer position", null, new Vector3(0, -3, 0)).transform, "nextCustomerCavas", next, "scoreObject", score);
    }

    private static void Results()
    {
        GameObject results = Make("Results");
        Text verdict = MakeText("Verdict", results.transform);
        Button show = MakeButton("Show results", results.transform, 300, 500);
        Sprite correct = new Sprite { name = "correct" };
        Sprite wrong = new Sprite { name = "wrong" };
        // Two result lines, one for each customer scene, share one pair of sprites.
        ResultLine[] lines = Enumerable.Range(1, 2).Select(i =>
        {
            GameObject line = Make("Line " + i, results.transform);
            return Set(line.AddComponent<ResultLine>(), "customerText", MakeText("Customer", line.transform), "itemText", MakeText("Item", line.transform),
                "correctnessImage", Make("Mark", line.transform).AddComponent<Image>(), "correctSprite", correct, "wrongSprite", wrong);
        }).ToArray();
        ResultDisplay display = Set(results.AddComponent<ResultDisplay>(), "resultText", verdict, "score", score, "showResults", show, "resultLines", lines);
        // The results button reaches the display through this listener.
        show.onClick.AddListener(display.OnShowResultsClick);
        MakeEventSystem();
    }

    private static LostAndFoundObject Item(string name, string material, Vector3 position)
    {
        GameObject item = Make(name, null, position);
        item.layer = PickableLayer;
        // The material is named after the colour, which is what Screen prints for each item.
        item.AddComponent<Renderer>().sharedMaterial = new Material { name = material };
        // Physics.Raycast tests against this sphere collider, whose radius is 0.5 by default.
        item.AddComponent<SphereCollider>();
        return Set(item.AddComponent<LostAndFoundObject>(), "objectName", name);
    }

    private static QuestionAnswerObject Ask(string customerName, string question)
    {
        VideoClip clip = new VideoClip { name = $"{customerName} answers \"{question}\"", length = 1 };
        return Set(ScriptableObject.CreateInstance<QuestionAnswerObject>(), "question", question, "answerClip", clip);
    }

    private static StandaloneInputModule MakeEventSystem()
    {
        GameObject events = Make("EventSystem");
        events.AddComponent<EventSystem>();
        return events.AddComponent<StandaloneInputModule>();
    }

    private static Button MakeButton(string label, Transform parent, float x, float y)
    {
        Button button = Make(label, parent).AddComponent<Button>();
        // Every button is 200 by 40, with its lower corner at (x, y).
        button.rect = new Rect(x, y, 200, 40);
        MakeText("Label", button.transform).text = label;
        return button;
    }

    private static Text MakeText(string name, Transform parent) => Make(name, parent).AddComponent<Text>();

    private static GameObject Make(string name, Transform parent = null, Vector3 position = default)
    {
        // Constructing the object adds it to the active scene's object list, so the next load
        // drops it.
        GameObject made = new GameObject(name);
        // SetParent keeps the world pose, and the position is then set in world space, so the
        // given position is a world position whatever the parent.
        made.transform.SetParent(parent);
        made.transform.position = position;
        return made;
    }

    /// <summary>
    /// Sets [SerializeField] fields by name, as a scene does when it loads: name, value, name, value.
    /// </summary>
    private static T Set<T>(T target, params object[] namesAndValues)
    {
        // Names and values alternate, so an odd count fails on the last name's missing value.
        for (int i = 0; i < namesAndValues.Length; i += 2)
        {
            // Only private instance fields declared on the target's own type are found. A misspelt
            // name, or a field of a base class, gives null here, and the call throws.
            target.GetType().GetField((string)namesAndValues[i], BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, namesAndValues[i + 1]);
        }
        return target;
    }
}
