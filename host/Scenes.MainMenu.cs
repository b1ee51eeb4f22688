// The MainMenu scene: MainMenuNew, its panels and the menu's managers.
using UnityEngine;
using UnityEngine.UI;

public static partial class Scenes
{
    static void MainMenu()
    {
        var menu = Node("MainMenu", Node("Canvas", null).transform).AddComponent<MainMenuNew>();
        Link(menu, "myGameToPromote", Node("myGameToPromote", menu.transform)).AddComponent<Image>();
    }
}
