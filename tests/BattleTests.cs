/*
 * Drives the Battle scene with touches on the aiming dial and the fire button. The tests read back
 * the hero's rotation, its GAF animation sequence, the knob position, the life bar scale and which
 * clone objects exist. LoadBattle boots BootStrap, sets the tutorial step and then loads Battle;
 * step 1 makes the tutorial run, while the other tests use 2. Dial turns an angle and a radius
 * into a screen point around the dial centre, and the Sequence, Aim and Knob helpers look their
 * objects up again on each read.
 */
using System.Linq;
using GAF.Core;
using UnityEngine;
using Xunit;

public class BattleTests
{
    const string UI = "Battle(Clone)/";

    static void LoadBattle(int tutorialStep = 2)
    {
        TestHost.Reset();
        Application.LoadLevel(SceneType.BootStrap.ToString());
        EngineHost.Run(1f);
        // The step is set after BootStrap has run and before Battle loads, so the battle starts
        // with it.
        TutorialsControler.SetStep(tutorialStep);
        Application.LoadLevel(SceneType.Battle.ToString());
        EngineHost.Run(0.2f);
    }

    // dial centre -365,-315
    static Vector3 Dial(float degrees, float radius = 200)
    {
        // Worked: 60 degrees at radius 200 gives -365+100 = -265 and -315+173.2 = -141.8.
        float r = degrees * Mathf.Deg2Rad;
        return new Vector3(-365 + radius * Mathf.Cos(r), -315 + radius * Mathf.Sin(r), 0);
    }

    static string Sequence => TestHost.Find(UI + "Hero/Wrapper/Body").GetComponent<GAFMovieClip>().sequence;
    /// <summary>
    /// eulerAngles gives 0..360; shifting by 180, taking the remainder and shifting back maps it to
    /// -180..180, so 350 becomes (530 % 360) - 180 = -10.
    /// </summary>
    static float Aim => (TestHost.Find(UI + "Hero/Wrapper").transform.eulerAngles.z + 180) % 360 - 180;
    /// <summary>
    /// The search includes inactive sprites, so Knob is found even while hidden.
    /// </summary>
    static Transform Knob => TestHost.Find(UI + "Controls/DirectionUI").GetComponentsInChildren<Sprite>(true).Single(s => s.name == "Knob").transform;
    /// <summary>
    /// Only x and y are compared, within 0.1 units.
    /// </summary>
    static void Near(Vector3 a, Vector3 b) => Assert.True(Vector2.Distance(a, b) < 0.1f, a + " " + b);
    static void PressFire() => TestHost.Touch(TestHost.Find(UI + "Controls/FireButton/Touch").transform.position, TouchPhase.Began);
    /// <summary>
    /// Matches by name over every transform, so clones are found anywhere in the scene.
    /// </summary>
    static bool Exists(string name) => Object.FindObjectsOfType<Transform>().Any(t => t.name == name);

    [Fact]
    public void FireShootsAndTheDialPlaysTheSequenceOfItsAngleBand()
    {
        LoadBattle();
        PressFire();
        EngineHost.Run(0.5f);
        Assert.True(GameGlobal.bulletAmount > 0);
        // The fire button swaps to its pressed region while held.
        Assert.Equal("button_fire_down", TestHost.Find(UI + "Controls/FireButton").GetComponent<Sprite>().region.name);
        // aim = (touch angle - 35) * 180 / 50 - 90
        foreach (var (angle, aim, band) in new[] { (40f, -72f, 5), (50f, -36f, 4), (60f, 0f, 3), (70f, 36f, 2), (80f, 72f, 1) })
        {
            TestHost.Touch(Dial(angle), TouchPhase.Began);
            Assert.Equal(aim, Aim, 1);
            Assert.Equal("attack_" + band, Sequence);
        }
        // Lifting the finger returns the hero to idle_1.
        TestHost.Touch(Dial(80), TouchPhase.Ended);
        Assert.Equal("idle_1", Sequence);
    }

