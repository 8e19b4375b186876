/*
 * Plays the game scripts through Host and the stub engine and checks their rules: tap damage,
 * emotion, death and revival, the saved death count, the R and Esc keys, the heart, face, flash
 * and number animations, stone and island motion, and how the damage and item tables grow with
 * DieCount. NewScene zeroes oddtouch's static ints, stores the DieCount and runs one frame so
 * every Start has run. Most taps go through Host.Do; where a single frame matters, a test calls
 * Input.Press and Engine.Frame directly.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using UnityEngine;
using Xunit;

// The engine's state is static: one scene at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    // The things that appear, in the order of the item table's ranges.
    static readonly string[] items =
    {
        "stoneclone", "meteorO", "meteorOB", "DiamondStoneO", "DiamondDarkStoneO", "UFOO", "DirtIslandO",
        "DirtIslandOB", "glassblcokO", "glassblcokOB", "CascleO", "treeO", "treeOB", "waterIslandOB"
    };

    // A new scene that starts with this DieCount saved.
    static oddtouch NewScene(int dieCount = 0)
    {
        // oddtouch's counts outlive a scene, and its Awake brings back what they count
        foreach (var count in typeof(oddtouch).GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.FieldType == typeof(int)))
        {
            count.SetValue(null, 0);
        }
        // SetInt changes only the stub's in-memory table, so no file is written here; the value
        // must be set before Build, whose spawns run Awake.
        PlayerPrefs.SetInt("DieCount", dieCount);
        Host.Build();
        // Frame calls Start on every unstarted behaviour first, so the scene is fully started
        // before the test acts.
        Engine.Frame();
        return Host.odd.GetComponent<oddtouch>();
    }

    static List<string> Names() => Engine.scene.Select(o => o.name).ToList();

    /// <summary>
    /// Templates are not in the scene, so only spawned copies count, listed in scene order.
    /// </summary>
    static List<string> Appeared() => Names().Select(n => n.Replace("(Clone)", "")).Where(items.Contains).ToList();

    static void Kill()
    {
        // HP is set to 1 and two taps follow, because a tap deals the damage rolled on the tap
        // before it.
        oddtouch.point = 1;
        Host.Do("click 2");
    }

    [Fact]
    public void TapDealsDamageLogsHpThrowsItsNumberAndSquashes()
    {
        NewScene();
        Host.Do("click"); // the first tap rolls the damage that the next one deals
        // Output is captured over just the press frame and the one after, so the check sees the
        // new HP written once and nothing else.
        var stdout = Console.Out;
        var log = new StringWriter();
        Console.SetOut(log);
        Input.Press(KeyCode.Mouse0);
        Engine.Frame();
        Engine.Frame();
        Console.SetOut(stdout);
        // 300 is the starting HP at DieCount 0; for example HP 297 means damage 3, and the index
        // below expects exactly one Ncri(Clone).
        float damage = 300 - oddtouch.point;
        Assert.InRange(damage, 1, 4);
        Assert.Equal(oddtouch.point + Environment.NewLine, log.ToString());
        var number = Engine.scene.Single(o => o.name == new[] { "crush", "Scri", "Ncri", "Bcri" }[(int)damage - 1] + "(Clone)");
        Assert.True(number.GetComponent<Rigidbody2D>().velocity.y > 0);
        Assert.True(Host.odd.transform.localScale.x > 1);
    }

    [Theory]
    [InlineData(0, 150, 90)]
    [InlineData(4, 250, 150)]
    public void EmotionFollowsHpLeft(int dieCount, float cry2, float cry1)
    {
        NewScene(dieCount);
        var emotions = new HashSet<float>();
        for (int tap = 0; tap < 300 && oddtouch.point > 10; tap++)
        {
            Host.Do("click");
            float emotion = Host.odd.GetComponent<Animator>().GetFloat("emotion");
            Assert.Equal(oddtouch.point > cry2 ? 5 : oddtouch.point > cry1 ? 4 : 3, emotion);
            emotions.Add(emotion);
        }
        Assert.Equal(3, emotions.Count);
    }

    [Fact]
    public void AtZeroHpItWobblesBurstsFlashesAndRevivesStronger()
    {
        NewScene(4);
        Host.Do("wait 2.2"); // the start's flash is gone
        Kill();
        // The burst holds HP at 100 and spawns no new numbers, however many taps come.
        Assert.Equal(100, oddtouch.point);
        var numbers = Engine.scene.Where(o => o.GetComponent<point>() != null).ToList();
        Host.Do("click 3");
        Assert.Equal(100, oddtouch.point);
        Assert.All(Engine.scene.Where(o => o.GetComponent<point>() != null), n => Assert.Contains(n, numbers));
        float least = 1, most = 1;
        bool flashed = false;
        for (int frame = 0; frame < 150; frame++)
        {
            Engine.Frame();
            least = Math.Min(least, Host.odd.transform.localScale.x);
            most = Math.Max(most, Host.odd.transform.localScale.x);
            flashed |= Names().Contains("flashGO(Clone)");
        }
        // Within 150 frames (3 s) the scale dips below 0.95 and rises above 1.2, and a flash
        // appears.
        Assert.True(least < 0.95f && most > 1.2f && flashed);
        // Max HP grows by 50 per death: 300 at DieCount 0, 400 after two deaths, 550 after dying
        // at DieCount 4.
        Assert.Equal(550, oddtouch.point);
        Assert.Equal(550, oddtouch.maxPoint);
        Assert.Contains("unlock(Clone)", Names());
        // Exactly one item appears, drawn from the first twelve.
        Assert.InRange(Array.IndexOf(items, Assert.Single(Appeared())), 0, 11);
    }

    [Fact]
    public void DieCountIsSavedAndReadAtTheNextStart()
    {
        NewScene();
        Kill();
        Host.Do("wait 3");
        Assert.Equal(1, PlayerPrefs.GetInt("DieCount"));
        var things = Appeared();
        // the next start keeps oddtouch's counts, and the things they count are there again (no hang)
        Assert.True(Task.Run(Host.Build).Wait(10000));
        Engine.Frame();
        Assert.Equal(things, Appeared());
        Kill();
        Host.Do("wait 3");
        Assert.Equal(400, oddtouch.maxPoint);
    }

    [Fact]
    public void RResetsDieCountAndHpWithAFlash()
    {
        NewScene(3);
        // Waiting first means any flash seen afterwards comes from R.
        Host.Do("wait 2.2"); // the start's flash is gone
        Host.Do("click 3");
        Host.Do("r");
        Assert.Equal(0, PlayerPrefs.GetInt("DieCount"));
        Assert.Equal(300, oddtouch.point);
        Assert.Equal(300, oddtouch.maxPoint);
        Assert.Contains("flashGO(Clone)", Names());
    }

    [Fact]
    public void EscQuits()
    {
        NewScene();
        Host.Do("esc");
        Assert.False(Application.isPlaying);
    }

    [Fact]
    public void HeartFollowsHpLeftAndBeats()
    {
        NewScene();
        Host.Do("click 20");
        // This is the HP fraction left; across 3 s the heart's x scale is 0.8 times it, or 0.1
        // more when it beats.
        float left = oddtouch.point / oddtouch.maxPoint;
        var beats = new SortedSet<double>();
        for (int frame = 0; frame < 150; frame++)
        {
            Engine.Frame();
            beats.Add(Math.Round(Host.heart.transform.localScale.x - left * 0.8, 3));
        }
        Assert.Equal(new[] { 0, 0.1 }, beats);
    }

    [Fact]
    public void FaceBobsEveryFiveSeconds()
    {
        NewScene();
        var bobs = new List<float>();
        for (int frame = 0; frame < 600; frame++)
        {
            Engine.Frame();
            // 1.124121 is the face's resting y scale, so anything above 1.125 is a bob. Frame n
            // sets the time to n × 0.02, so these 600 frames span 12 s, and each bob must fall in
            // the first 0.2 s of a 5 s window.
            if (Host.face.transform.localScale.y > 1.125f)
            {
                bobs.Add(Time.time);
            }
        }
        Assert.Equal(new[] { 0, 1, 2 }, bobs.Select(t => (int)(t / 5)).Distinct());
        Assert.All(bobs, t => Assert.InRange(t % 5, 0, 0.2));
    }

    [Fact]
    public void FlashAndNumbersFadeAndGoAndCriticalNumbersJitter()
    {
        NewScene();
        // The stub Renderer gives each clone its own Material, so keeping it lets the test read
        // the fade after the object is gone.
        var flash = Engine.scene.Single(o => o.name == "flashGO(Clone)").GetComponent<Renderer>().material;
        Host.Do("wait 1");
        Assert.InRange(flash.color.a, 0.45f, 0.6f);
        Host.Do("wait 1.2");
        Assert.DoesNotContain("flashGO(Clone)", Names());

        GameObject number = null;
        for (int tap = 0; tap < 100 && number == null; tap++)
        {
            Input.Press(KeyCode.Mouse0);
            Engine.Frame();
            // Tapping one frame at a time, the newest object is checked until a tap throws a
            // number that has critical.
            number = Engine.scene.Last().GetComponent<critical>() != null ? Engine.scene.Last() : null;
        }
        var color = number.GetComponent<Renderer>().material;
        var angles = new List<float>();
        int frames = 0;
        for (float alpha = 1; Engine.scene.Contains(number) && frames < 60; frames++)
        {
            Engine.Frame();
            Assert.True(color.color.a < alpha);
            alpha = color.color.a;
            angles.Add(number.transform.rotation.eulerAngles.z);
        }
        // The alpha falls every frame and the number is gone after about a second, while its z
        // angle stays within ±10 and moves at least once.
        Assert.InRange(frames, 49, 52);
        Assert.All(angles, z => Assert.InRange(z, -10, 10));
        Assert.Contains(angles, z => z != 0);
    }

    [Fact]
    public void StonesMoveAndTurnAndIslandsStayUpright()
    {
        var odd = NewScene();
        var drifting = UnityEngine.Object.Instantiate(odd.stoneclone, new Vector3(0, 0, 0), Quaternion.Euler(new Vector3(0, 0, 0)));
        var walking = UnityEngine.Object.Instantiate(odd.DiamondStoneO, new Vector3(0, 0, 0), Quaternion.Euler(new Vector3(0, 0, 0)));
        var island = UnityEngine.Object.Instantiate(odd.DirtIslandO, new Vector3(0, 5, 0), Quaternion.Euler(new Vector3(0, 0, 30)));
        var walks = new HashSet<float>();
        for (int frame = 0; frame < 250; frame++)
        {
            Engine.Frame();
            walks.Add(walking.GetComponent<Rigidbody2D>().velocity.x);
            Assert.InRange(walking.transform.position.x, -1, 1);
        }
        Assert.True(Math.Abs(drifting.transform.position.x) > 2.5f);
        // The walking stone moves only at ±0.2 and turns between the blocks Build places at x =
        // ±3, never passing ±1.
        Assert.Superset(new HashSet<float> { -0.2f, 0.2f }, walks);
        Assert.Equal(0, island.transform.rotation.eulerAngles.z);
        // minutes later a stone still waits on a few calls, not on twice as many every 40 s
        Host.Do("wait 200");
        Assert.InRange(Engine.invokes.Count(p => p.behaviour.gameObject == drifting), 1, 3);
    }

    [Theory]
    [InlineData(0, 4)]
    [InlineData(5, 5)]
    [InlineData(10, 6)]
    [InlineData(15, 7)]
    public void CriticalTableGrowsWithDieCount(int dieCount, int most)
    {
        // The first click only rolls; each later tap drops HP by at most 4 + DieCount / 5, so 4 at
        // 0 and 7 at 15.
        NewScene(dieCount);
        Host.Do("click");
        for (int tap = 0; tap < 40; tap++)
        {
            float before = oddtouch.point;
            Host.Do("click");
            Assert.InRange(before - oddtouch.point, 0, most);
        }
    }

    [Theory]
    [InlineData(0, 3)]
    [InlineData(1, 6)]
    [InlineData(6, 14)]
    public void ItemTableGrowsWithDieCount(int dieCount, int kinds)
    {
        NewScene(dieCount);
        Kill();
        Host.Do("wait 3");
        // The pool of items grows with DieCount: 3 kinds at 0, 6 at 1 and all 14 at 6.
        Assert.InRange(Array.IndexOf(items, Assert.Single(Appeared())), 0, kinds - 1);
    }
}
