/*
 * These tests drive the game through text commands given to Program.Run (tap, drag, back, wait,
 * attack, pause, orb, hit) and through Engine.Frame ticks. They then check scene objects,
 * PlayerPrefs, the listener volume and the log lines written to Console. Each test gets a new
 * instance whose constructor sends Console output to a buffer, resets the static flags that
 * scripts share, and calls Program.Start, so every test begins on the menu scene. Because that
 * setup changes static state, parallel test runs are turned off for the whole assembly.
 */
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// What each script does, driven through the host's commands and the stand-in's frames.
/// </summary>
public class GameTests
{
    /// <summary>
    /// Collects every line printed through Console, including the logged platform calls such as ad
    /// and URL requests, so tests can search it with Contains.
    /// </summary>
    readonly StringWriter output = new StringWriter();

    public GameTests()
    {
        // Console is redirected before Program.Start so that the log lines from menu startup, such
        // as ShowBanner, land in this test's buffer.
        Console.SetOut(output);
        // Static flags keep their values from one test to the next, so each one is put back to a
        // known starting state here.
        MainMenu.isQuit = MainMenu.isPlay = false;
        HeliInstantiate.isRotateTowardsPlayer = HeliGunController.isWait = OrbController.isFire = false;
        // HeliGunController.isFire starts true while every other flag starts false, and the gun
        // tests rely on that starting value.
        HeliGunController.isFire = true;
        Program.Start();
    }

    static MainMenu Menu()
    {
        // Find returns the menu only while the menu scene is loaded, and
        // MissionButtonLoadsTheBattle expects null here once level 1 is loaded.
        return GameObject.Find("Menu").GetComponent<MainMenu>();
    }

    static void Battle()
    {
        // A tap at (100, 400) hits the mission button, which loads level 1, as
        // MissionButtonLoadsTheBattle shows.
        Program.Run("tap 100 400");
    }

    static void Near(Quaternion expected, Quaternion actual)
    {
        // Compares the quaternions component by component within 1e-4, because frame updates add
        // float error; q and -q count as different here.
        Assert.Equal(new[] { expected.x, expected.y, expected.z, expected.w }, new[] { actual.x, actual.y, actual.z, actual.w }, (a, b) => Math.Abs(a - b) < 1e-4f);
    }

    [Fact]
    public void MenuStartShowsBannerSetsPreferencesAndLoadsArt()
    {
        Assert.Contains("AdsManager.ShowBanner", output.ToString());
        Assert.Equal("True", PlayerPrefs.GetString("MusicOn"));
        Assert.Equal("True", PlayerPrefs.GetString("SoundOn"));
        Assert.Equal(1, AudioListener.volume);
        var menu = Menu();
        Assert.Equal("missionbtnsel", menu.missionBtn.hover.background.name);
        Assert.Equal("exitpre", menu.texNo.active.background.name);
        Assert.Equal("texTitle", menu.texTitle.name);
        Assert.Equal("texQuit", menu.texBGQuit.name);
    }

    [Fact]
    public void MenuStartKeepsFalsePreferencesAndMutes()
    {
        PlayerPrefs.SetString("MusicOn", "False");
        PlayerPrefs.SetString("SoundOn", "False");
        // Reloading level 0 makes the menu start again and read the preferences just set to
        // "False"; the 0.04 wait lets frames run so startup can finish.
        Application.LoadLevel(0);
        Program.Run("wait 0.04");
        Assert.Equal("False", PlayerPrefs.GetString("MusicOn"));
        Assert.Equal("False", PlayerPrefs.GetString("SoundOn"));
        Assert.Equal(0, AudioListener.volume);
        Assert.False(Program.menuAudio.activeSelf);
    }

    [Fact]
    public void MusicButtonFlipsMusicAndMenuAudio()
    {
        // A tap at (100, 580) hits the music button, so a second tap sets both values back.
        Program.Run("tap 100 580");
        Assert.Equal("False", PlayerPrefs.GetString("MusicOn"));
        Assert.False(Program.menuAudio.activeSelf);
        Program.Run("tap 100 580");
        Assert.Equal("True", PlayerPrefs.GetString("MusicOn"));
        Assert.True(Program.menuAudio.activeSelf);
    }

    [Fact]
    public void SoundButtonFlipsSoundAndVolume()
    {
        // A tap at (1700, 900) hits the sound button, which switches AudioListener.volume between
        // 0 and 1.
        Program.Run("tap 1700 900");
        Assert.Equal("False", PlayerPrefs.GetString("SoundOn"));
        Assert.Equal(0, AudioListener.volume);
        Program.Run("tap 1700 900");
        Assert.Equal("True", PlayerPrefs.GetString("SoundOn"));
        Assert.Equal(1, AudioListener.volume);
    }

