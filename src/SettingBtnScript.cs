/*
 * Lets the player choose between joystick and run controls: the settings button opens a panel, and
 * each choice closes it and shows its own button while hiding the other. On level 1 the Text
 * object is also shown at start.
 */
using UnityEngine;

public class SettingBtnScript : MonoBehaviour {

    public GameObject settingPanel;
    public GameObject joystickBtn;
    public GameObject runBtn;
    public GameObject Text;

    private void Start()
    {
        if (GameManager.Instance.CurrentLevel == 1)
        {
            Text.SetActive(true);
        }

        
    }

    public void OnSettingBtn()
    {
        settingPanel.SetActive(true);
    }

    public void OnActivejoyStick()
    {
        settingPanel.SetActive(false);
        runBtn.SetActive(false);
        joystickBtn.SetActive(true);
    }

    public void OnActiveRun()
    {
        settingPanel.SetActive(false);
        joystickBtn.SetActive(false);
        runBtn.SetActive(true);
    }
}
