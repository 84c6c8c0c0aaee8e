/*
 * Exercises the level gadgets that act on nuts: Shoot, Trampoline with its bumper variant and
 * SpringBase, PinBall, Scalar, Rotate and HandMove. A helper makes each nut a Nuts object with a
 * Rigidbody2D, so a gadget's push shows up as the nut's velocity. Contact delivers each contact
 * straight to the gadget's handler. Timing is stepped with Frames or Host.Play, so the tests fix
 * both the size of each push and when each animation switches.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class GadgetTests : Scene
{
    static Rigidbody2D Nut(float x = 0, float y = 0)
    {
        Nuts nut = Add<Nuts>("nut", x, y, "Nuts");
        // The velocity starts at zero, so any value read later is the gadget's push.
        return nut.gameObject.AddComponent<Rigidbody2D>();
    }

    [Fact]
    public void ShootPushesNutsItsWayOnTriggerAndAlongItsRightOnContact()
    {
        Shoot[] shoots = Enumerable.Range(0, 4).Select(i => Add<Shoot>("Shoot")).ToArray();
        // Casting 0 to 3 covers each enumDirection value. The expected pushes below are, in that
        // order, right, left, up and down, each at speed 1.
        for (int i = 0; i < 4; i++) shoots[i].Direstion = (Shoot.enumDirection)i;
        Frames(1);
        Vector2[] pushed = shoots.Select(s =>
        {
            Rigidbody2D nut = Nut();
            Contact(s, "OnTriggerEnter2D", nut);
            return nut.velocity;
        }).ToArray();
        Assert.Equal(new[] { new Vector2(1, 0), new Vector2(-1, 0), new Vector2(0, 1), new Vector2(0, -1) }, pushed);
        // Turned 90 degrees, the shoot's right axis points up, so a contact pushes along +y. The
        // enter and stay calls together leave speed 2 and reset the nut's rotation to identity.
        shoots[0].transform.rotation = Quaternion.Euler(0, 0, 90);
        Rigidbody2D spun = Nut();
        spun.transform.rotation = Quaternion.Euler(0, 0, 30);
        Contact(shoots[0], "OnCollisionEnter2D", spun);
        Contact(shoots[0], "OnCollisionStay2D", spun);
        Near(new Vector2(0, 2), spun.velocity);
        Assert.Equal(Quaternion.identity, spun.transform.rotation);
    }

    static Animation Child(Component parent, string name)
    {
        Animation animation = Add<Animation>(name);
        animation.transform.parent = parent.transform;
        return animation;
    }

    [Fact]
    public void TrampolineBouncesNutsAndReturnsToIdle()
    {
        Trampoline trampoline = Add<Trampoline>("Trampoline");
        Animation spring = Child(trampoline, "Spring");
        trampoline.xOffset = 50;
        trampoline.jumpVelocity = 100;
        trampoline.gameObject.AddComponent<AudioSource>().clip = new AudioClip { name = "touch" };
        Frames(1);
        // Idle has started by the end of the first frame.
        Assert.InRange(spring["Idle"].normalizedTime, 0, 1);
        Rigidbody2D nut = Nut();
        Contact(trampoline, "OnCollisionEnter2D", nut);
        // The rock has no Rigidbody2D, and its contact must be handled without error.
        Contact(trampoline, "OnCollisionEnter2D", Add<Transform>("rock"));
        // xOffset 50 and jumpVelocity 100 give the nut velocity (1, 2), keeping their 1 : 2 ratio.
        Near(new Vector2(1, 2), nut.velocity);
        Assert.True(spring.IsPlaying("Move"));
        // Move keeps playing through 3.9 seconds and has returned to Idle by 4.1.
        Host.Play(3.9f);
        Assert.True(spring.IsPlaying("Move"));
        Host.Play(0.2f);
        Assert.True(spring.IsPlaying("Idle"));
        trampoline.Activate();
        // Activate plays Touch along with the AudioSource clip, and Idle returns within 2.2
        // seconds.
        Assert.True(spring.IsPlaying("Touch") && trampoline.audio.isPlaying);
        Host.Play(2.2f);
        Assert.True(spring.IsPlaying("Idle"));
    }

    [Fact]
    public void BumperBoingsAndSpringBasePushesOnlyWhileMoving()
    {
        AudioSource music = Add<AudioSource>("Music");
        music.gameObject.AddComponent<MyAudioManager>();
        Trampoline bumper = Add<Trampoline>("Bumper");
        bumper.isBumper = true;
        bumper.boingClip = new AudioClip { name = "boing" };
        bumper.jumpVelocity = 100;
        Child(bumper, "Base");
        Animation arm = Child(bumper, "Arm");
        // SpringBase is linked to the bumper by hand through its trampoline field.
        SpringBase spring = Child(bumper, "Spring").gameObject.AddComponent<SpringBase>();
        spring.trampoline = bumper;
        Frames(1);
        // A bumper's arm plays Move at speed 2.
        Assert.Equal(2, arm["Move"].speed);
        Contact(bumper, "OnCollisionEnter2D", Nut());
        // The boing clip goes through the music object's MyAudioManager, so the last played clip
        // is checked there.
        Assert.True(arm.IsPlaying("Move") && music.played.Last().name == "boing");
        Rigidbody2D nut = Nut();
        Contact(spring, "OnCollisionEnter2D", nut);
        // While its animation is idle, the spring leaves the nut at rest. Once Move is cross-faded
        // in, the same contact pushes the nut to (0, 2).
        Assert.Equal(new Vector2(0, 0), nut.velocity);
        spring.animation.CrossFade("Move");
        Contact(spring, "OnCollisionEnter2D", nut);
        Near(new Vector2(0, 2), nut.velocity);
    }

    [Fact]
    public void PinBallPullsDownWithinMaxYAndLaunchesTheNutOnRelease()
    {
        MainCamera();
        PinBall pin = Add<PinBall>("Pin", 3, 3);
        pin.gameObject.AddComponent<BoxCollider>().size = new Vector3(1, 4, 1);
        pin.Power = 100;
        pin.maxY = 1.5f;
        Add<pinBall2dCollistion>("Tip").transform.parent = pin.transform;
        Rigidbody2D nut = Nut(3, 3.5f);
        // The tip reports the nut resting on it before any drag.
        Contact(pin.GetComponentInChildren<pinBall2dCollistion>(), "OnCollisionEnter2D", nut);
        Press(3, 3.5f);
        Frames(1);
        Assert.Equal(3, pin.transform.position.y);
        Press(3, 2);
        Frames(1);
        // Dragging to y 2 pulls the pin down to 2. Dragging further, to y 1, still leaves it at 2,
        // the lowest the pin goes with these settings.
        Assert.Equal(2, pin.transform.position.y, 4);
        Press(3, 1);
        Frames(1);
        Assert.Equal(2, pin.transform.position.y, 4);
        Input.SetMouse(false, Vector3.zero);
        Frames(1);
        // Releasing launches the nut at (0, 3). The pin stays down at first and springs back to 3
        // within 0.1 seconds.
        Near(new Vector2(0, 3), nut.velocity);
        Assert.Equal(2, pin.transform.position.y, 4);
        Host.Play(0.1f);
        Assert.Equal(3, pin.transform.position.y);
        Contact(pin.GetComponentInChildren<pinBall2dCollistion>(), "OnCollisionExit2D", nut);
        Press(3, 2);
        Frames(1);
        Input.SetMouse(false, Vector3.zero);
        Frames(1);
        Near(new Vector2(0, 3), nut.velocity);
    }

    [Fact]
    public void ScalarGrowsTheLastNutToItsSize()
    {
        Scalar scalar = Add<Scalar>("Scalar");
        scalar.ScaleSize = 2;
        Rigidbody2D first = Nut(), second = Nut();
        Contact(scalar, "OnTriggerEnter2D", first);
        Frames(1);
        Contact(scalar, "OnCollisionEnter2D", second);
        Frames(3);
        // The first nut stops at 1.2 once the second arrives, so only the latest nut keeps
        // growing.
        Near(new Vector3(1.2f, 1.2f, 1.2f), first.transform.localScale);
        Near(new Vector3(1.6f, 1.6f, 1.6f), second.transform.localScale);
        Frames(1);
        // The second nut is at 1.6 after three frames and exactly at ScaleSize one frame later.
        Assert.Equal(new Vector3(2, 2, 2), second.transform.localScale);
    }

    [Fact]
    public void RotateSpinsAndFlipsEveryInterval()
    {
        Rotate one = Add<Rotate>("One"), both = Add<Rotate>("Both");
        both.RoateBothWay = true;
        both.time = 0.09f;
        Frames(6);
        // one turns 60 degrees in six frames. both, with a 0.09 interval, reads 40 and then 30, so
        // it has reversed and is turning back.
        Assert.Equal(60, one.transform.eulerAngles.z, 3);
        Assert.Equal(40, both.transform.eulerAngles.z, 3);
        Frames(1);
        Assert.Equal(30, both.transform.eulerAngles.z, 3);
    }

    [Fact]
    public void HandSlidesDownSnapsBackTwiceAndGoes()
    {
        HandMove hand = Add<HandMove>("Hand", 1, 0);
        hand.Speed = 1;
        hand.Duration = 0.5f;
        Host.Play(0.3f);
        // With Speed 1 and Duration 0.5, the hand is between −0.3 and −0.2 after 0.3 seconds.
        // After 0.6 seconds it is back near the start, between −0.1 and −0.01.
        Assert.InRange(hand.transform.position.y, -0.3f, -0.2f);
        Host.Play(0.3f);
        Assert.InRange(hand.transform.position.y, -0.1f, -0.01f);
        Host.Play(0.4f);
        // The hand still exists at 1.0 seconds and is gone by 1.2.
        Assert.True(hand);
        Host.Play(0.2f);
        Assert.False(hand);
    }
}