    [Fact]
    public void MissionButtonLoadsTheBattle()
    {
        Battle();
        // The calls must be logged in this exact order, and removing "\r" lets the "\n" separators
        // match on any platform.
        Assert.Contains("AdsManager.HideBanner\nAdsManager.ShowAdmobInterstitial\nHandheld.SetActivityIndicatorStyle Large\n"
            + "Handheld.StartActivityIndicator\nApplication.LoadLevel 1", output.ToString().Replace("\r", ""));
        Assert.Equal(1, Application.loadedLevel);
        Assert.True(MainMenu.isPlay);
        Assert.Null(GameObject.Find("Menu"));
        Assert.Equal(1000, Program.playerProperties.playerHealth);
    }

    [Fact]
    public void MoreAppsAndRateButtonsOpenStorePages()
    {
        // Taps at (100, 750) and (100, 900) each log one Application.OpenURL line, which is the
        // only effect checked.
        Program.Run("tap 100 750");
        Assert.Contains("Application.OpenURL https://play.google.com/store/apps/developer?id=Sample+Studio", output.ToString());
        Program.Run("tap 100 900");
        Assert.Contains("Application.OpenURL https://play.google.com/store/apps/details?id=com.example.heli.forest.base.camp.attack", output.ToString());
    }

    [Fact]
    public void BackTogglesTheQuitDialog()
    {
        Program.Run("back");
        Assert.True(MainMenu.isQuit);
        // While the quit dialog is open, the music tap has no effect, so MusicOn stays "True".
        Program.Run("tap 100 580");
        Assert.Equal("True", PlayerPrefs.GetString("MusicOn"));
        // A tap at (1100, 700) closes the dialog, two presses of back open it and close it again,
        // and a tap at (600, 700) sets Engine.quit.
        Program.Run("tap 1100 700");
        Assert.False(MainMenu.isQuit);
        Program.Run("back");
        Program.Run("back");
        Assert.False(MainMenu.isQuit);
        Program.Run("back");
        Program.Run("tap 600 700");
        Assert.True(Engine.quit);
    }

    [Fact]
    public void HeliGunFiresTheBulletWhileAttacking()
    {
        Battle();
        // Sound is turned off after the battle loads, so the gun's sound object must stay inactive
        // while the flash shows.
        PlayerPrefs.SetString("SoundOn", "False");
        var fan = Program.heli.transform.Find("TopFan");
        var flash = Program.heli.transform.Find("Gun/muzzleFlash").gameObject;
        var before = fan.rotation;
        Program.Run("attack on");
        // The fan's expected rotation is its starting rotation followed by a turn of 1000 * 2 *
        // Program.dt degrees about the forward axis.
        Near(before * Quaternion.AngleAxis(1000 * 2 * Program.dt, Vector3.forward), fan.rotation);
        Assert.True(flash.activeSelf);
        Assert.False(flash.transform.Find("HeliGunSound").gameObject.activeSelf);
        var shot = Program.gunBullet;
        Assert.True(shot.activeSelf);
        Assert.Equal(0, shot.rigidbody.velocity.x, 3);
        Assert.Equal(-1000, shot.rigidbody.velocity.z, 3);
        // Comparing the text forms only checks that the bullet has been turned away from identity.
        Assert.NotEqual(Quaternion.identity.ToString(), shot.transform.rotation.ToString());
        Program.Run("attack off");
        Assert.False(flash.activeSelf);
    }

    [Fact]
    public void HeliGunFiresAgainAfterEachShot()
    {
        Battle();
        Program.Run("attack on");
        // The count starts at 1 because "attack on" has already made the bullet active.
        var shots = 1;
        var wasActive = true;
        for (var i = 0; i < 225; i++)
        {
            // Over 225 frames, each change of the bullet from hidden to active counts as one new
            // shot.
            Engine.Frame(Program.dt);
            if (!Program.gunBullet.activeSelf)
            {
                // Whenever the bullet is hidden, it must be back at its reset point (0, 15, 100).
                Assert.Equal("(0.00, 15.00, 100.00)", Program.gunBullet.transform.position.ToString());
            }
            shots += Program.gunBullet.activeSelf && !wasActive ? 1 : 0;
            wasActive = Program.gunBullet.activeSelf;
        }
        Assert.Equal(3, shots);
    }

