/*
 * Runs the lobby without a device: each key=value argument is saved to PlayerPrefs before any
 * scene loads, the Loading scene is started, and Host frames are stepped until a GameManager
 * exists. After the stage toggle is tapped, the panel's labels, button states, stage sprites and
 * stars, popup text and gem count are printed.
 */
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// Starts the game as the engine would: arguments key=value stand in for the phone's saved game,
/// "Loading" loads the lobby, and the stage panel's toggle is tapped open.
/// </summary>
public static class Program {
    public static void Main(string[] args)
    {
        foreach (string arg in args)
        {
            string[] pair = arg.Split('=', 2);
            int value;
            // A value that parses as an int, such as gem=30, is saved with SetInt so that GetInt
            // can read it; any other value, such as Language=English, is saved as a string.
            if (int.TryParse(pair[1], out value)) PlayerPrefs.SetInt(pair[0], value);
            else PlayerPrefs.SetString(pair[0], pair[1]);
        }
        Scenes.Register();
        SceneManager.LoadSceneAsync("Loading");
        // GameManager.i is set in GameManager.Awake, and the Loading scene holds no GameManager,
        // so frames are stepped until a scene holding one has been built and woken.
        while (GameManager.i == null)
        {
            Host.Frame();
        }
        Host.Run(0.5f);
        StageBtn_Toggle panel = GameManager.i.stageBtn;
        // SendMessage reaches UIToggle.OnClick, which turns the toggle on and runs its onChange,
        // the ToggleBtnAction that Scenes.Game2 wired to it.
        panel.toggle.SendMessage("OnClick");
        Host.Run(1);

        Console.WriteLine("hearts: {0}  next heart in: {1}  items: {2}", panel.heartLabel.text, panel.timeLabel.text, string.Join(" ", panel.itemCount.Select(l => l.text)));
        Console.WriteLine("play: {0}  gift: {1}  key: {2}", On(panel.playBtn), On(panel.giftBtn), On(panel.getItem_Key_Btn));
        foreach (StageToggleBtn stage in panel.stages)
        {
            Console.WriteLine("stage {0}: {1} {2}", stage.stageNumber + 1, stage.GetComponent<UISprite>().spriteName, new string('*', stage.stars.Count(s => s.activeSelf)));
        }
        foreach (StageLockBtn bonus in panel.stageUnlock)
        {
            Console.WriteLine("{0}: {1}", bonus.name, bonus.GetComponent<UISprite>().spriteName);
        }
        PopupManager popup = GameManager.i.popupManager;
        if (popup.cancelPopup.activeSelf) Console.WriteLine("popup: {0}", popup.cancelLabel.text);
        Console.WriteLine("gem: {0}", PlayerPrefs.GetInt("gem"));
    }

    static string On(UIButton btn)
    {
        return btn.isEnabled ? "on" : "off";
    }
}
