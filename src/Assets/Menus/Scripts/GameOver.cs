using UnityEngine;
using UnityEngine.EventSystems;
public class GameOver : MonoBehaviour
{
    public GameObject defaultSelectedButton;
    // Start is called before the first frame update
    void Start()
    {
        // EventSystem.current must exist. Selecting a button gives keyboard or gamepad navigation
        // a starting point.
        Cursor.visible = true;
        EventSystem.current.SetSelectedGameObject(defaultSelectedButton);
    }
}
