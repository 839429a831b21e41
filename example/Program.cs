// The host's part of the game and no more: the build settings (one builder a build index,
// making the objects the scripts look up, with blank placeholder art, named), the frame loop at
// a fixed step, and typed commands on standard input (see the README). The engine it drives is
// the stand-in in stubs/.
using System;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.SceneManagement;

static class Program
{
    /// <summary>
    /// Every frame advances game time by this many seconds, so a command that waits turns seconds
    /// into frames: one second is 50 frames.
    /// </summary>
    const float Step = 0.02f;

    static void Main()
    {
        // FinalScene's store address names this id.
        Application.bundleIdentifier = "com.example.pasta.maker";
        // The list position is the build index, so Title is scene 0, Dough 4, Toppings 7 and
        // Sphere 9. A load removes every object not kept across loads, then calls the builder at
        // that index.
        Player.BuildSettings.AddRange(new Action[] { Title, Groceries, Meats, Vegetables, Dough, Mixing, Rolling, Toppings, Baking, Sphere });
        // LoadScene only records the request. The frame after it builds scene 0 and runs Awake and
        // Start on its scripts, so the first command already sees a started scene.
        SceneManager.LoadScene(0);
        Player.Frame(Step);
        string line;
        // Reading stops at the end of input, or once the game has quit even if lines remain.
        while (!Player.Quit && (line = Console.ReadLine()) != null)
        {
            string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0 || words[0].StartsWith("#")) continue;
            // Only parse failures and missing words are reported, and the game goes on with the
            // next line. For example, a bare wait reads rest[0] of an empty array and prints
            // cannot read.
            try { Command(words[0], words.Skip(1).ToArray()); }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException) { Console.WriteLine("cannot read: " + line); }
        }
    }

    // An object's name may hold spaces, so the words after it are read from the end.
    static void Command(string command, string[] rest)
    {
        GameObject target;
        switch (command)
        {
            case "wait":
                Run(Number(rest[0]));
                break;
            case "send":
                // A trailing integer counts as the message value only when at least three words
                // remain: name, method and value. So send Foo Bar SetX 5 sends SetX(5) to Foo Bar,
                // while send a 7 sends a method named 7 to a.
                bool withValue = rest.Length > 2 && int.TryParse(rest[^1], out _);
                if ((target = Find(rest[..^(withValue ? 2 : 1)])) == null) return;
                if (withValue) target.SendMessage(rest[^2], int.Parse(rest[^1]));
                else target.SendMessage(rest[^1]);
                // One frame follows the message, so whatever it starts (new scripts, coroutines, a
                // scene load) has run before the next command.
                Player.Frame(Step);
                break;
            case "drag":
                // The last two words are the world x and y of the drop, and all the words before
                // them form the name.
                if ((target = Find(rest[..^2])) == null) return;
                Vector3 from = target.transform.position, to = new Vector3(Number(rest[^2]), Number(rest[^1]), 0);
                // Eleven held frames move the pointer in tenths from the object's current position
                // to the drop point, and a twelfth frame releases it there. The press goes to the
                // last-made active object with a BoxCollider whose box holds that point, which
                // need not be the named object.
                for (int i = 0; i <= 10; i++) Pointer(from + (to - from) * (i / 10f), true);
                Pointer(to, false);
                break;
            case "tap":
                // A tap takes two frames at one world point, one pressed and one released, so the
                // object under it gets OnMouseDown and then OnMouseUp.
                Vector3 point = new Vector3(Number(rest[0]), Number(rest[1]), 0);
                Pointer(point, true);
                Pointer(point, false);
                break;
            case "key":
                // Parsing is case-sensitive, so escape fails where Escape works.
                if (!Enum.TryParse(rest[0], out KeyCode key)) { Console.WriteLine("no key " + rest[0]); return; }
                // The key stays held for the given seconds, one step by default. It counts as
                // pressed only in the first frame, because each frame clears keysDown at its end.
                Input.keysHeld.Add(key);
                Input.keysDown.Add(key);
                Run(rest.Length > 1 ? Number(rest[1]) : Step);
                Input.keysHeld.Remove(key);
                break;
            case "load":
                // The frame that tries the load reports an index outside the build settings, and
                // the scene stays as it was.
                SceneManager.LoadScene(int.Parse(rest[0]));
                Player.Frame(Step);
                break;
            case "show":
                if ((target = Find(rest)) != null) Show(target);
                break;
            default:
                Console.WriteLine("no command " + command);
                break;
        }
    }

    // Frames for that much game time, until the game quits.
    static void Run(float seconds)
    {
        // The frame count is rounded: wait 1 runs 50 frames and wait 0.005 runs none. A quit
        // during the wait ends it early.
        for (int i = (int)Math.Round(seconds / Step); i > 0 && !Player.Quit; i--) Player.Frame(Step);
    }

    /// <summary>
    /// With the invariant culture, the decimal separator is a dot whatever the machine's locale.
    /// </summary>
    static float Number(string word) => float.Parse(word, System.Globalization.CultureInfo.InvariantCulture);

    static GameObject Find(string[] words)
    {
        string name = string.Join(" ", words);
        // Returns the first object made with exactly that name, inactive ones included.
        GameObject found = Player.FindAny(name);
        if (found == null) Console.WriteLine("no object " + name);
        return found;
    }

    // One frame with the pointer at a world point, the button held or not.
    static void Pointer(Vector3 world, bool held)
    {
        // ScreenToWorldPoint adds the camera position, so subtracting it here makes the press land
        // on the world point. With the camera at (0, 0, -10), world (3, 2) becomes mouse (3, 2,
        // 0), which reads back as (3, 2, -10); hit tests ignore z.
        Vector3 eye = Camera.main.transform.position;
        Input.mousePosition = new Vector3(world.x - eye.x, world.y - eye.y, 0);
        // The frame compares this with the previous frame's button state to raise the press, the
        // drag while held, or the release.
        Input.mouseHeld = held;
        Player.Frame(Step);
    }

    static void Show(GameObject target)
    {
        Transform t = target.transform;
        string line = target.name + " active=" + target.activeSelf + " pos=" + t.position + " scale=" + t.localScale + " rot=" + t.eulerAngles;
        Renderer renderer = target.GetComponent<Renderer>();
        // The sprite name is blank for a renderer that is not a SpriteRenderer or has no sprite.
        if (renderer != null) line += " sprite=" + (renderer as SpriteRenderer)?.sprite?.name + " order=" + renderer.sortingOrder;
        Animator animator = target.GetComponent<Animator>();
        if (animator != null) line += string.Concat(animator.bools.Select(b => " " + b.Key + "=" + b.Value));
        Console.WriteLine(line);
    }

    /// <summary>
    /// Each script's Awake runs as soon as it is added, because a new object is active, so Awake
    /// still sees the origin, not the position set below.
    /// </summary>
    static GameObject Make(string name, float x, float y, params Type[] components)
    {
        var made = new GameObject(name, components);
        made.transform.position = new Vector3(x, y, 0);
        return made;
    }

    static GameObject In(GameObject parent, string name, params Type[] components)
    {
        var made = new GameObject(name, components);
        // SetParent keeps the world position, so the local position is reset afterwards to put the
        // child at its parent's origin.
        made.transform.SetParent(parent.transform);
        made.transform.localPosition = new Vector3(0, 0, 0);
        return made;
    }

    /// <summary>
    /// Names run from prefix1 up to the count, all at one point: Row("Item", 8, 8, 0) makes Item1
    /// to Item8 at (8, 0).
    /// </summary>
    static GameObject[] Row(string prefix, int count, float x, float y) => Enumerable.Range(1, count).Select(i => Make(prefix + i, x, y)).ToArray();

    static Sprite[] Art(params string[] names) => names.Select(n => new Sprite { name = n }).ToArray();

    /// <summary>
    /// A zero scale hides the object but leaves it active, so GameObject.Find still sees it and its
    /// scripts keep updating. Its children's world scale becomes zero too.
    /// </summary>
    static void Hide(GameObject made) => made.transform.localScale = new Vector3(0, 0, 0);

    /// <summary>
    /// Camera.main is the first active object with a Camera, whatever its name, so the camera
    /// renamed in Rolling still counts as main.
    /// </summary>
    static void MakeCamera(string name = "Main Camera") => Make(name, 0, 0, typeof(Camera)).transform.position = new Vector3(0, 0, -10);

    static void Painted(GameObject made, string sprite) => made.AddComponent<SpriteRenderer>().sprite = Art(sprite)[0];

    static void Title()
    {
        MakeCamera();
        Make("Scene1", 0, 0, typeof(Scene1));
        Make("PlayBtn", 0, -1, typeof(ButtonRotation));
        // These ids are set after the script's Awake has run but before its Start, which comes in
        // the next frame.
        ADScript ads = Make("ADScript", 0, 0).AddComponent<ADScript>();
        ads.BannerID = "banner-unit";
        ads.IntestitialID = "interstitial-unit";
        ads.RewardedVideoID = "rewarded-unit";
        ads.Android_CB_App_ID = "chartboost-app";
        ads.Android_CB_App_Sign = "chartboost-signature";
        string[] clips = { "DragitemClick", "click", "Click", "Complete", "Button", "MainBgPizza", "wow" };
        // Sounds is filled after Awake, which is enough because SoundManager looks clips up by
        // name only when one is played.
        Make("SoundManager", 0, 0).AddComponent<SoundManager>().Sounds = clips.Select(n => new AudioClip { name = n }).ToArray();
        Make("LiveObject", 0, 0, typeof(LiveObject));
    }

    static void Groceries()
    {
        MakeCamera();
        Make("Scene2", 0, 0).AddComponent<Scene2>().Items = Row("Item", 8, 8, 0);
        Row("g", 7, 0, 0);
        Make("nextbtn", 3.62f, 8);
    }

    static void Meats()
    {
        MakeCamera();
        Make("Scene2Meat", 0, 0).AddComponent<Scene2Meat>().MeatItems = Row("Meat", 5, 8, 0);
        Row("m", 5, 0, 0);
        Make("Nextbtn", 3.62f, 8);
    }

    static void Vegetables()
    {
        MakeCamera();
        Make("Scene2Veg", 0, 0).AddComponent<Scene2Veg>().Veg = Row("Veg", 8, -2, 0);
        Make("nextbtn", 3.62f, 8);
    }

    static void Dough()
    {
        MakeCamera();
        scene3 dough = Make("Scene3", 0, 0).AddComponent<scene3>();
        dough.Oil = Art("oil", "oil-pouring");
        dough.WaterBotle = Art("water", "water-pouring");
        dough.Egg = Art("egg-broken");
        Make("bowl", -2.29f, -8);
        for (int i = 1; i <= 6; i++)
        {
            Painted(Make("item" + i, 10, -0.43f), "item" + i);
            Hide(Make("item" + i + "l", -2.29f, -0.49f));
        }
        Make("NextBtn", 3.1f, 8);
    }

    static void Mixing()
    {
        MakeCamera();
        Make("Scene3Mixing", 0, 0).AddComponent<Scene3Mixing>().mixing = Art(Enumerable.Range(0, 10).Select(i => "mix" + i).ToArray());
        Make("Mechine", 8, 2, typeof(Drag));
        Make("M2", 0, 0, typeof(Animator));
        Painted(Make("MixLayer", 0, 0), "unmixed");
        Make("NextBtn", 3.62f, 8);
    }

    static void Rolling()
    {
        MakeCamera("tk2dCamera");
        Make("Scene4", 0, 0, typeof(Scene4));
        Make("bowl", -8, -0.64f);
        Make("bowl-layer", -2, -0.64f);
        Make("Roller", 1.95f, -8);
        GameObject layer = Make("RollerLayer", 9.5f, 0);
        Painted(layer, "dough");
        Hide(layer);
        // The sorting order is set after Painted, since Painted is what adds the renderer.
        layer.GetComponent<SpriteRenderer>().sortingOrder = 5;
        // With Rolling on, the animator sends AnimationCheck to this object once about two seconds
        // of frames (roughly 100 steps) have played. Turning Rolling off restarts the count.
        GameObject rolled = Make("RollerLayer (1)", 9.5f, 0, typeof(Animator), typeof(AnimationComplete));
        Painted(rolled, "dough-rolled");
        Animator rolling = rolled.GetComponent<Animator>();
        rolling.clipBool = "Rolling";
        rolling.clipLength = 2;
        rolling.clipEvent = "AnimationCheck";
        Make("RollerPin", 9.58f, -8, typeof(Drag));
        Make("NextBtn", 13.1f, 8);
    }

    static void Toppings()
    {
        MakeCamera();
        Scene5 toppings = Make("Scene5", 0, 0).AddComponent<Scene5>();
        GameObject pan = In(Make("Table", 0, 0), "Pan");
        // In placed the pan at the table's origin, and this moves it to (10, -0.35) relative to
        // the table.
        pan.transform.localPosition = new Vector3(10, -0.35f, 0);
        GameObject crust = In(pan, "RollerLayer", typeof(AfterBake));
        Painted(crust, "dough-rolled");
        // Reflection stores the sprite in a private field. If that field is renamed, GetField
        // gives null and building this scene throws.
        typeof(AfterBake).GetField("aftertfrie", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(crust.GetComponent<AfterBake>(), Art("baked")[0]);
        Hide(In(pan, "KetchupLayer"));
        toppings.ChessSet = In(pan, "ChessSet");
        // Deactivated at build, so GameObject.Find cannot see it, though show can.
        toppings.ChessSet.SetActive(false);
        In(pan, "Topings");
        Make("Chess", -10.66f, 1.78f);
        Make("Katchup", -10.66f, -1);
        Make("ItemL1", 10, 0);
        Make("ItemL2", 10, 0);
        Make("ItemL3", -2.96f, -8);
        Make("NextBtn", 3.62f, 8);
        toppings.MeatSet = Prefabs("Meat", 3);
        toppings.Vegitable = Prefabs("Veg", 3);
    }

    // The topping prefabs are copied by Scene5 and are not part of the scene.
    static GameObject[] Prefabs(string prefix, int count) => Enumerable.Range(1, count).Select(i =>
    {
        GameObject prefab = Make(prefix + i, 0, 0, typeof(Drag));
        Hide(prefab);
        // The Drag script's Awake has already run, but once Prefab takes the object out of the
        // list the frame never starts or updates it. Copies made by Instantiate take its field
        // values and its zero scale.
        Player.Prefab(prefab);
        return prefab;
    }).ToArray();

    static void Baking()
    {
        MakeCamera();
        Make("Scene6", 0, 0).AddComponent<Scene6>().Grill = Art("grill-on")[0];
        Make("Hint", 10, -0.325f);
        Painted(Make("Grill", -1.5f, -1.5f), "grill-off");
        GameObject fire = Make("FireParticle", -1.5f, -1, typeof(ParticleSystem), typeof(Renderer), typeof(ParticleRending));
        // This field is set after the script's Awake has run, but before its Start.
        fire.GetComponent<ParticleRending>().SortLayerOrder = 10;
        GameObject eat = Make("SceneEat", 9.6f, 0, typeof(FinalScene));
        In(eat, "Pan2");
        Hide(In(eat, "TaptoEat"));
        In(eat, "EatPan");
        In(eat, "EatMask");
        foreach (string sound in new[] { "eatingsound", "FinalSound" })
        {
            In(eat, sound, typeof(AudioSource)).GetComponent<AudioSource>().clip = new AudioClip { name = sound };
        }
    }

    static void Sphere()
    {
        MakeCamera();
        Make("Sphere", 0, 0, typeof(Movement));
    }
}
