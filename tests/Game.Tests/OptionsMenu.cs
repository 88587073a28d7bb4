using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

// The options menu as the scene holds it: the main menu's holder, a confirm dialog and the key config panels,
// whose key buttons are children named as the scripts look them up, each with a Text inside.
static class OptionsMenu
{
    public static GameObject holder, confirm;

    public static void Make()
    {
        Scene.Make<EventSystem>("EventSystem");
        holder = new GameObject("MenuHolder");
        // Both start hidden, as the scene has them until a script opens them.
        holder.SetActive(false);
        confirm = new GameObject("ConfirmChanges");
        confirm.SetActive(false);
    }

    public static void Keys(Transform panel)
    {
        // These names must match the ones the scripts pass to Find, or the lookup returns null.
        foreach (string name in new[] { "RightKey", "LeftKey", "UpKey", "DownKey", "JumpKey", "FireKey", "StopKey", "SwitchWeaponKey" })
        {
            var key = new GameObject(name);
            key.transform.parent = panel;
            var label = new GameObject("Text");
            label.transform.parent = key.transform;
            label.AddComponent<Text>();
        }
    }

    /// <summary>
    /// Throws if the named key button is absent, since Find returns null.
    /// </summary>
    public static Text Key(Component panel, string name) { return panel.transform.Find(name).GetComponentInChildren<Text>(); }

    /// <summary>
    /// Makes count separate Text components, each on its own object.
    /// </summary>
    public static Text[] Texts(int count) { return Enumerable.Range(0, count).Select(i => new GameObject("Text" + i).AddComponent<Text>()).ToArray(); }

    public static MenuScript Keyboard()
    {
        return Scene.Make<MenuScript>("KeyboardMenu", m =>
        {
            // The panel is its own current menu.
            m.currentMenu = m.transform;
            m.menuHolder = holder;
            m.confirmChangesMenu = confirm;
            Keys(m.transform);
        });
    }
}
