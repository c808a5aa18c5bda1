/*
 * Checks the gameplay scripts one at a time: entering and leaving the tank, gate distance, rocket
 * homing, loadout from saved prefs, hand IK, the settings panel, camera shake and the reload
 * button. Each test wires only the fields its script reads into a test scene, then advances the
 * engine by frames or seconds and checks object activity, positions or texts. Some components
 * share objects, as in the tank test, where the player and the tank buttons point at the same UI,
 * so that changes made by one are seen by the other.
 */
using EZCameraShake;
using UnityEngine;
using Xunit;

public class PlayerTests : SceneTest
{
    [Fact]
    public void TankIsEnteredOnlyFromTheDummyTankAndLeft()
    {
        // Level 1 makes the objectives use the first entry of conan and ObjectivesText, here the
        // dummy tank and "Go".
        GameManager.Instance.CurrentLevel = 1;
        PlayerScript player = null;
        tankButtonsScript buttons = null;
        GameObject dummy = null, other = null;
        Load(() =>
        {
            player = Add<PlayerScript>();
            player.gameObject.AddComponent<BoxCollider>();
            buttons = player.gameObject.AddComponent<tankButtonsScript>();
            LevelObjectives objectives = player.gameObject.AddComponent<LevelObjectives>();
            // Only this trigger is tagged DummyTank, and it sits at +10 on x.
            dummy = Go("", true, null, new Vector3(10, 0, 0));
            dummy.tag = "DummyTank";
            dummy.AddComponent<BoxCollider>().isTrigger = true;
            // An untagged trigger at -10, which the player touches first to show that any other
            // trigger is ignored.
            other = Go("", true, null, new Vector3(-10, 0, 0));
            other.AddComponent<BoxCollider>().isTrigger = true;
            objectives.conan = new[] { dummy };
            objectives.ObjectivesText = new[] { "Go" };
            player.levelObjectives = buttons.levelObjectives = objectives;
            player.palyerCanvas = buttons.palyerCanvas = Go();
            player.TankUI = buttons.TankUI = Go("", false);
            player.Playertank = buttons.Playertank = Go("", false);
            // Entering the tank moves the player to this point, which lies 100 units below.
            player.PlayerPosition = Go("", true, null, new Vector3(0, -100, 0));
            player.FadeOut = buttons.fadeout = Go("", false);
            player.Dialogue = buttons.Dialogue = Go("", false);
            player.objectiveText = Txt();
            buttons.crossHair = Go();
        });
        player.transform.position = new Vector3(-10, 0, 0);
        // After 1.2 s inside the untagged trigger the tank UI must still be off.
        Engine.Run(1.2f);
        Assert.False(player.TankUI.activeSelf);
        player.transform.position = new Vector3(10, 0, 0);
        // Moving onto the dummy tank starts the fade-out on the next frame.
        Engine.Frame();
        Assert.True(player.FadeOut.activeSelf);
        // After the fade the tank UI and the player's tank are on, and the dummy tank and player
        // canvas are off.
        Engine.Run(1.1f);
        Assert.True(player.TankUI.activeSelf && player.Playertank.activeSelf && !dummy.activeSelf && !player.palyerCanvas.activeSelf);
        Assert.Equal(-100f, player.transform.position.y);
        // The objective text appears one letter at a time: "G" at 0.55 s and the full "Go" 0.1 s
        // later.
        Engine.Run(0.55f);
        Assert.Equal("G", player.objectiveText.text);
        Engine.Run(0.1f);
        Assert.Equal("Go", player.objectiveText.text);
        // Leaving the tank undoes all of this after about a second: the dummy tank, the canvas and
        // the crosshair return, and the tank UI, dialogue and fade close.
        buttons.PlayerTransform();
        Engine.Run(1.1f);
        Assert.True(dummy.activeSelf && player.palyerCanvas.activeSelf && buttons.crossHair.activeSelf);
        Assert.False(player.TankUI.activeSelf || player.Playertank.activeSelf || player.Dialogue.activeSelf || player.FadeOut.activeSelf);
    }

    [Fact]
    public void GateOpensWithinSixUnits()
    {
        PlayerCollision collision = null;
        Load(() =>
        {
            collision = Add<PlayerCollision>();
            (collision.gate = Go()).AddComponent<Animator>().enabled = false;
            // At 6.5 units from the origin the gate's animator must stay off.
            collision.player = Go("", true, null, new Vector3(0, 0, 6.5f)).transform;
        });
        Assert.False(collision.gate.GetComponent<Animator>().enabled);
        // At 5.9 units, within six, the animator is switched on after one frame.
        collision.player.position = new Vector3(0, 0, 5.9f);
        Engine.Frame();
        Assert.True(collision.gate.GetComponent<Animator>().enabled);
    }

