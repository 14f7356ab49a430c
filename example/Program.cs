// Plays the host's part with the stand-in engine: picks level N (1 when left out) in the main menu,
// then plays that level to its victory menu. PlayerPrefs last between runs in ./PlayerPrefs.txt.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

int pick = args.Length > 0 ? int.Parse(args[0]) : 1;
var buttons = Scenes.MainMenu();
var music = GameObject.Find("music");
music.GetComponent<backgroundmusic>().playstop();
Host.Step(0.02f);
Console.WriteLine("Music playing: " + music.audio.isPlaying);
Console.WriteLine("Unlocked levels: " + string.Join(", ", buttons.Where(b => b.GetComponent<Button>().interactable).Select(b => b.num)));
if (!buttons[pick - 1].GetComponent<Button>().interactable)
{
    Console.WriteLine($"Level {pick} is locked.");
    return;
}
buttons[pick - 1].BtnControl(pick);
while (Application.loadedLevelName != "loading") Host.Step(0.1f);

var gm = Scenes.Level();
Host.Step(0.02f);
var position = gm.player.transform.position;
Console.WriteLine($"Level {pick}: health {gm.PlayerHealth.value}, enemies {gm.EnemyHealth.value}, player at ({position.x}, {position.y}, {position.z}), bullet sound {(GameObject.Find("bullet").audio.enabled ? "on" : "off")}");
int kills = 0;
for (; gm.EnemyHealth.value > 0; kills++)
{
    gm.gameObject.SendMessage("TotalKill", 1);
    Host.Step(0.02f);
}
while (!gm.menues[3].activeSelf) Host.Step(0.1f);
Console.WriteLine($"Victory after {kills} kills; TotalKills {PlayerPrefs.GetInt("TotalKills")}, levelup {PlayerPrefs.GetInt("levelup")}");