    [Fact]
    public void AimIsClampedDampedTowardsTheLimitsAndStepsInSkillTime()
    {
        LoadBattle();
        TestHost.Touch(Dial(90), TouchPhase.Began);
        // The formula gives 99 for 90 degrees, but the aim is held at 75.
        Assert.Equal(75, Aim, 1);
        TestHost.Touch(Dial(25), TouchPhase.Began);
        // 25 degrees would give -108 and is held at -75.
        Assert.Equal(-75, Aim, 1);
        TestHost.Touch(Dial(60), TouchPhase.Began);
        TestHost.Touch(Dial(65), TouchPhase.Moved);
        // From 60 degrees, aim 0, a move to 65 adds its full 18.
        Assert.Equal(18, Aim, 1);
        TestHost.Touch(Dial(70), TouchPhase.Moved);
        // The next 18 is scaled by 1 - 0.7*18/75 = 0.832, giving about 32.98, so steps shrink as
        // the aim nears the limit.
        Assert.Equal(18 + 18 * (1 - 0.7f * 18 / 75), Aim, 1);

        // In skill time a move of 18 counts as 0.4*18 = 7.2.
        ComboViewer.duringSkillTime = true;
        TestHost.Touch(Dial(60), TouchPhase.Began);
        TestHost.Touch(Dial(65), TouchPhase.Moved);
        Assert.Equal(0.4f * 18, Aim, 1);
        TestHost.Touch(Dial(65.1f), TouchPhase.Moved);
        // A 0.1 degree move, which is 0.36 of aim, adds 50/30, about 1.67, instead of a scaled
        // share.
        Assert.Equal(0.4f * 18 + 50f / 30, Aim, 1);
    }

    [Fact]
    public void KnobFollowsAFarFingerAndReturnsPastX200()
    {
        LoadBattle();
        // The rest position is taken before any touch.
        Vector3 rest = Knob.position;
        PressFire();
        TestHost.Touch(Dial(60), TouchPhase.Began);
        TestHost.Touch(Dial(60, 310), TouchPhase.Moved);
        // At radius 310 and then 270 the knob follows the finger.
        Near(Dial(60, 310), Knob.position);
        TestHost.Touch(Dial(60, 270), TouchPhase.Moved);
        Near(Dial(60, 270), Knob.position);
        TestHost.Touch(Dial(60, 240), TouchPhase.Moved);
        // At radius 240 the knob is back at rest, while 60 degrees still gives attack_3.
        Near(rest, Knob.position);
        Assert.Equal("attack_3", Sequence);

        // A point with x at 250, past 200, sends the knob back and the hero to idle.
        TestHost.Touch(new Vector3(250, -100, 0), TouchPhase.Moved);
        Assert.StartsWith("idle_", Sequence);
        Near(rest, Knob.position);
    }

    [Fact]
    public void MissileHurtsTheHeroOnArrivalOrIsShotDown()
    {
        LoadBattle();
        // This is the live list, which empties as missiles are removed.
        var missiles = ZombieSystemManager.instance.zombieMissleList;
        Transform lifeBar = TestHost.Find(UI + "LifeBar").transform;
        int life = PlayerLevelData.GetUserLevelData(UserInformation.level).life;
        ZombieFactory.instance.CreateMissileFront(0, 300, 0);
        // At most 150 frames are stepped, stopping once the list empties, so a missile that never
        // arrives fails the Empty check instead of hanging.
        for (int i = 0; i < 150 && missiles.Count > 0; i++) EngineHost.Step();
        Assert.Empty(missiles);
        // One hit takes 5 life; with life 120, for example, the bar scale becomes 115/120, about
        // 0.958.
        Assert.Equal((life - 5f) / life, lifeBar.localScale.x, 3);
        Assert.True(Exists("MissileExplosion(Clone)"));
        EngineHost.Run(1f);
        // The explosion and the missile are both gone a second later.
        Assert.False(Exists("MissileExplosion(Clone)") || Exists("MissileFront(Clone)"));

        ZombieFactory.instance.CreateMissileFront(0, 300, 1);
        EngineHost.Step();
        // Firing right after the second missile appears empties the list at once and shows an
        // explosion.
        PressFire();
        Assert.Empty(missiles);
        Assert.True(Exists("MissileExplosion(Clone)"));
        EngineHost.Run(3f);
        // After three seconds the bar still shows only the earlier hit.
        Assert.Equal((life - 5f) / life, lifeBar.localScale.x, 3);
        Assert.False(Exists("MissileFront(Clone)"));
    }