    [Fact]
    public void HeliMainWingSpinGunFollowsAttackSoundAndPause()
    {
        Battle();
        var flash = Program.heli2.transform.Find("Gun/muzzleFlash").gameObject;
        var sound = Program.heli2.transform.Find("Gun/HeliGunSound").gameObject;
        Program.Run("attack on");
        Assert.True(flash.activeSelf);
        Assert.True(sound.activeSelf);
        Program.Run("wait 1.5");
        Assert.True(flash.activeSelf);
        Program.Run("pause on");
        Assert.False(sound.activeSelf);
        Program.Run("pause off");
        Assert.True(sound.activeSelf);
        // Turning SoundOn off takes effect within one 0.02 s frame, with no new "attack on"
        // needed.
        PlayerPrefs.SetString("SoundOn", "False");
        Program.Run("wait 0.02");
        Assert.False(sound.activeSelf);
        Program.Run("attack off");
        Assert.False(flash.activeSelf);
    }

    [Fact]
    public void DragTurnsThePlayerInsideTheAreaUnlessPaused()
    {
        Battle();
        Assert.True(Program.player.rigidbody.freezeRotation);
        Program.Run("drag 500 500 40 100");
        // The expected result is a 20° turn about the up axis followed by a 20° turn about -right.
        var turned = Quaternion.AngleAxis(20, Vector3.up) * Quaternion.AngleAxis(20, -Vector3.right);
        Near(turned, Program.player.transform.rotation);
        // A drag that starts at x = 1700 is outside the turn area, and a drag while paused is
        // ignored, so the single check below covers both cases.
        Program.Run("drag 1700 500 40 10");
        Program.Run("pause on");
        Program.Run("drag 500 500 40 10");
        Near(turned, Program.player.transform.rotation);
    }

    [Fact]
    public void DragTurnsOnlyTheChosenAxis()
    {
        Battle();
        var look = Program.player.GetComponent<MouseLock>();
        look.axes = RotationAxes.MouseX;
        Program.Run("drag 500 500 40 10");
        Near(Quaternion.AngleAxis(20, Vector3.up), Program.player.transform.rotation);
        look.axes = RotationAxes.MouseY;
        Program.Run("drag 500 500 40 10");
        // The expected rotation has no yaw, so the earlier MouseX turn does not carry over into
        // the MouseY result.
        Near(Quaternion.AngleAxis(-5, Vector3.right), Program.player.transform.rotation);
    }

    [Fact]
    public void ClampAngleWrapsOnceThenClamps()
    {
        var look = new GameObject("Look").AddComponent<MouseLock>();
        // 370 is above 360, so it wraps once to 10; -365 wraps to -5; 30 needs no wrap and is
        // clamped to 20.
        Assert.Equal(10, look.ClampAngle(370, -360, 360));
        Assert.Equal(-5, look.ClampAngle(-365, -360, 360));
        Assert.Equal(20, look.ClampAngle(30, -20, 20));
    }

    [Fact]
    public void PlayerPropertiesStartDrainResetAndSave()
    {
        Battle();
        var player = Program.playerProperties;
        Assert.Equal((30, 0, 0, 1000f), (player.playerAmmos, player.playerArmorPower, player.playerGernadesHave, player.playerHealth));
        Program.Run("orb on");
        // "orb on" takes health from 1000 down to -1000.
        Assert.Equal(-1000, player.playerHealth);
        player.resetPlayerProperties();
        Assert.Equal((30, 0, 0, 1000f), (player.playerAmmos, player.playerArmorPower, player.playerGernadesHave, player.playerHealth));
        player.savePlayerProperties();
        Assert.Contains("savePlayerProperties", output.ToString());
    }

    [Fact]
    public void BulletHitHidesTargetsAndLeavesAnExplosion()
    {
        Battle();
        // The hit hides both the crate and the hit target, and it creates "Explosion(Clone)" at
        // the bullet's position.
        Program.Run("hit Crate");
        Assert.False(Program.crate.activeSelf);
        Assert.False(Program.hitTarget.activeSelf);
        var explosion = GameObject.Find("Explosion(Clone)");
        Assert.Equal(Program.gunBullet.transform.position.ToString(), explosion.transform.position.ToString());
        // The explosion still exists after 2.9 s and is gone by 3.0 s; a destroyed Unity object
        // converts to false.
        Program.Run("wait 2.9");
        Assert.True(explosion);
        Program.Run("wait 0.1");
        Assert.False(explosion);
    }
}
