// Does Unity's part for the game and no more: registers the scenes, runs the frames and turns each
// typed command into a player's input followed by a frame.
using System;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

namespace GameHost
{
    public class Host
    {
        public Host(string dataPath, string prefsFile)
        {
            Engine.Reset();
            Application.dataPath = dataPath;
            // PlayerPrefs reads its file only on first use after Reset's reload, so setting the
            // path here, after Engine.Reset, still makes the first read come from prefsFile.
            PlayerPrefs.path = prefsFile;
            Scenes.Register();
        }

        /// <summary>
        /// Loads the scene at the end of a first frame, then runs the scene's first frame.
        /// </summary>
        public void Start(string scene)
        {
            SceneManager.LoadScene(scene);
            Frame();
        }

        /// <summary>
        /// One frame; when it loads a scene, the new scene's first frame follows.
        /// </summary>
        static void Frame()
        {
            // Each Step that ends in a scene load recurses. A chain of scenes that each load
            // another on their first frame therefore plays out within this one call, each level
            // deeper on the stack.
            if (Engine.Step())
                Frame();
        }

        /// <summary>
        /// Runs one command and returns what it prints.
        /// </summary>
        public string Run(string command)
        {
            // Trimming first keeps a leading space from giving an empty verb. The split stops at
            // the first space, so "tap  PlayButton" gives "tap" and " PlayButton", which rest
            // trims to "PlayButton". A blank line gives the verb "" and prints nothing.
            string[] words = command.Trim().Split(' ', 2);
            string rest = words.Length > 1 ? words[1].Trim() : "";
            try
            {
                switch (words[0])
                {
                    case "":
                        return "";
                    case "tap":
                        // Down, up and click are all sent before the single frame that Pointer
                        // runs after them, so scripts see all three in one frame.
                        return Pointer(rest, EventTriggerType.PointerDown, EventTriggerType.PointerUp, EventTriggerType.PointerClick);
                    case "down":
                        return Pointer(rest, EventTriggerType.PointerDown);
                    case "up":
                        return Pointer(rest, EventTriggerType.PointerUp);
                    case "enter":
                        return Pointer(rest, EventTriggerType.PointerEnter);
                    case "exit":
                        return Pointer(rest, EventTriggerType.PointerExit);
                    case "drag":
                        // The invariant culture makes "2.5" parse with a dot whatever the
                        // machine's locale is.
                        return Drag(float.Parse(rest, CultureInfo.InvariantCulture));
                    case "key":
                        // A name that is not in KeyCode makes Enum.Parse throw ArgumentException,
                        // which becomes "bad command". The key counts as down for one frame only,
                        // because Engine.Step clears it through Input.EndFrame.
                        Input.PressKey(Enum.Parse<KeyCode>(rest));
                        Frame();
                        return "";
                    case "swipe":
                        Swipe(float.Parse(rest, CultureInfo.InvariantCulture));
                        return "";
                    case "type":
                        return Type(rest);
                    case "wait":
                        Wait(float.Parse(rest, CultureInfo.InvariantCulture));
                        return "";
                    case "show":
                        return rest == "" ? Show() : Show(rest);
                    default:
                        return "unknown command: " + words[0] + "\n";
                }
            }
            catch (Exception e) when (e is FormatException || e is ArgumentException)
            {
                // Only parse failures land here: float.Parse on text that is not a number,
                // including an empty rest, and Enum.Parse on an unknown key. Any other exception
                // goes on to the caller.
                return "bad command: " + command + "\n";
            }
        }

        public void Wait(float seconds)
        {
            // Game time builds up by Time.deltaTime per frame. The 1e-4 margin absorbs float
            // rounding, so "wait 0.1" runs 3 frames at 1/30 instead of a fourth when t lands just
            // under 0.1. "wait 0" runs none, and a quit request stops the loop early.
            for (float t = 0; t < seconds - 1e-4f && !Engine.QuitRequested; t += Time.deltaTime)
                Frame();
        }

        static string Missing(string name)
        {
            return "no active object " + name + "\n";
        }

        static void Fire(GameObject target, EventTriggerType type)
        {
            EventTrigger trigger = target.GetComponent<EventTrigger>();
            if (trigger == null)
                return;
            // The matching entries are copied first so that a callback that edits the trigger list
            // cannot break the loop. Guard keeps one failing callback from stopping the rest, and
            // each callback gets a fresh PointerEventData.
            foreach (EventTrigger.Entry entry in trigger.triggers.Where(e => e.eventID == type).ToArray())
                Engine.Guard(() => entry.callback.Invoke(new PointerEventData()));
        }

        /// <summary>
        /// Sends pointer events to the object's EventTrigger; a click also presses its Button
        /// when that is interactable.
        /// </summary>
        static string Pointer(string name, params EventTriggerType[] events)
        {
            // GameObject.Find returns only active objects, so an inactive target reports missing
            // and no frame runs.
            GameObject target = GameObject.Find(name);
            if (target == null)
                return Missing(name);
            // The pointer reaches only what a raycast hits: a shown graphic.
            Graphic graphic = target.GetComponent<Graphic>();
            if (graphic == null || !graphic.enabled || !graphic.raycastTarget)
                return "nothing to hit at " + name + "\n";
            foreach (EventTriggerType type in events)
            {
                Fire(target, type);
                // The Button is looked up again after each event, so a change that an earlier
                // callback makes to it is seen by the click. EventTrigger's PointerClick entries
                // run before onClick.
                Button button = target.GetComponent<Button>();
                if (type == EventTriggerType.PointerClick && button != null && button.enabled && button.interactable)
                    Engine.Guard(button.onClick.Invoke);
            }
            Frame();
            return "";
        }