    [Fact]
    public void GiftsFlyToTheirCounterAndAdd()
    {
        LoadBattle();
        int coins = UserInformation.coins;
        ZombieFactory.instance.CreateGift(ZombieGiftType.gold, 0, 0, 10);
        ZombieFactory.instance.CreateGift(ZombieGiftType.box, 50, 0, 3);
        EngineHost.Run(4f);
        // Gold worth 10 adds 10 coins and shows 10 on its counter.
        Assert.Equal(10, GameGlobal.giftCoinAmount);
        Assert.Equal(coins + 10, UserInformation.coins);
        Assert.Equal("10", TestHost.Find(UI + "Gold").GetComponent<NativeTextSprite>().text);
        // The box's amount of 3 does not show; its counter reads 1, so each box counts as one.
        Assert.Equal("1", TestHost.Find(UI + "Box").GetComponent<NativeTextSprite>().text);
        // Both gift objects are removed once they have flown to their counters.
        Assert.False(Exists("GiftGold(Clone)") || Exists("GiftBox(Clone)"));
    }

    [Fact]
    public void TutorialShowsTheControlsOneByOneWithTimeStopped()
    {
        LoadBattle(1);
        // The fire button starts hidden in tutorial step 1.
        Assert.False(TestHost.Find(UI + "Controls/FireButton").activeSelf);
        EngineHost.Run(1f);
        // After a second, time is stopped while the tutorial waits for taps.
        Assert.Equal(0, Time.timeScale);
        TestHost.Tap(UI + "Controls/FireButton");
        EngineHost.Run(2f);
        // Tapping fire does not resume time; the arrow now points at the knob.
        Assert.Equal(0, Time.timeScale);
        Assert.True(TestHost.Find(UI + "Controls/TutorialArrow").activeSelf);
        TestHost.Tap(UI + "Controls/DirectionUI/CenterWrapper/Knob");
        // Only the knob tap brings timeScale back to 1 and hides the arrow.
        Assert.Equal(1, Time.timeScale);
        Assert.False(TestHost.Find(UI + "Controls/TutorialArrow").activeSelf);
    }

    [Fact]
    public void EffectsShowOnTheAttackFrameAndSoulsEndAtTheirTarget()
    {
        LoadBattle();
        var zombie = new GameObject("Orangutan").AddComponent<SpriteAnimation>();
        // Six placeholder frames make up the zombie's animation, and the effect uses the first
        // two.
        zombie.frames = Enumerable.Range(0, 6).Select(i => TextureRegion.Placeholder("f" + i)).ToArray();
        var effect = new GameObject("Effect");
        effect.transform.parent = zombie.transform;
        effect.AddComponent<SpriteAnimation>().frames = zombie.frames.Take(2).ToArray();
        effect.AddComponent<ZombieOrangutanAttackEffect>();
        zombie.Play("Attack");
        EngineHost.Run(0.2f);
        // The effect is off at 0.2 seconds, on at 0.3 and off again at 0.5, so it shows only for a
        // window inside the attack.
        Assert.False(effect.activeSelf);
        EngineHost.Run(0.1f);
        Assert.True(effect.activeSelf);
        EngineHost.Run(0.2f);
        Assert.False(effect.activeSelf);

        new GameObject("FlyingSoul").AddComponent<ZombieSoul>().Init(Vector3.zero, new Vector3(-49, 216, 0));
        EngineHost.Run(1f);
        Assert.True(Exists("FlyingSoul"));
        EngineHost.Run(1f);
        // The soul still exists after one second and is gone after two, so it is removed on
        // reaching its target, not at once.
        Assert.False(Exists("FlyingSoul"));
    }

    [Fact]
    public void SmallAnimations()
    {
        LoadBattle();
        var tapper = new GameObject("Tapper");
        tapper.transform.position = new Vector3(300, 0, -400);
        tapper.AddComponent<TouchableObject>();
        tapper.AddComponent<Rectangle>().Size = new Vector2(100, 100);
        tapper.AddComponent<spriteAnimationText>();
        tapper.AddComponent<RectMesh>();
        tapper.AddComponent<LightChange>();
        // One step lets the components on Tapper start before the tap.
        EngineHost.Step();
        TestHost.Tap("Tapper");
        // Tapping spawns Tst(Clone) at 0,0,-100.
        Assert.Equal(new Vector3(0, 0, -100), TestHost.Find("Tst(Clone)").transform.position);
        EngineHost.Run(1.5f);
        var mesh = tapper.GetComponent<RectMesh>();
        // Alpha falls below 0.55 after 1.5 seconds and rises above 0.75 a second later, so the
        // mesh fades down and back.
        Assert.True(mesh.Color.a < 0.55f);
        EngineHost.Run(1f);
        Assert.True(mesh.Color.a > 0.75f);
    }
}
