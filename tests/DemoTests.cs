/*
 * Covers the sample physics and input behaviours: a chunk breaking into pieces, the mouse gun, the
 * orbiting camera, painting on a texture and a free-flying camera. Input is scripted through
 * SetButton, SetAxis, SetKey, SetTouches and Press before each step. The assertions then read back
 * Rigidbody state, transforms or texture pixels. An input set once stays in effect across later
 * steps until it is changed, and several checks rely on that.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class DemoTests : Scene
{
    [Fact]
    public void DestructionTakesImpactAndSpinAndBreaksIntoMovingPieces()
    {
        DestructionManagerCSharp chunk = Add<DestructionManagerCSharp>("Chunk");
        Rigidbody body = chunk.gameObject.AddComponent<Rigidbody>();
        chunk.replacer = Host.Prefab("piece");
        chunk.replacer.AddComponent<Rigidbody>();
        // Two children at x = 1 and x = −1 mark where the pieces will appear, as the piece
        // positions checked at the end show.
        foreach (float x in new[] { 1f, -1f }) Add<Transform>("part", x, 0).transform.parent = chunk.transform;
        Frames(1);
        Rigidbody heavy = Add<Rigidbody>("heavy");
        heavy.mass = 2;
        // Two hits, one from a mass-2 body and one from a plain collider with no Rigidbody, must
        // together leave health at 55.
        chunk.SendMessage("OnCollisionEnter", new Collision { collider = heavy.gameObject.AddComponent<BoxCollider>(), relativeVelocity = new Vector3(10, 0, 0) });
        chunk.SendMessage("OnCollisionEnter", new Collision { collider = Add<BoxCollider>("wall"), relativeVelocity = new Vector3(0, 10, 0) });
        Assert.Equal(55, chunk.health);
        body.angularVelocity = new Vector3(0, 0, 9);
        // A spin of 9 around z costs no health over three frames, while a spin of 40 does and
        // brings health down to 49.
        Frames(3);
        Assert.Equal(55, chunk.health);
        body.angularVelocity = new Vector3(0, 0, 40);
        body.velocity = new Vector3(1, 0, 0);
        Frames(3);
        Assert.Equal(49, chunk.health);
        // Dropping health to 2 lets the next frames destroy the chunk and replace it with one
        // piece per child.
        chunk.health = 2;
        Frames(3);
        Rigidbody[] pieces = Object.FindObjectsOfType<Rigidbody>().Where(r => r.name == "piece(Clone)").OrderBy(r => r.transform.position.x).ToArray();
        Assert.True(chunk == null && pieces.Length == 2 && pieces[1].transform.position == new Vector3(1, 0, 0));
        // Each piece gets the body's velocity plus the point velocity from the spin. (0, 0, 40) ×
        // (1, 0, 0) = (0, 40, 0), so the right piece gets (1, 40, 0) and the left one (1, −40, 0).
        Near(new Vector3(1, 40, 0), pieces[1].velocity);
        Near(new Vector3(1, -40, 0), pieces[0].velocity);
        Near(new Vector3(0, 0, 0.8f), pieces[0].angularVelocity);
    }

    [Fact]
    public void GunPushesTheBodyUnderTheMouseWhileFireIsHeld()
    {
        GunCSharp gun = MainCamera().gameObject.AddComponent<GunCSharp>();
        Rigidbody box = Add<Rigidbody>("Box", 3, 3);
        box.gameObject.AddComponent<BoxCollider>();
        box.gameObject.AddComponent<RBSleepCSharp>();
        // RBSleepCSharp puts the body to sleep at once, and a mouse over it does nothing until
        // Fire1 is held.
        Assert.True(box.IsSleeping());
        Input.mousePosition = new Vector3(320, 330, 0);
        Frames(1);
        Assert.Equal(Vector3.zero, box.velocity);
        Input.SetButton("Fire1", true);
        Frames(1);
        Near(new Vector3(0, 0, 10), box.velocity);
        Near(new Vector3(3, -2, 0), box.angularVelocity);
        // Moved to depth 41, the box keeps velocity (0, 0, 10), so holding Fire1 adds no further
        // push there.
        box.transform.position = new Vector3(3, 3, 41);
        Frames(1);
        Near(new Vector3(0, 0, 10), box.velocity);
    }

    [Fact]
    public void MouseOrbitTurnsAroundTheTargetWithAltAndZoomsWithTheWheel()
    {
        MouseOrbitCSharp orbit = Add<MouseOrbitCSharp>("Camera");
        orbit.gameObject.AddComponent<Rigidbody>();
        orbit.target = Add<Transform>("Target", 1, 2);
        Input.SetAxis("Mouse X", 1);
        Input.SetAxis("Mouse Y", -10);
        Frames(1);
        // Without Alt the mouse axes are ignored and the camera stays at the origin, yet
        // freezeRotation is already set.
        Assert.True(orbit.rigidbody.freezeRotation && orbit.transform.position == new Vector3(0, 0, 0));
        Input.SetKey(KeyCode.LeftAlt, true);
        Frames(4);
        Near(new Vector3(80, 20, 0), orbit.transform.eulerAngles);
        // While Alt is held, the camera sits 10 units behind the target along its own rotation.
        Near(orbit.target.position + Quaternion.Euler(80, 20, 0) * new Vector3(0, 0, -10), orbit.transform.position);
        Input.SetKey(KeyCode.LeftAlt, false);
        Input.SetAxis("Mouse ScrollWheel", 0.5f);
        Frames(1);
        Near(new Vector3(80, 20, 0), orbit.transform.eulerAngles);
        // A wheel value of 0.5 pulls the camera in to 7.8 from the target without changing its
        // angles.
        Assert.Equal(7.8f, Vector3.Distance(orbit.target.position, orbit.transform.position), 3);
    }

    [Fact]
    public void DrawPaintsTheBrushColourWhereThePressMeetsTheSurface()
    {
        MainCamera();
        GameObject go = new GameObject("Board");
        // The object is kept inactive until the texture is assigned, because a component added to
        // an inactive object starts only when the object is activated.
        go.SetActive(false);
        go.AddComponent<MeshRenderer>();
        BackGroundLoadtexture board = go.AddComponent<BackGroundLoadtexture>();
        board.texture = new Texture2D(6, 6);
        go.SetActive(true);
        BoxCollider box = board.gameObject.AddComponent<BoxCollider>();
        // The collider spans 0 to 6 in x and y and is 0.1 thick, matching the 6 by 6 texture at
        // one unit per pixel.
        box.center = new Vector3(3, 3, 0);
        box.size = new Vector3(6, 6, 0.1f);
        board.gameObject.AddComponent<TexturePaint>();
        board.gameObject.AddComponent<Draw>();
        TexturePaintInfluenceActor actor = Add<TexturePaintInfluenceActor>("Actor");
        actor.colorDetails.color = new Color(1, 0, 0);
        actor.transform.parent = new GameObject("Brush") { tag = "Bresh" }.transform;
        Frames(1);
        Press(1.5f, 4.5f);
        Frames(1);
        Texture2D texture = board.texture;
        Assert.Same(texture, board.renderer.material.mainTexture);
        // The press at (1.5, 4.5) lands on pixel (1, 4). The brush moves to that point on the
        // front face, at z −0.05 (half the thickness), and points into the board.
        Near(new Vector3(1.5f, 4.5f, -0.05f), actor.transform.position);
        Near(new Vector3(0, 0, -1), actor.transform.up);
        Assert.Equal(new Color(1, 0, 0), texture.GetPixel(1, 4));
        // Only that one pixel has turned red.
        Assert.Equal(1, texture.GetPixels(0, 0, 6, 6).Count(c => c.r == 1));
        // A press at (7, 1) is off the board. A touch then paints pixel (4, 0), while a touch at x
        // 700 misses and leaves addColor false.
        Press(7, 1);
        Input.SetTouches(new Vector2(450, 50));
        Frames(1);
        Assert.Equal(new Color(1, 0, 0), texture.GetPixel(4, 0));
        Input.SetTouches(new Vector2(700, 50));
        Frames(1);
        Assert.True(texture.GetPixels(0, 0, 6, 6).Count(c => c.r == 1) == 2 && !actor.colorDetails.addColor);
    }

    [Fact]
    public void FreeCameraFliesOnlyAfterJumpAndEasesItsView()
    {
        // These flags are static, so they are set here rather than left over from another test.
        CameraFreeMovement.paint = true;
        CameraFreeMovement.rotate = false;
        Rigidbody body = Add<Rigidbody>("Camera");
        body.gameObject.AddComponent<CameraFreeMovement>();
        Input.SetAxis("Mouse X", 1);
        Input.SetAxis("Horizontal", 1);
        Frames(2);
        // Before Jump is held, the mouse and movement axes are ignored and gravity is off.
        Assert.True(!body.useGravity && body.velocity == Vector3.zero && body.transform.eulerAngles == Vector3.zero);
        Input.SetButton("Jump", true);
        Frames(2);
        Input.SetAxis("Mouse X", 0);
        Assert.Equal(20, body.velocity.magnitude, 3);
        // Holding Jump drives the body at speed 20 with drag 4000. It also starts easing the yaw
        // toward 10 degrees, which the yaw reaches within one second.
        Assert.Equal(4000, body.drag, 1);
        Assert.InRange(body.transform.eulerAngles.y, 0.1f, 9.9f);
        Host.Play(1);
        Assert.Equal(10, body.transform.eulerAngles.y, 2);
        Input.SetButton("Jump", false);
        Frames(1);
        Input.SetButton("Jump", true);
        Frames(1);
        Vector3 velocity = body.velocity;
        Frames(2);
        // Releasing Jump and pressing it again freezes the velocity and leaves paint set.
        Assert.True(CameraFreeMovement.paint && body.velocity == velocity);
    }
}