        /// <summary>
        /// Begins a drag on the slider, moves it to the value and ends the drag; a locked slider
        /// takes none of it.
        /// </summary>
        static string Drag(float value)
        {
            // With several sliders, whichever FindObjectOfType returns first is used. A locked
            // slider still gets the frame, so time passes.
            Slider slider = UnityEngine.Object.FindObjectOfType<Slider>();
            if (slider == null)
                return "no slider\n";
            if (slider.interactable)
            {
                Fire(slider.gameObject, EventTriggerType.BeginDrag);
                slider.value = value;
                Fire(slider.gameObject, EventTriggerType.EndDrag);
            }
            Frame();
            return "";
        }

        static void Swipe(float dx)
        {
            Vector2 middle = new Vector2(Screen.width / 2f, Screen.height / 2f);
            // The touch starts at the screen's middle on one frame and ends dx pixels across on
            // the next; at 1080 by 1920, "swipe -300" begins at (540, 960) and ends at (240, 960).
            // EndFrame clears touches after each Step, so each touch is seen in exactly one frame.
            Input.touches = new[] { new Touch { position = middle, phase = TouchPhase.Began } };
            Frame();
            Input.touches = new[] { new Touch { position = new Vector2(middle.x + dx, middle.y), phase = TouchPhase.Ended } };
            Frame();
        }

        static string Type(string rest)
        {
            // Text after the name keeps its inner spaces, so "type NameField Ann Lee" sets "Ann
            // Lee", and a bare "type NameField" empties the field.
            string[] words = rest.Split(' ', 2);
            GameObject target = GameObject.Find(words[0]);
            if (target == null)
                return Missing(words[0]);
            target.GetComponent<InputField>().text = words.Length > 1 ? words[1] : "";
            Frame();
            return "";
        }

        /// <summary>
        /// The active scene, each active Text as "name: text", and the blocks by cell, top row
        /// first: P prince, Q princess, E enemy, # wall, . empty.
        /// </summary>
        public static string Show()
        {
            StringBuilder s = new StringBuilder("scene: " + SceneManager.GetActiveScene().name + "\n");
            foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>().Where(t => t.enabled))
                s.Append(text.name + ": " + text.text + "\n");

            Board board = UnityEngine.Object.FindObjectOfType<Board>();
            LevelCreator creator = UnityEngine.Object.FindObjectOfType<LevelCreator>();
            // The Board's array wins when it has one, otherwise the LevelCreator's board is used.
            // Only the array's size is taken from it; the letters come from every Block's currX
            // and currY.
            Block[,] cells = board != null && board.block != null ? board.block : creator != null ? creator.board : null;
            if (cells == null)
                return s.ToString();
            int width = cells.GetLength(0), height = cells.GetLength(1);
            char[,] grid = new char[width, height];
            foreach (Block b in UnityEngine.Object.FindObjectsOfType<Block>())
            {
                // Blocks outside the array are skipped, and when two blocks share a cell the one
                // found later overwrites the earlier. Prince outranks princess, which outranks
                // immovable.
                if (b.currX >= 0 && b.currX < width && b.currY >= 0 && b.currY < height)
                    grid[b.currX, b.currY] = b.prince ? 'P' : b.princess ? 'Q' : b.immovable ? '#' : 'E';
            }
            // Rows run from y = height - 1 down to 0, because row 0 is the bottom. In a 3 by 2
            // array with a prince at (0,0) and a wall at (2,1), this prints "..#" and then "P..",
            // and cells no block filled, still '\0', print '.'.
            for (int y = height - 1; y >= 0; y--)
            {
                for (int x = 0; x < width; x++)
                    s.Append(grid[x, y] == '\0' ? '.' : grid[x, y]);
                s.Append('\n');
            }
            return s.ToString();
        }

        /// <summary>
        /// The named object (active, or else any of the scene's) and its children, each with what
        /// it shows.
        /// </summary>
        public static string Show(string name)
        {
            // Find sees only active objects, so the fallback searches every scene object, inactive
            // ones included, and takes the first with that name.
            GameObject target = GameObject.Find(name) ?? Engine.SceneObjects.FirstOrDefault(g => g.name == name);
            if (target == null)
                return "no object " + name + "\n";
            StringBuilder s = new StringBuilder();
            Describe(target, "", s);
            return s.ToString();
        }

        static void Describe(GameObject g, string indent, StringBuilder s)
        {
            // The tree is written depth first with two more spaces per level. "(inactive)" follows
            // activeSelf, so an active child under an inactive parent shows no marker.
            s.Append(indent + g.name + (g.activeSelf ? "" : " (inactive)"));
            Text text = g.GetComponent<Text>();
            if (text != null)
                s.Append(" text=\"" + text.text + "\"" + (text.enabled ? "" : " (hidden)"));
            InputField field = g.GetComponent<InputField>();
            if (field != null)
                s.Append(" text=\"" + field.text + "\"");
            Image image = g.GetComponent<Image>();
            if (image != null)
                s.Append(" sprite=" + (image.sprite == null ? "none" : image.sprite.name) + (image.enabled ? "" : " (hidden)"));
            Selectable selectable = g.GetComponent<Selectable>();
            if (selectable != null)
                s.Append(" interactable=" + selectable.interactable.ToString().ToLowerInvariant());
            s.Append('\n');
            for (int i = 0; i < g.transform.childCount; i++)
                Describe(g.transform.GetChild(i).gameObject, indent + "  ", s);
        }
    }
}
