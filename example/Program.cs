// The start: loads the bedroom scene, then plays standard input one step a line,
// "SECONDS [NAME=VALUE ...]", printing a status line after each step.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.U2D;
using UnityEngine.UI;

// The scene must exist before any status line is built, since Status finds its objects by name.
Bedroom.Load();
for (string line; (line = Console.ReadLine()) != null;)
{
    string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
    // Blank lines and lines whose first word starts with # run no frames and print nothing.
    if (words.Length == 0 || words[0].StartsWith('#')) continue;
    // Every word after the first is split at '=', so "0.5 Trigger1=1 wheel=-1" runs 25 frames with
    // Trigger1 held at 1 and the wheel at -1. A word without '=' or a number that cannot be parsed
    // throws and ends the loop.
    Bedroom.Play(Number(words[0]), words.Skip(1).Select(w => w.Split('=')).Select(p => (p[0], (float)Number(p[1]))).ToArray());
    Console.WriteLine(Status());
}

// The invariant culture makes "0.5" parse the same in every locale.
static double Number(string text) => double.Parse(text, CultureInfo.InvariantCulture);

static string F(double value) => value.ToString("0.00", CultureInfo.InvariantCulture);

static string At(Transform t) => F(t.position.x) + "," + F(t.position.y);

static string Names(string[] names) => names.Length == 0 ? "-" : string.Join(",", names);

// This lists the names of direct children whose own active flag is set, or "-" if there are none.
static string Active(GameObject parent) => Names(Enumerable.Range(0, parent.transform.childCount)
    .Select(parent.transform.GetChild).Where(c => c.gameObject.activeSelf).Select(c => c.name).ToArray());

static string Status()
{
    GameManager game = Bedroom.Find("GameManager").GetComponent<GameManager>();
    MenuBehaviour menu = game.GetComponent<MenuBehaviour>();
    ConeCastExample mom = game.mom.GetComponent<ConeCastExample>();
    Transform camera = Bedroom.Find("Camera").transform;
    PixelPerfectCamera pixels = camera.GetComponent<PixelPerfectCamera>();
    AudioSource tv = Bedroom.Find("Television").GetComponent<AudioSource>();
    // The title wins over the sub-menu; when neither is active, the game is in play.
    string panel = Bedroom.Find("Title").activeSelf ? "title" : menu.subMenu.activeSelf ? "menu" : "game";
    string winner = game.winner.enabled && game.winner.gameObject.activeInHierarchy ? game.winner.GetComponentInChildren<Text>().text : "";
    // A flip-flop counts as lit when its Image is enabled, whatever its object's active state.
    string lit = Names(new[] { ("yellow", mom.flipFlopYellow), ("orange", mom.flipFlopOrange), ("red", mom.flipFlopRed) }
        .Where(f => f.Item2.enabled).Select(f => f.Item1).ToArray());
    // Newlines in the texts are written as \n so that each status stays on one line.
    return $"t={F(Host.now)} panel={panel} countdown=\"{menu.countDownText.text.Replace("\n", "\\n")}\" round={game.rounds}"
        + $" score={game.player1Score.text}-{game.player2Score.text} winner=\"{winner.Replace("\n", "\\n")}\" flipflops={lit}"
        + $" P1={At(game.player1)} life1={game.player1.GetComponent<Player1>().playerLife}"
        + $" P2={At(game.player2)} life2={game.player2.GetComponent<Player2>().playerLife}"
        + $" mom={At(game.mom)} stress={mom.stressCount} armed={mom.fezMerda} pillows={Host.objects.Count(o => o.tag == "Pillow")}"
        + $" intact={Active(game.objects)} broken={Active(game.brokenObjects)} camera={At(camera)}"
        + $" size={F(camera.GetComponent<Camera>().orthographicSize)} ref={pixels.refResolutionX}x{pixels.refResolutionY}"
        + $" tv={(tv.isPlaying ? tv.clip.name : "-")} timeScale={F(Time.timeScale)}";
}
