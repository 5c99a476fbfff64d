/*
 * Tests that drive the example's bedroom scene through Bedroom.Load and Bedroom.Play, then check
 * the state left on its components. Play advances the scene by a span of seconds with the named
 * inputs set to the given values. The static accessors look GameManager up again on each use, so
 * after Open reloads the scene they point at the new objects. Open loads and shows the title,
 * Begin goes on into a running game, and Place and DropPillow set up a case before the next Play.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.U2D;
using UnityEngine.UI;
using Xunit;

/// <summary>The jobs and their rules, played through the example's bedroom scene as the example plays it.</summary>
public class BedroomTests
{
    /// <summary>
    /// Found anew on each access, so a reload yields a different instance;
    /// OnlyPlayersScoreAndRestartWaitsForTheEnd relies on this to tell a reload from none.
    /// </summary>
    static GameManager Game => Bedroom.Find("GameManager").GetComponent<GameManager>();
    static MenuBehaviour Menu => Game.GetComponent<MenuBehaviour>();
    static ConeCastExample Cone => Game.mom.GetComponent<ConeCastExample>();
    static Player1 One => Game.player1.GetComponent<Player1>();
    static Player2 Two => Game.player2.GetComponent<Player2>();
    static int Pillows => Host.objects.Count(o => o.tag == "Pillow");
    /// <summary>
    /// Unity names instantiated copies with a "(Clone)" suffix, so only spawned particle objects
    /// are counted here, not the prefab.
    /// </summary>
    static IEnumerable<GameObject> Particles => Host.objects.Where(o => o.name == "Particles(Clone)");

    /// <summary>The scene as loaded, its first frame run: the title shows.</summary>
    static void Open()
    {
        // Time.timeScale is global and a finished game sets it to 0, so without this reset a
        // frozen scene could carry over into the next test.
        Time.timeScale = 1;
        Bedroom.Load();
        Bedroom.Play(0.02);
    }

    /// <summary>Past the title and the countdown, then past the first throw cooldown.</summary>
    static void Begin(double wait = 5)
    {
        Open();
        // Any key dismisses the title; a full trigger press serves as that key.
        Bedroom.Play(0.02, ("Trigger1", 1));
        // Holding both bumpers shows 3 at 0.5 s, 2 at 1.5 s and 1 at 2.5 s, and the game has
        // started by 3.1 s.
        Bedroom.Play(3.1, ("L1", 1), ("R1", 1));
        // The default 5 s outlasts the first throw cooldown: one 4.5 s hold after Begin() yields
        // one pillow. Pass 0 when no throw is needed.
        Bedroom.Play(wait);
    }

    static void Place(Transform t, Vector3 at) => t.position = at;

    /// <summary>
    /// The Shoot component's bullet2D prefab is spawned with no throw behind it, so tests can set a
    /// pillow anywhere without a running game.
    /// </summary>
    static GameObject DropPillow(Vector3 at) => UnityEngine.Object.Instantiate(One.GetComponent<Shoot>().bullet2D, at, Quaternion.identity).gameObject;

    [Fact]
    public void AnyKeyHidesTheTitleAndTurnsTheBumperMenuOn()
    {
        Open();
        Assert.False(Menu.enabled);
        // Player2 is not enabled before the countdown, so this axis acts here only as a key press.
        Bedroom.Play(0.1, ("Horizontal2", 1));
        Assert.False(Bedroom.Find("Title").activeSelf);
        Assert.True(Menu.subMenu.activeSelf && Menu.enabled);
    }

    [Fact]
    public void BothBumpersHeldCountDownThenStartTheGame()
    {
        Open();
        Bedroom.Play(0.02, ("Trigger1", 1));
        foreach (string shown in new[] { "3", "2", "1" })
        {
            // The first step is 0.5 s and each later one is 1 s, so the text is read at 0.5, 1.5
            // and 2.5 s of holding.
            Bedroom.Play(shown == "3" ? 0.5 : 1, ("L1", 1), ("R1", 1));
            Assert.Equal(shown, Menu.countDownText.text);
        }
        Assert.False(One.enabled);
        Bedroom.Play(0.6, ("L1", 1), ("R1", 1));
        Assert.False(Menu.subMenu.activeSelf);
        Assert.True(Menu.inGameMenu.activeSelf);
        Assert.All(new Behaviour[] { One, Two, One.GetComponent<Shoot>(), Two.GetComponent<Shoot>(), Game.mom.GetComponent<AI>() }, b => Assert.True(b.enabled));
    }

    [Fact]
    public void OneBumperOrLettingGoResetsTheCountdown()
    {
        Open();
        Bedroom.Play(0.02, ("Trigger1", 1));
        // Three interruptions: L1 alone, R1 alone, and nothing held. Each comes after a 2.5 s
        // hold, just before the game would start.
        foreach (var interruption in new[] { new[] { ("L1", 1f) }, new[] { ("R1", 1f) }, new (string, float)[0] })
        {
            Bedroom.Play(2.5, ("L1", 1), ("R1", 1));
            Bedroom.Play(0.1, interruption);
            Assert.Equal("Hold L1 + R1", Menu.countDownText.text);
        }
        // After the last reset a fresh 2.5 s hold stays short of the full countdown, so the game
        // must not have started.
        Bedroom.Play(2.5, ("L1", 1), ("R1", 1));
        Assert.True(Menu.subMenu.activeSelf);
        Assert.False(One.enabled);
    }

    [Fact]
    public void EachPlayerMovesWithItsAxesAndFacesTheWayItMoves()
    {
        Begin(0);
        Vector3 one = Game.player1.position, two = Game.player2.position;
        // In 0.5 s at full axis each player should cover 9 to 10 units, about 18 to 20 units a
        // second.
        Bedroom.Play(0.5, ("Vertical", 1), ("Horizontal2", -1));
        Assert.InRange(Game.player1.position.y - one.y, 9, 10);
        Assert.InRange(two.x - Game.player2.position.x, 9, 10);
        // transform.right is the facing: moving up turns player1 to +y, and moving left turns
        // player2 to -x.
        Assert.Equal(1, Game.player1.right.y, 3);
        Assert.Equal(-1, Game.player2.right.x, 3);
    }

    [Fact]
    public void TheTriggerThrowsAPillowAheadAlongTheFacing()
    {
        Begin();
        // A 0.1 trigger value is below the throw threshold; only the full press spawns a pillow.
        Bedroom.Play(0.02, ("Trigger1", 0.1f));
        Assert.Equal(0, Pillows);
        Bedroom.Play(0.02, ("Trigger1", 1));
        Transform pillow = Host.objects.Single(o => o.tag == "Pillow").transform;
        // After Begin, player1 faces +x, so the pillow appears 1 unit ahead on x and moves at 50
        // units a second.
        Assert.Equal(Game.player1.position.x + 1, pillow.position.x, 3);
        Assert.Equal(50, pillow.GetComponent<Rigidbody2D>().velocity.x, 3);
    }

    [Fact]
    public void AThrowDuringTheCooldownSpawnsNoPillow()
    {
        Begin();
        // Player2 is moved out of the line of fire so no pillow hits it and is removed, which
        // would upset the count.
        Place(Game.player2, new Vector3(8, 30, 0));
        Bedroom.Play(4.5, ("Trigger1", 1));
        Assert.Equal(1, Pillows);
        Bedroom.Play(1, ("Trigger1", 1));
        Assert.Equal(2, Pillows);
    }

    [Fact]
    public void MeleeHitboxTakesALifeFromTheOtherPlayer()
    {
        Begin();
        // Player1 is set 2 units to player2's left, within reach of the melee hitbox; life falls
        // from 5 to 4.
        Place(Game.player1, Game.player2.position - new Vector3(2, 0, 0));
        Bedroom.Play(0.1, ("Melee1", 1));
        Assert.Equal(4, Two.playerLife);
        Assert.True(Two.GetComponent<AudioSource>().isPlaying);
        Assert.Single(Particles);
        Bedroom.Play(0.3);
        // The hitbox collider is switched off again by 0.3 s after the hit.
        Assert.False(Game.player1.GetComponentInChildren<PolygonCollider2D>().enabled);
    }

    [Fact]
    public void APillowTakesALifeFromTheOtherPlayerAndLeavesParticles()
    {
        Begin();
        Bedroom.Play(0.02, ("Trigger1", 1));
        Bedroom.Play(0.5);
        Assert.Equal(4, Two.playerLife);
        Assert.Equal(0, Pillows);
        Assert.True(Two.GetComponent<AudioSource>().isPlaying);
        // The particles move at a third of the pillow's 50, about 16.667.
        Assert.Equal(50f / 3, Particles.Single().GetComponent<Rigidbody2D>().velocity.x, 3);
        Bedroom.Play(1);
        Assert.Empty(Particles);
    }

    [Fact]
    public void APillowNeverHurtsItsThrower()
    {
        Begin();
        Bedroom.Play(0.02, ("Trigger1", 1));
        // Player1 is put 5 units ahead of its own pillow, in its path: it keeps all 5 lives, and
        // the pillow goes on to hit player2.
        Place(Game.player1, Host.objects.Single(o => o.tag == "Pillow").transform.position + new Vector3(5, 0, 0));
        Bedroom.Play(0.5);
        Assert.Equal(5, One.playerLife);
        Assert.Equal(4, Two.playerLife);
    }

    [Fact]
    public void PillowOnPillowLingersAndPillowOnMomArmsHer()
    {
        Begin();
        // 0.06 s of moving left turns player2 toward player1, so both throws fly at each other and
        // meet.
        Bedroom.Play(0.06, ("Horizontal2", -1));
        Bedroom.Play(0.02, ("Trigger1", 1), ("Trigger2", 1));
        Bedroom.Play(0.2);
        // Colliding pillows both stay and leave two particle objects; the pillows are gone 5 s
        // later.
        Assert.Equal(2, Pillows);
        Assert.Equal(2, Particles.Count());
        Bedroom.Play(5);
        Assert.Equal(0, Pillows);

        // Mom is put 3 units ahead of player1, so the next throw hits her.
        Place(Game.mom, Game.player1.position + new Vector3(3, 0, 0));
        Bedroom.Play(0.02, ("Trigger1", 1));
        Bedroom.Play(0.2);
        Assert.True(Cone.fezMerda);
        Assert.Equal(0, Cone.stressCount);
        Assert.True(Game.mom.GetComponent<AudioSource>().isPlaying);
        Assert.Equal(0, Pillows);
    }

    [Fact]
    public void APillowOnAnItemShowsItsBrokenPieces()
    {
        Begin();
        // From (-6, -6) the throw along +x reaches the lamp within 0.3 s.
        Place(Game.player1, new Vector3(-6, -6, 0));
        Bedroom.Play(0.3, ("Trigger1", 1));
        Assert.False(Bedroom.Find("Lamp").activeSelf);
        Assert.True(Bedroom.Find("LampPieces").activeSelf);
        Assert.Equal(0, Pillows);
    }

    [Fact]
    public void MomWalksFromWaypointToWaypoint()
    {
        Begin(0);
        AI ai = Game.mom.GetComponent<AI>();
        int changes = 0;
        // 1000 frames of 0.02 s is 20 s. Each time the waypoint index moves on, mom must be within
        // ai.distance of the waypoint she was heading to.
        for (int frame = 0; frame < 1000; frame++)
        {
            int target = ai.i;
            Bedroom.Play(0.02);
            if (ai.i == target) continue;
            changes++;
            Assert.True(Vector3.Distance(Game.mom.position, ai.wayPoints[target].position) < ai.distance);
        }
        Assert.True(changes > 1);
    }

    [Fact]
    public void PillowsInMomsConeStressHerUntilAPlayerInItIsCaught()
    {
        Open();
        // No game is running here. Mom is turned to face the pillow 2 units to her left, and each
        // further 2 s enables the next flip-flop in order.
        DropPillow(Game.mom.position - new Vector3(2, 0, 0));
        Bedroom.Play(2);
        Game.mom.right = new Vector3(-1, 0, 0);
        foreach (Image flipFlop in new[] { Cone.flipFlopYellow, Cone.flipFlopOrange, Cone.flipFlopRed })
        {
            Assert.False(flipFlop.enabled);
            Bedroom.Play(2);
            Assert.True(flipFlop.enabled);
        }
        Assert.False(Cone.fezMerda);
        Bedroom.Play(0.1);
        Assert.True(Cone.fezMerda);
        // A player inside the armed cone ends the round: rounds rises to 2 with no victory, stress
        // reads 4, and mom is no longer armed.
        Place(Game.player1, Game.mom.position + new Vector3(0, 3, 0));
        Bedroom.Play(0.1);
        Assert.Equal(2, Game.rounds);
        Assert.Equal(0, Game.player1Victories + Game.player2Victories);
        Assert.Equal(4, Cone.stressCount);
        Assert.False(Cone.fezMerda);
    }

    [Fact]
    public void StressFallsOnceEveryTwoSecondsToZeroAndABrokenPieceArmsMom()
    {
        Open();
        DropPillow(Game.mom.position + new Vector3(2, 0, 0));
        Bedroom.Play(1.9);
        // After 1.9 s stress reads 3, and 8 s later it has fallen to 0.
        Assert.Equal(3, Cone.stressCount);
        Bedroom.Play(8);
        Assert.Equal(0, Cone.stressCount);

        // A second Open reloads a fresh scene within the same test.
        Open();
        GameObject pieces = Bedroom.Find("LampPieces");
        pieces.SetActive(true);
        // Mom is set 2 units to the left of the broken pieces.
        Place(Game.mom, pieces.transform.position - new Vector3(2, 0, 0));
        Bedroom.Play(0.1);
        Assert.True(Cone.fezMerda && Cone.flipFlopRed.enabled);
        Assert.Equal(4, Cone.stressCount);
    }

    [Fact]
    public void ALostLifeGivesTheOtherAPointAndThreeWinTheGame()
    {
        Begin(0);
        Bedroom.Find("Lamp").SetActive(false);
        Bedroom.Find("LampPieces").SetActive(true);
        // Losing a life is forced by setting it to 0; the next frame scores player1, starts round
        // 2, restores the lamp and moves everyone to spawn pair Game.i.
        Two.playerLife = 0;
        Bedroom.Play(0.02);
        Assert.Equal(("1", "0", 2), (Game.player1Score.text, Game.player2Score.text, Game.rounds));
        Assert.Equal(5, Two.playerLife);
        Assert.True(Bedroom.Find("Lamp").activeSelf);
        Assert.False(Bedroom.Find("LampPieces").activeSelf);
        SpawnPair spawn = Game.spawns[Game.i];
        Assert.Equal((spawn.spawn1.position, spawn.spawn2.position), (Game.player1.position, Game.player2.position));
        Assert.True(Vector3.Distance(spawn.spawn3.position, Game.mom.position) < 0.1f);
        // Two more forced losses bring player1 to three points, which ends the game and freezes
        // time.
        for (int round = 0; round < 2; round++)
        {
            Two.playerLife = 0;
            Bedroom.Play(0.02);
        }
        Assert.Equal("Player 1 wins\n Press \"X\" or \"A\" to continue", Game.winner.GetComponentInChildren<Text>().text);
        Assert.True(Game.winner.enabled);
        Assert.Equal(0, Time.timeScale);
        Bedroom.Play(0.02, ("Restart", 1));
        // Restart after the win goes back to round 1 with scores cleared, time running and the
        // title shown.
        Assert.Equal((1, "0", 1f), (Game.rounds, Game.player1Score.text, Time.timeScale));
        Assert.True(Bedroom.Find("Title").activeSelf);
    }

    [Fact]
    public void OnlyPlayersScoreAndRestartWaitsForTheEnd()
    {
        Begin(0);
        GameManager game = Game;
        // A death reported for mom adds no victory and leaves rounds at 1.
        game.PlayerDead("Mom");
        Assert.Equal((1, 0, 0), (game.rounds, game.player1Victories, game.player2Victories));
        Bedroom.Play(0.1, ("Restart", 1));
        // Restart before the game ends leaves the same GameManager, so no reload took place.
        Assert.Same(game, Game);
    }

    [Fact]
    public void TheCameraFollowsThePlayersAndTheWheelZooms()
    {
        Begin(0);
        Transform camera = Bedroom.Find("Camera").transform;
        Bedroom.Play(0.5, ("Horizontal2", 1));
        Vector3 one = Game.player1.position, two = Game.player2.position;
        // The camera centres on the players' midpoint on x, and its orthographic size is half the
        // distance between them.
        Assert.Equal((one.x + two.x) / 2, camera.position.x, 3);
        Assert.Equal(Vector3.Distance(one, two) / 2, camera.GetComponent<Camera>().orthographicSize, 3);
        Bedroom.Play(0.02, ("wheel", -1));
        Assert.Equal((384, 216), (camera.GetComponent<PixelPerfectCamera>().refResolutionX, camera.GetComponent<PixelPerfectCamera>().refResolutionY));
    }

    [Fact]
    public void TheWheelKeepsTheZoomBetweenOneAndFive()
    {
        Open();
        CameraZoom zoom = Bedroom.Find("Camera").GetComponent<CameraZoom>();
        // One second of wheel down clamps the zoom at 5, and wheel up clamps it at 1.
        Bedroom.Play(1, ("wheel", -1));
        Assert.Equal(5, zoom.zoomLvl);
        Bedroom.Play(1, ("wheel", 1));
        Assert.Equal(1, zoom.zoomLvl);
    }

    [Fact]
    public void APillowOnTheTelevisionChangesTheChannel()
    {
        Open();
        TelevisionChannels tv = Bedroom.Find("Television").GetComponent<TelevisionChannels>();
        AudioSource sound = tv.GetComponent<AudioSource>();
        Assert.True(sound.isPlaying && new[] { "News", "Cartoons", "Football" }.Contains(sound.clip.name));
        // A pillow dropped on the television switches the clip to channelChange within 0.1 s, and
        // a second later a channel plays again.
        DropPillow(tv.transform.position);
        Bedroom.Play(0.1);
        Assert.Same(tv.channelChange, sound.clip);
        Bedroom.Play(1);
        Assert.True(sound.isPlaying && sound.clip != tv.channelChange);
    }

    [Fact]
    public void TheTelevisionNeverPicksTheChannelThatIsPlaying()
    {
        Open();
        TelevisionChannels tv = Bedroom.Find("Television").GetComponent<TelevisionChannels>();
        // Ten changes of 1.1 s each; after every change the clip must be a different object from
        // the one playing before.
        for (int change = 0; change < 10; change++)
        {
            AudioClip playing = tv.GetComponent<AudioSource>().clip;
            DropPillow(tv.transform.position);
            Bedroom.Play(1.1);
            Assert.NotSame(playing, tv.GetComponent<AudioSource>().clip);
        }
    }
}
