/*
 * In-match HUD that updates the player's kill count each frame and, in the editor, shows a button
 * that kills every AI unit.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIGame : MonoBehaviour
{
    public Text textKill;
    public Button buttonSkip;

    void Start()
    {
        buttonSkip.onClick.AddListener(OnSkip);
        if (Application.isEditor) {
            buttonSkip.gameObject.SetActive(true);
        }
    }

    void OnSkip() {
        App.app.game.KillAll();
    }

    void Update()
    {
        textKill.text = "kill:" + App.app.game.GetPlayerKill();
    }
}
