// The engine's part for the scripts in src/: it builds the scenes start, practice and tools as the
// editor's scene files would hold them, loads "start", then reads one command a line from standard
// input and runs a frame after each. Usage: dotnet run --project example -- DATA_FOLDER
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public static class Program
{
    /// <summary>
    /// Expects the data folder as the first argument, then handles one command per input line until
    /// standard input ends.
    /// </summary>
    public static void Main(string[] args)
    {
        Begin(args[0]);
        string line;
        while ((line = Console.ReadLine()) != null)
            Run(line);
    }

    public static void Begin(string dataFolder)
    {
        // Scene scripts open their saved files under persistentDataPath, so setting it first keeps
        // every run's files in the given folder.
        Application.persistentDataPath = dataFolder;
        SceneManager.scenes["start"] = StartScene;
        SceneManager.scenes["practice"] = PracticeScene;
        // The tools scene is a single object named Tools that carries both collectAnswers and
        // readVCE.
        SceneManager.scenes["tools"] = () => Add<collectAnswers>("Tools").gameObject.AddComponent<readVCE>();
        // LoadScene builds the start scene and runs Awake and OnEnable on its active objects; the
        // frame after it runs the first Start and Update.
        SceneManager.LoadScene("start");
        Engine.Frame();
    }

    public static void Run(string line)
    {
        // Runs of spaces count as one separator, and an empty line leaves no words, so the switch
        // below gets null and prints the help text.
        string[] word = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // n is shifted by one against word, so n[0] is word[1]. For "swipe SwipeArea 300 100 200
        // 120", n[0] is 0 because the name does not parse, and n[1] to n[4] are 300, 100, 200 and
        // 120. Any word that is not a number becomes 0.
        float[] n = word.Skip(1).Select(w => float.TryParse(w, out float f) ? f : 0).ToArray();
        // One frame follows each command unless it sets its own count: "frames N" runs N and does
        // nothing else, while show and the help text run none.
        int frames = 1;
        // A failing command, such as an unknown scene, object or key or a missing argument, only
        // prints its message. The frame count set so far still runs, so even a bad command
        // advances one frame.
        try
        {
            switch (word.FirstOrDefault())
            {
                case "scene": SceneManager.LoadScene(word[1]); break;
                // SendMessage calls the named method on every MonoBehaviour of the object, as a
                // button's click would.
                case "click": Find(word[1]).SendMessage(word[2]); break;
                case "swipe":
                    var target = Find(word[1]);
                    // Press and release go straight to the object's handlers with only their
                    // positions and no frame between them, so a swipe is judged by its two end
                    // points alone.
                    target.GetComponent<IPointerDownHandler>().OnPointerDown(new PointerEventData { position = new Vector2(n[1], n[2]) });
                    target.GetComponent<IPointerUpHandler>().OnPointerUp(new PointerEventData { position = new Vector2(n[3], n[4]) });
                    break;
                // A key counts as pressed only in the frame that follows, because Engine.Frame
                // clears Input.keys at its end.
                case "key": Input.keys.Add(Enum.Parse<KeyCode>(word[1])); break;
                case "pinch":
                    // Touch(n, 0) takes its position from n[0..1] and its movement from n[2..3],
                    // and Touch(n, 4) takes n[4..7]. "pinch 100 100 -10 0 200 100 10 0" puts
                    // touches at (100, 100) and (200, 100), moving apart by 10 each.
                    Input.touches = new[] { Touch(n, 0), Touch(n, 4) };
                    break;
                case "frames": frames = int.Parse(word[1]); break;
                // No frame runs, so the tree shows the state the last frame left.
                case "show": Show(Find(word[1]), ""); frames = 0; break;
                default: Console.WriteLine("commands: scene, click, swipe, key, pinch, frames, show"); frames = 0; break;
            }
        }
        catch (Exception e)
        {
            Console.WriteLine(e.Message);
        }
        // Frames run after the command, so Update sees its effect before the next line is read.
        for (int i = 0; i < frames; i++)
            Engine.Frame();
    }

    static Touch Touch(float[] n, int i)
    {
        return new Touch { position = new Vector2(n[i], n[i + 1]), deltaPosition = new Vector2(n[i + 2], n[i + 3]), phase = TouchPhase.Moved };
    }

    // Found by name, shown or hidden, as the user sees a button.
    public static GameObject Find(string name)
    {
        // Roots are searched in list order and each tree depth first, so with duplicate names the
        // earliest match wins. Objects taken out of Engine.roots, such as prefabs, are never
        // found.
        return Engine.roots.Select(r => Find(r.transform, name)).FirstOrDefault(t => t != null)?.gameObject
            ?? throw new ArgumentException("no object " + name);
    }

    static Transform Find(Transform t, string name)
    {
        if (t.name == name) return t;
        return Enumerable.Range(0, t.childCount).Select(i => Find(t.GetChild(i), name)).FirstOrDefault(c => c != null);
    }

    static void Show(GameObject go, string indent)
    {
        // The cast holds because the stub gives every GameObject a RectTransform.
        var rect = (RectTransform)go.transform;
        // Line breaks in a Text are written as \n, so each object stays on one output line.
        Console.WriteLine(indent + go.name + (go.activeSelf ? "" : " (hidden)")
            + (go.GetComponent<Text>() is Text text ? " text=\"" + text.text?.Replace("\n", "\\n") + "\"" : "")
            + (go.GetComponent<Image>() is Image image ? " sprite=" + image.sprite?.name : "")
            + (go.GetComponent<Slider>() is Slider slider ? " value=" + slider.value : "")
            + " position=" + rect.localPosition + " size=" + rect.sizeDelta + " scale=" + rect.localScale + " offsetMax=" + rect.offsetMax);
        // Hidden children and everything under them are skipped, so only the object passed in can
        // carry the (hidden) mark.
        for (int i = 0; i < rect.childCount; i++)
            if (rect.GetChild(i).gameObject.activeSelf) Show(rect.GetChild(i).gameObject, indent + "  ");
    }

    static GameObject Obj(string name, GameObject parent = null, bool active = true)
    {
        var go = new GameObject(name);
        // SetParent takes the new object out of Engine.roots, where its constructor put it, and
        // makes it a child.
        if (parent != null) go.transform.SetParent(parent.transform, false);
        // An object built inactive gets no Awake or OnEnable until something shows it, because
        // activation walks only active objects.
        go.SetActive(active);
        return go;
    }

    static T Add<T>(string name, GameObject parent = null, bool active = true) where T : Component, new()
    {
        return Obj(name, parent, active).AddComponent<T>();
    }

    // A prefab: an object outside the scene, with a Text child.
    static GameObject Prefab<T>(string name) where T : Component, new()
    {
        var prefab = Add<T>(name).gameObject;
        // Off the roots list, its behaviours get no Start or Update, and Program.Find cannot reach
        // it. Instantiate copies it, with its components and children, back into the scene.
        Engine.roots.Remove(prefab);
        Add<Text>("Text", prefab);
        return prefab;
    }

    static void StartScene()
    {
        // References are filled in here as the editor would hold them, before any Awake runs,
        // because LoadScene holds back activation until this builder returns.
        Add<Settings>("Settings");
        var control = Add<StartControl>("StartControl");
        control.StartUI = Obj("StartUI");
        control.ExamTitle = Add<Text>("ExamTitle", control.StartUI);
        control.ExamFullName = Add<Text>("ExamFullName", control.StartUI);
        control.PracticeUI = Obj("PracticeUI");
        control.TitlePractice = Add<Text>("TitlePractice", control.PracticeUI);
        control.HistoryPanelPractice = (RectTransform)Obj("HistoryPanelPractice", control.PracticeUI).transform;
        control.ExamUI = Obj("ExamUI");
        control.TitleExam = Add<Text>("TitleExam", control.ExamUI);
        control.HistoryPanelExam = (RectTransform)Obj("HistoryPanelExam", control.ExamUI).transform;
        var exam = Add<Msg_ExamStart>("Msg_ExamStart", control.ExamUI);
        exam.Exam = Add<Text>("Exam", exam.gameObject);
        exam.Questions = Add<Text>("Questions", exam.gameObject);
        exam.Length = Add<Text>("Length", exam.gameObject);
        exam.Pass = Add<Text>("Pass", exam.gameObject);

        control.prefabHistory = Prefab<Image>("History");
        // Every copy of History therefore carries startExam and a child image named delete.
        control.prefabHistory.AddComponent<startExam>();
        Add<Image>("delete", control.prefabHistory);
        // These sprites are bare named objects; Show prints their names, which is how the output
        // tells the two backgrounds apart.
        control.PracticeBackground = new Sprite { name = "PracticeBackground" };
        control.ExamBackground = new Sprite { name = "ExamBackground" };

        // Objects passed false start hidden, and their scripts stay asleep until they are shown.
        control.Msg_DeleteConfirm = Add<SettingsPopup>("Msg_DeleteConfirm", null, false).gameObject;
        control.PremiumVersion = Obj("PremiumVersion", null, false);
        Add<Text>("QuestionsPremium", control.PremiumVersion).gameObject.AddComponent<GetValue_QuestionsPremium>();
        control.StatusBar = Obj("StatusBar", null, false);
        control.StatusPrecess = Obj("StatusPrecess", control.StatusBar);

        var popup = Add<SettingsPopup>("SettingsPopup", null, false).gameObject;
        popup.AddComponent<SetFontSlideValue>();
        Add<Slider>("FontSlider", popup);
        Add<HideButtonInAndroid>("MoreExam");
        Add<CaptureScreen>("Capture");
    }

    static void PracticeScene()
    {
        var control = Add<GameControl>("GameControl");
        var panel = Obj("PanelQuestion");
        control.QuestionText = Add<Text>("QuestionText", panel);
        var image = Add<Image>("QuestionImage", panel);
        // Load gives null unless QuestionImage.png sits in the build's Resources folder. The 600
        // by 400 size set next is what ClickingTheImageEnlargesIt expects the enlarged image to
        // receive.
        image.sprite = Resources.Load<Sprite>("QuestionImage");
        ((RectTransform)image.transform).sizeDelta = new Vector2(600, 400);
        image.gameObject.AddComponent<ClickImage>();
        foreach (var option in new[] { "OptionA", "OptionB", "OptionC", "OptionD" })
            Add<HasOptionChanged>(option, panel);

        // GameControl.EnlargeImage shows EnlargeUI before it looks up EnlargeImage by name, since
        // GameObject.Find skips hidden objects.
        control.ReviewUI = Add<SettingsPopup>("ReviewUI", null, false).gameObject;
        control.ReviewPanel = (RectTransform)Obj("ReviewPanel", control.ReviewUI).transform;
        // GameControl makes one copy of this prefab per selected question, named from ReviewItem0
        // upward.
        control.prefabReview = Prefab<GoToQuestion>("ReviewItem");
        control.EnlargeUI = Add<SettingsPopup>("EnlargeUI", null, false).gameObject;
        Add<Image>("EnlargeImage", control.EnlargeUI).gameObject.AddComponent<UIZoomImage>();

        // UI and UI2 carry no components; the showMenu test reads their positions.
        Obj("UI");
        Obj("UI2");
        var tap = Add<TapDetect>("SwipeArea");
        tap.upArrow = new Sprite { name = "upArrow" };
        tap.downArrow = new Sprite { name = "downArrow" };
        // showMenu starts on the same sprite object TapDetect holds as upArrow, and the tests
        // compare sprites by name.
        Add<Image>("showMenu").sprite = tap.upArrow;
    }
}
