// The host's part that Unity plays for the scripts: it builds the scene they expect (art left blank),
// takes the player's taps and keys from typed lines and prints the screen as text.
using System;
using System.Text;
using UnityEngine;

/// <summary>
/// Drives the stub engine in place of Unity. Build resets the engine, makes templates and wires
/// them into the creature's prefab fields, then spawns the creature, heart, face and two blocks. Do
/// turns one typed command into key presses and a run of fixed frames, and Screen prints the scene
/// as text. Build must run before Do or Screen, since both read the objects and static fields it
/// sets. Templates stay outside Engine.scene, so only spawned clones run their behaviours, and a
/// clone's prefab fields point at the same templates as the original's.
/// </summary>
public static class Host
{
    /// <summary>
    /// Build sets these to the spawned copies, not the templates; Screen and the tests read their
    /// components and scale through them.
    /// </summary>
    public static GameObject odd;
    public static GameObject heart;
    public static GameObject face;

    // The scene: the creature with every prefab it spawns, its heart and face, and a block on each side.
    public static void Build()
    {
        Engine.Reset();
        // These arrays are shared by several templates, but Template creates new component
        // instances for each one: the number prefabs carry point and critical, drifting stones
        // stonemove, walking stones BstoneMove.
        Type[] number = { typeof(Rigidbody2D), typeof(Renderer), typeof(point), typeof(critical) };
        Type[] drifting = { typeof(Rigidbody2D), typeof(stonemove) };
        Type[] walking = { typeof(Rigidbody2D), typeof(BstoneMove) };
        // Every prefab field is filled on the template before it is spawned, because Instantiate
        // copies these fields into the clone.
        var creature = Template("odd", typeof(Animator), typeof(oddtouch)).GetComponent<oddtouch>();
        // crush is the only number prefab without critical.
        creature.crush = Template("crush", typeof(Rigidbody2D), typeof(Renderer), typeof(point));
        creature.Scri = Template("Scri", number);
        creature.Ncri = Template("Ncri", number);
        creature.Bcri = Template("Bcri", number);
        creature.BScri = Template("BScri", number);
        creature.Rcri = Template("Rcri", number);
        creature.BRcri = Template("BRcri", number);
        creature.flashGO = Template("flashGO", typeof(Renderer), typeof(flash));
        creature.stoneclone = Template("stoneclone", drifting);
        creature.meteorO = Template("meteorO", drifting);
        creature.meteorOB = Template("meteorOB", drifting);
        creature.UFOO = Template("UFOO", drifting);
        creature.DiamondStoneO = Template("DiamondStoneO", walking);
        creature.DiamondDarkStoneO = Template("DiamondDarkStoneO", walking);
        creature.DirtIslandO = Template("DirtIslandO", typeof(islandmove));
        creature.DirtIslandOB = Template("DirtIslandOB", typeof(islandmove));
        creature.waterIslandOB = Template("waterIslandOB", typeof(islandmove));
        creature.glassblcokO = Block("glassblcokO");
        creature.glassblcokOB = Block("glassblcokOB");
        creature.CascleO = Block("CascleO");
        creature.treeO = Template("treeO");
        creature.treeOB = Template("treeOB");
        creature.unlock = Template("unlock", typeof(Rigidbody2D));
        var faceTemplate = Template("face", typeof(Animator), typeof(oddemotion));
        // the size that the scripts' zero() brings the creature and its face back to
        creature.transform.localScale = faceTemplate.transform.localScale = new Vector3(1, 1.124121f, 1);
        // The creature clone's Awake runs inside Instantiate, before the heart and face are in the
        // scene.
        odd = Spawn(creature.gameObject, 0, 0);
        heart = Spawn(Template("heart", typeof(hart)), 0, 0);
        face = Spawn(faceTemplate, 0, 0);
        // where a walking stone appears, its ray reaches one of these within a second
        Spawn(Block("block"), -3, -0.5f);
        Spawn(Block("block"), 3, -0.5f);
    }

    static GameObject Template(string name, params Type[] components)
    {
        var template = new GameObject(name);
        foreach (var component in components)
        {
            template.AddComponent(component);
        }
        return template;
    }

    static GameObject Block(string name)
    {
        var block = Template(name, typeof(Collider2D));
        // In this stub NameToLayer gives 1 here, so the block layer's mask bit is 2 and the
        // raycast can hit these.
        block.layer = LayerMask.NameToLayer("block");
        return block;
    }

    static GameObject Spawn(GameObject template, float x, float y)
    {
        // The copy is named with a "(Clone)" suffix, and its behaviours' Awake runs before it is
        // returned.
        return UnityEngine.Object.Instantiate(template, new Vector3(x, y, 0), Quaternion.Euler(new Vector3(0, 0, 0)));
    }

    // One player action: click, click N, r, esc or wait S.
    public static void Do(string line)
    {
        // Repeated spaces are dropped, so "click   3" works; three or more words leave action
        // empty and end in the help line.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string action = words.Length == 1 || words.Length == 2 ? words[0] : "";
        // A missing count means one tap.
        string count = words.Length == 2 ? words[1] : "1";
        // A count that fails to parse, such as "click x", falls through to the help line; zero or
        // a negative count taps nothing.
        if (action == "click" && int.TryParse(count, out int taps))
        {
            for (int i = 0; i < taps; i++)
            {
                // the mouse button released over the creature
                Input.Press(KeyCode.Mouse0);
                // The press lasts one frame, because Engine.Frame clears keys, then five frames
                // pass before the next tap, so "click 3" runs fifteen frames.
                Run(0.1f);
            }
        }
        else if ((action == "r" || action == "esc") && words.Length == 1)
        {
            // r and esc take no count; one frame is enough, since the press counts for that frame
            // only.
            Input.Press(action == "r" ? KeyCode.R : KeyCode.Escape);
            Run(Time.fixedDeltaTime);
        }
        else if (action == "wait" && words.Length == 2 && float.TryParse(count, out float seconds))
        {
            // For example "wait 2.2" runs 110 frames; a negative time runs none.
            Run(seconds);
        }
        else
        {
            Console.WriteLine("understood: click, click N, r, esc, wait S");
        }
    }

    static void Run(float seconds)
    {
        // Rounding rather than truncating keeps 0.1 / 0.02 at five frames if the float quotient
        // lands just below 5; the loop stops early once Quit clears isPlaying.
        for (int frame = 0; frame < Math.Round(seconds / Time.fixedDeltaTime) && Application.isPlaying; frame++)
        {
            Engine.Frame();
        }
    }

    public static string Screen()
    {
        var screen = new StringBuilder();
        // Emotion shows 0 until a script sets it, because the stub Animator returns 0 for unset
        // names.
        screen.AppendLine($"time {Time.time:F2}  HP {oddtouch.point} of {oddtouch.maxPoint}  emotion {odd.GetComponent<Animator>().GetFloat("emotion")}");
        foreach (var thing in Engine.scene)
        {
            var renderer = thing.GetComponent<Renderer>();
            screen.Append($"  {thing.name} at {thing.transform.position} rotation {thing.transform.rotation.eulerAngles} scale {thing.transform.localScale}");
            // Only objects with a Renderer get an alpha; blocks and stones print their transform
            // alone.
            screen.AppendLine(renderer == null ? "" : $" alpha {renderer.material.color.a:F2}");
        }
        return screen.ToString();
    }
}
