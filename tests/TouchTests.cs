/*
 * Feeds made-up touches and mouse positions to the touch-driven scripts, then checks rotations,
 * positions and visibility after frames or timed runs. Drag builds a one-finger horizontal move,
 * while Facing and Yaw reduce orientations to forward vectors that Near compares. The remaining
 * tests time the hint fade and the decal and explosion lifetimes, and check the player health fill
 * and the enemy bar's camera facing.
 */
using UnityEngine;
using UnityEngine.UI;
using Xunit;

public class TouchTests : Game
{
    /// <summary>
    /// A touch in the Moved phase whose delta has only the horizontal part x.
    /// </summary>
    static Touch Drag(float x) => new Touch { phase = TouchPhase.Moved, deltaPosition = new Vector2(x, 0f) };

    static Vector3 Facing(GameObject turned) => turned.transform.rotation * Vector3.forward;

    /// <summary>
    /// Forward vector after turning by the given degrees about the vertical axis; a positive angle
    /// turns it towards +x.
    /// </summary>
    static Vector3 Yaw(float degrees) => Quaternion.Euler(0f, degrees, 0f) * Vector3.forward;

    [Fact]
    public void HeldPreviewTurnsTheGunsByOneFingerDragsOnly()
    {
        Load("Menu");
        Find<menuScript>().OnPlayDown();
        Host.Frame();
        var preview = Find<TouchRotate>();
        // Before OnMouseDown, a drag must leave the preview unturned.
        Input.touches = new[] { Drag(10f) };
        Host.Frame();
        Near(Vector3.forward, Facing(preview.cube));

        // While held, a 10-unit drag turns the preview to -10 degrees of yaw; a two-finger drag,
        // and any drag after OnMouseUp, leave it there.
        preview.gameObject.SendMessage("OnMouseDown");
        Host.Frame();
        Near(Yaw(-10f), Facing(preview.cube));
        Input.touches = new[] { Drag(10f), Drag(10f) };
        Host.Frame();
        preview.gameObject.SendMessage("OnMouseUp");
        Input.touches = new[] { Drag(10f) };
        Host.Frame();
        Near(Yaw(-10f), Facing(preview.cube));
    }

    [Fact]
    public void JoystickMovesToThePressUnlessTheLookAreaIsHeldWhichTurnsTheCamera()
    {
        Load("Level1");
        var joystick = Find<moveUI>();
        var look = joystick.rotateScript;
        // A press moves the joystick's ring and knob to the mouse position and makes both images
        // visible.
        Input.mousePosition = new Vector3(120f, 80f, 0f);
        joystick.OnPressed();
        Near(new Vector3(120f, 80f, 0f), joystick.outerRing.transform.position);
        Near(new Vector3(120f, 80f, 0f), joystick.joyStick.transform.position);
        Assert.True(joystick.outerRing.GetComponent<Image>().enabled && joystick.joyStick.GetComponent<Image>().enabled);

        // While the look area is pressed, a press elsewhere leaves the ring in place; a 30-unit
        // drag turns the camera 30 degrees, and releasing keeps that turn.
        look.OnPressed();
        Input.mousePosition = new Vector3(300f, 300f, 0f);
        joystick.OnPressed();
        Near(new Vector3(120f, 80f, 0f), joystick.outerRing.transform.position);
        Input.touches = new[] { Drag(30f) };
        Host.Frame();
        Near(Yaw(30f), Facing(look.mainCamera));
        look.OnReleased();
        Host.Frame();
        Assert.False(look.pressed);
        Near(Yaw(30f), Facing(look.mainCamera));
    }

    [Fact]
    public void HealthBarFillHidesAtZeroOrBelowAndShowsAboveZero()
    {
        Load("Level1");
        var health = Find<playerHealth>();
        var fill = Find<playerUIController>().fillArea;
        // At -5 health the fill is hidden and at 30 it is shown again, each checked one frame
        // after OnPlayerHit.
        health.currentHealth = -5f;
        health.OnPlayerHit();
        Host.Frame();
        Assert.False(fill.activeSelf);
        health.currentHealth = 30f;
        health.OnPlayerHit();
        Host.Frame();
        Assert.True(fill.activeSelf);
    }

    [Fact]
    public void HintFadesOutFromTheSecondToTheFourthSecondThenTurnsOff()
    {
        Load("Level1");
        var hint = Find<reduceAlpha>().GetComponent<Image>();
        // Alpha is still full at 1.9 seconds, near half at 2.9 seconds, and the object is off by
        // 4.1 seconds.
        Host.Run(1.9f);
        Assert.Equal(1f, hint.canvasRenderer.GetAlpha());
        Host.Run(1f);
        Assert.InRange(hint.canvasRenderer.GetAlpha(), 0.4f, 0.6f);
        Host.Run(1.2f);
        Assert.False(hint.gameObject.activeSelf);
    }

    [Fact]
    public void DecalGoesAfterTenSecondsAndAnExplosionAfterOneAndAHalf()
    {
        Load("Level1");
        var decal = GameObject.Find("decal");
        var grenade = GameObject.FindGameObjectWithTag("Player").transform.Find("grenadeArm").GetComponent<grenadeThrow>().grenadePrefab;
        var explosion = Object.Instantiate(grenade.GetComponent<grenadeExplosion>().explosionPrefab, Vector3.zero, Quaternion.identity);
        // The explosion copy still exists at 1.45 seconds and is gone by 1.55; the decal, timed
        // from load, still exists at 9.85 seconds and is gone by 10.05.
        Host.Run(1.45f);
        Assert.True(explosion != null);
        Host.Run(0.1f);
        Assert.True(explosion == null);
        Host.Run(8.3f);
        Assert.True(decal != null);
        Host.Run(0.2f);
        Assert.True(decal == null);
    }

    [Fact]
    public void EnemyHealthBarGetsTheMainCameraAndTakesItsRotationEveryFrame()
    {
        Load("Level1");
        var camera = GameObject.FindGameObjectWithTag("MainCamera");
        var bar = Find<billBoard>();
        // On load the bar's canvas is given the main camera; after the camera turns, one frame
        // makes the bar's forward and up match the camera's.
        Assert.Same(camera.GetComponent<Camera>(), bar.GetComponent<Canvas>().worldCamera);
        camera.transform.Rotate(20f, 50f, 0f);
        Host.Frame();
        Near(Facing(camera), Facing(bar.gameObject));
        Near(camera.transform.rotation * Vector3.up, bar.transform.rotation * Vector3.up);
    }
}
