/*
 * Tests cars following routes, their pauses for players and accidents, the crown that tracks a
 * hole, joystick-driven player movement and looping UI effects. Each test boots the game, drives
 * time and triggers through Run scripts, and then checks transforms, colliders and rigidbodies at
 * chosen moments.
 */
using DG.Tweening;
using UnityEngine;
using Xunit;

public class WorldTests : Game
{
    [Fact]
    public void RouteZeroCarLoopsAtOnce()
    {
        // Car "0" moves at once: after one second physics is on and x is 9–10; after 2.5 seconds x
        // is 4–5 and it faces 90 degrees.
        Start();
        var car = Find("0").GetComponent<Car>();
        Run("wait 1");
        Assert.True(car.unit.boxCollider.enabled);
        Assert.False(car.unit.rigidbody.isKinematic);
        Assert.InRange(car.transform.position.x, 9f, 10f);
        Run("wait 1.5");
        Assert.InRange(car.transform.position.x, 4f, 5f);
        Assert.Equal(90f, car.transform.eulerAngles.y, 1);
    }

    [Fact]
    public void OtherCarsWaitForTheRoundThenHandOverToPhysics()
    {
        // Car "1" stays at x 0 until Play starts the round, and two seconds later sits at x 20
        // with every constraint released.
        Start(RuntimePlatform.WindowsEditor);
        var car = Find("1").GetComponent<Car>();
        Run("wait 3");
        Assert.Equal(0f, car.transform.position.x);
        Play();
        Run("wait 2");
        Assert.Equal(20f, car.transform.position.x);
        Assert.Equal(RigidbodyConstraints.None, car.unit.rigidbody.constraints);
        Assert.True(car.unit.boxCollider.enabled);
    }

    [Fact]
    public void AirCarOnMapOneTurnsAround()
    {
        Start(RuntimePlatform.WindowsEditor, () => PlayerPrefs.SetInt("mapIndexSelect", 1));
        var car = Find("1").GetComponent<Car>();
        // From waypoint 3 on map 1 the air car's collider is off at 1.5 seconds, then back on and
        // non-kinematic a second later, facing 180 degrees.
        car.waypointIndex = 3;
        car.isAir = true;
        Play();
        Run("wait 1.5");
        Assert.False(car.unit.boxCollider.enabled);
        Run("wait 1");
        Assert.True(car.unit.boxCollider.enabled);
        Assert.False(car.unit.rigidbody.isKinematic);
        Assert.Equal(180f, car.transform.eulerAngles.y, 1);
    }

    [Fact]
    public void CarPausesForPlayersAndAccidents()
    {
        Start();
        // While a player is inside trigger 0 the car holds its x, and it moves again after the
        // exit.
        Run("wait 0.5", "enter 0 player");
        var car = Find("0").transform;
        var x = car.position.x;
        Run("wait 1");
        Assert.Equal(x, car.position.x);
        Run("exit 0 player", "wait 0.5");
        Assert.True(car.position.x > x);

        // An accident entered and then left still holds the car for at least 0.4 seconds; it moves
        // again by 0.9.
        Run("enter accident0 1");
        x = car.position.x;
        Run("exit accident0 1", "wait 0.4");
        Assert.Equal(x, car.position.x);
        Run("wait 0.5");
        Assert.True(car.position.x > x);

        // Placed at y -2, the car does not stop for a player entering, so x leaves 0.
        car.position = new Vector3(0, -2, 0);
        Run("enter 0 player", "wait 0.2");
        Assert.NotEqual(0f, car.position.x);
    }

    [Fact]
    public void CrownFollowsItsHole()
    {
        Start();
        var crown = Get<CrownTrack>().transform;
        // A hole scaled 2 at 5,0,7 gives the crown scale 4.6, height 3.6 and x 5; once
        // playerUniqID is 1, moving the hole no longer moves it.
        Run("set Hole transform.localScale 2,2,2", "set Hole transform.position 5,0,7", "wait 0.5");
        Assert.Equal(4.6f, crown.localScale.x, 3);
        Assert.Equal(3.6f, crown.position.y, 2);
        Assert.Equal(5f, crown.position.x, 2);
        Run("set CrownTrack playerUniqID 1", "set Hole transform.position 9,0,9", "wait 0.5");
        Assert.Equal(5f, crown.position.x, 2);
    }

    [Fact]
    public void PlayerEnablesUnitsAndMovesOnTheStick()
    {
        Start();
        // Entering unit1 enables its Unit and sets its layer to LayerOnEnter.
        Run("set Move_02 LayerOnEnter 8", "enter player unit1");
        var unit = Find("unit1");
        Assert.True(unit.GetComponent<Unit>().enabled);
        Assert.Equal(8, unit.layer);

        var player = Get<Move_02>().transform;
        // After one second of stick input 0,1 and one second at rest, the player is at x -10 to
        // -9.6 and z 0.2, facing 270 degrees, with the main camera offset by 10,10,0.
        Run("set control_joystick direction 0,1", "wait 1", "set control_joystick direction 0,0", "wait 1");
        var moved = player.position;
        Assert.InRange(moved.x, -10f, -9.6f);
        Assert.Equal(0.2f, moved.z, 3);
        Assert.Equal(moved + new Vector3(10, 10, 0), Camera.main.transform.position);
        Assert.Equal(270f, player.eulerAngles.y, 1);
    }

    [Fact]
    public void UiEffectsRun()
    {
        Start();
        var star = Get<StarUIEfect>().transform;
        // The star's scale changes within 0.1 seconds and is back to 1 by 0.6.
        Run("call StarUIEfect starAnim", "wait 0.1");
        Assert.NotEqual(1f, star.localScale.x);
        Run("wait 0.5");
        Assert.Equal(1f, star.localScale.x, 3);

        var rotate = Get<UIRotate>();
        Run("wait 0.3");
        var angle = rotate.transform.localEulerAngles.y;
        Assert.NotEqual(0f, angle);
        // The rotation holds while the object is inactive and resumes once it is reactivated.
        rotate.gameObject.SetActive(false);
        Run("wait 0.5");
        Assert.Equal(angle, rotate.transform.localEulerAngles.y);
        rotate.gameObject.SetActive(true);
        Run("wait 2");
        Assert.NotEqual(angle, rotate.transform.localEulerAngles.y);

        var scale = Get<UIScale>().transform;
        Run("wait 5.5");
        Assert.NotEqual(1f, scale.localScale.x);
    }
}
