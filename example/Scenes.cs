// Plays the scene files' part: loads a scene and creates its objects with the scripts' fields set.
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public static class Scenes
{
    static GameObject[] Objects(string prefix, int count, bool active) => Enumerable.Range(0, count)
        .Select(i => { var o = new GameObject(prefix + i); o.SetActive(active); return o; }).ToArray();

    /// <summary>Scene "MainMenu": a GameManager, the music, a hidden "loading" object and the buttons of levels 1 to 7.</summary>
    public static LevelComplete[] MainMenu()
    {
        Application.LoadLevel("MainMenu");
        new GameObject("GameManager").AddComponent<GameManager>();
        new GameObject("music").AddComponent<AudioSource>().gameObject.AddComponent<backgroundmusic>();
        var loading = new GameObject("loading");
        loading.SetActive(false);
        return Enumerable.Range(1, 7).Select(n =>
        {
            var button = new GameObject(n.ToString()).AddComponent<Button>().gameObject.AddComponent<LevelComplete>();
            button.loading = loading;
            return button;
        }).ToArray();
    }

    /// <summary>Scene "1": the GameManager with its player, points, levels, sliders and menus, and a silent bullet.</summary>
    public static GameManager Level()
    {
        Application.LoadLevel("1");
        var gm = new GameObject("GameManager").AddComponent<GameManager>();
        gm.player = new GameObject("player");
        gm.PlayerPoints = Objects("point", 6, true);
        for (int i = 0; i < 6; i++) gm.PlayerPoints[i].transform.position = new Vector3(10 * i, 0, 5);
        gm.Levels = Objects("level", 8, false);
        gm.menues = Objects("menu", 4, false);
        gm.PlayerHealth = new GameObject("PlayerHealth").AddComponent<Slider>();
        gm.EnemyHealth = new GameObject("EnemyHealth").AddComponent<Slider>();
        var bullet = new GameObject("bullet");
        bullet.AddComponent<AudioSource>().enabled = false;
        bullet.AddComponent<bulletSound>();
        return gm;
    }
}