    [Fact]
    public void RocketHomesOnTheCart()
    {
        RocketTransform homing = null;
        Load(() => (homing = Add<RocketTransform>()).cart = Go("", true, null, new Vector3(12, 0, 0)).transform);
        // After loading, the rocket stands at x = 5, facing +x toward the cart at x = 12.
        Assert.Equal("(5.0, 0.0, 0.0)", homing.transform.position.ToString());
        Assert.Equal("(1.0, 0.0, 0.0)", homing.transform.forward.ToString());
        // Two frames later the rocket stands exactly on the cart.
        Engine.Frame();
        Engine.Frame();
        Assert.Equal("(12.0, 0.0, 0.0)", homing.transform.position.ToString());
    }

    [Fact]
    public void LoadoutHasTheSelectedCharacterOwnedGunsAndFirstWeapon()
    {
        // The character number is one-based: 2 activates Players[1] only.
        GameManager.Instance.selectedChractor = 2;
        // Gun1 owned and Gun2 not, so only the first weapon behaviour is marked as owned.
        PlayerPrefs.SetInt("Gun1", 1);
        PlayerPrefs.SetInt("Gun2", 0);
        SetPlayer players = null;
        SetWeapon weapons = null;
        gunchanger changer = null;
        Load(() =>
        {
            (players = Add<SetPlayer>()).Players = new[] { Go(), Go(), Go() };
            weapons = Add<SetWeapon>();
            weapons.maxWeapon = 2;
            weapons.wB = new[] { Add<WeaponBehavior>(), Add<WeaponBehavior>() };
            (changer = Add<gunchanger>()).playerweapon = Add<PlayerWeapons>().gameObject;
        });
        Assert.Equal(new[] { false, true, false }, System.Array.ConvertAll(players.Players, p => p.activeSelf));
        Assert.True(weapons.wB[0].haveWeapon);
        Assert.False(weapons.wB[1].haveWeapon);
        Assert.Equal(2, changer.playerweapon.GetComponent<PlayerWeapons>().firstWeapon);
    }

    [Fact]
    public void RightHandReachesItsOwnTarget()
    {
        SetHandIk hands = null;
        Load(() =>
        {
            hands = Go().AddComponent<Animator>().gameObject.AddComponent<SetHandIk>();
            hands.ikActive = true;
            hands.rightHandObj = Go("", true, null, new Vector3(1, 2, 3)).transform;
        });
        Animator animator = hands.GetComponent<Animator>();
        // While ikActive is true, the right-hand IK goal takes the target's position at full
        // weight.
        Assert.Equal("(1.0, 2.0, 3.0)", animator.GetIKPosition(AvatarIKGoal.RightHand).ToString());
        Assert.Equal(1f, animator.GetIKPositionWeight(AvatarIKGoal.RightHand));
        // Clearing ikActive sets the weight to 0 on the next frame.
        hands.ikActive = false;
        Engine.Frame();
        Assert.Equal(0f, animator.GetIKPositionWeight(AvatarIKGoal.RightHand));
    }

    [Theory]
    [InlineData(1)]
    [InlineData(2)]
    public void SettingsSwitchJoystickAndRunButtonAndShowFirstLevelText(int level)
    {
        GameManager.Instance.CurrentLevel = level;
        SettingBtnScript settings = null;
        Load(() =>
        {
            settings = Add<SettingBtnScript>();
            settings.settingPanel = Go("", false);
            settings.joystickBtn = Go();
            settings.runBtn = Go("", false);
            settings.Text = Go("", false);
        });
        // The explanatory Text shows only on level 1, and both cases run.
        Assert.Equal(level == 1, settings.Text.activeSelf);
        settings.OnSettingBtn();
        Assert.True(settings.settingPanel.activeSelf);
        // The run button and joystick are exclusive, and choosing either one closes the panel.
        settings.OnActiveRun();
        Assert.True(settings.runBtn.activeSelf && !settings.joystickBtn.activeSelf && !settings.settingPanel.activeSelf);
        settings.OnActivejoyStick();
        Assert.True(settings.joystickBtn.activeSelf && !settings.runBtn.activeSelf);
    }

    [Fact]
    public void CameraShakesForFourSecondsThenRests()
    {
        StartShake shake = null;
        Transform camera = null;
        Load(() =>
        {
            shake = Add<StartShake>();
            camera = Add<CameraShaker>().transform;
        });
        shake.Camera_Shake();
        Engine.Run(1f);
        // Any offset from the origin shows the shake is running after one second.
        Assert.True(camera.position.magnitude > 0);
        // At 4.1 s in total, the shake is over and the camera is back at the origin.
        Engine.Run(3.1f);
        Assert.Equal("(0.0, 0.0, 0.0)", camera.position.ToString());
    }

    [Fact]
    public void ReloadButtonIsHiddenAtStart()
    {
        Reload_btn reload = null;
        Load(() => (reload = Add<Reload_btn>()).reload_btn = Go());
        // reload_btn starts active, so finding it inactive shows the script hid it on startup.
        Assert.False(reload.reload_btn.activeSelf);
    }
}
