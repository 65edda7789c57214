/*
 * Covers three puzzle mechanics and a waypoint path. WellConstruction copies each child part of
 * the well into new pieces and shrinks itself before the level completes. Draggable and DropZone
 * move a UI piece with the pointer and either slide it home or fill the matching slot. PickObjects
 * and Ponit react differently in levels 1 and 3, and WayPoints collects its child transforms.
 */
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using UnityStandardAssets.Cameras;
using Xunit;
using static Scene;

public class PuzzleTests
{
    [Fact]
    public void WellIsRebuiltPieceByPieceThenTheLevelCompletes()
    {
        var level = Scene.Start(5);
        var w = Make("Builder").Add<WellConstruction>();
        w.isAllow = true;
        w.gameObject.AddComponent<MeshRenderer>();
        w.placingPrefab = Make("Piece");
        w.placingPrefab.AddComponent<MeshRenderer>();
        w.placingPrefab.AddComponent<MeshFilter>();
        var cam = Make("FreeCam");
        cam.AddComponent<FreeLookCam>();
        cam.AddComponent<ProtectCameraFromWallClip>();
        var blink = Make("Marker", tag: "Blinking");
        // Three parts under the well supply the positions and meshes the builder copies.
        var well = Trigger("Well", "Well");
        for (int i = 0; i < 3; i++)
        {
            var part = Make("Part" + i, well.transform);
            part.transform.position = new Vector3(i, 1, 0);
            part.AddComponent<MeshRenderer>().material = new Material();
            part.AddComponent<MeshFilter>().mesh = new Mesh();
        }
        Engine.Run(0.1f);
        // Entering the well untags it, hides the Blinking marker, and retargets the camera with a
        // closest distance of 40.
        w.OnTriggerEnter(well);
        Assert.Equal("Untagged", well.tag);
        Hidden(blink);
        Assert.Same(w.level5NewCamTarget.transform, cam.GetComponent<FreeLookCam>().Target);
        Assert.Equal(40, cam.GetComponent<ProtectCameraFromWallClip>().closestDistance);
        Engine.Run(1.6f);
        for (int i = 0; i < 3; i++)
        {
            // Copies are appended after the three originals, so child 3+i matches part i in
            // position and shares its mesh.
            var piece = well.transform.GetChild(3 + i);
            Assert.Equal(new Vector3(i, 1, 0), piece.position);
            Assert.Same(well.transform.GetChild(i).GetComponent<MeshFilter>().mesh, piece.GetComponent<MeshFilter>().mesh);
        }
        // After 1.6 s the builder's scale is 8/27, about 0.296, and the builder and the prefab are
        // hidden; the level completes within the next 3 s.
        Assert.Equal(8f / 27, w.transform.localScale.x, 0.001);
        Assert.False(w.GetComponent<MeshRenderer>().enabled || w.placingPrefab.activeSelf);
        Assert.False(level.Complete);
        Engine.Run(3);
        Assert.True(level.Complete);
    }

    [Fact]
    public void DraggedPieceSlidesBackOrFillsItsSlot()
    {
        var level = Scene.Start(10);
        var piece = new GameObject("Wheel", typeof(RectTransform));
        var image = piece.AddComponent<Image>();
        var drag = piece.AddComponent<Draggable>();
        drag.Sprite = new[] { piece };
        piece.transform.localPosition = new Vector3(10, 20, 0);
        var wrong = Make("WrongSlot").Add<DropZone>();
        var slot = Make("Slot").Add<DropZone>();
        slot.dragObj = piece;
        Engine.Run(0.1f);
        var pointer = new PointerEventData { position = new Vector2(100, 50), pointerDrag = piece };
        // Beginning a drag turns off raycastTarget, so the image no longer blocks raycasts to drop
        // zones; dragging sets the world position to the pointer.
        drag.OnBeginDrag(pointer);
        Assert.False(image.raycastTarget);
        pointer.position = new Vector2(300, 200);
        drag.OnDrag(pointer);
        Assert.Equal(new Vector3(300, 200, 0), piece.transform.position);
        // A zone whose dragObj is another object keeps its activeObject hidden. Ending the drag
        // then slides the piece back to its local start within 0.6 s and restores raycastTarget.
        wrong.OnDrop(pointer);
        drag.OnEndDrag(pointer);
        Hidden(wrong.activeObject);
        Engine.Run(0.6f);
        Assert.Equal(new Vector3(10, 20, 0), piece.transform.localPosition);
        Assert.True(image.raycastTarget);

        // The matching zone shows its activeObject, hides both the piece and itself, and reports
        // "100".
        slot.OnDrop(pointer);
        Shown(slot.activeObject);
        Hidden(piece, slot.gameObject);
        Assert.Equal("100", level.Text);
    }

    [Fact]
    public void LoadsAndPointsFollowTheirLevels()
    {
        // Ponit clears Assigned on start in both levels. Level 3 destroys the load after Final and
        // a Destroyer collision, while level 1 keeps it and reaches 100%.
        foreach (var number in new[] { 1, 3 })
        {
            var level = Scene.Start(number);
            var load = Make("Load").AddComponent<PickObjects>();
            var point = Make("Point").AddComponent<Ponit>();
            point.Assigned = true;
            Engine.Run(0.1f);
            Assert.False(point.Assigned);
            load.SendMessage("OnTriggerEnter", Trigger("Final"));
            load.SendMessage("OnCollisionEnter", new Collision(Make("Destroyer")));
            Engine.Run(2.1f);
            Assert.Equal(number == 3, load == null);
            Assert.Equal(number == 1 ? "100%" : "0%", level.Text);
        }
    }

    [Fact]
    public void WayPointsJoinChildPointsInOrder()
    {
        Scene.Start(9);
        var path = Make("Path").AddComponent<WayPoints>();
        var a = Make("A", path.transform).transform;
        var b = Make("B", path.transform).transform;
        var c = Make("C", b).transform;
        // OnDrawGizmos fills paht_objs depth first: c, a child of b, follows b, so grandchildren
        // are included.
        path.SendMessage("OnDrawGizmos");
        Assert.Equal(new[] { a, b, c }, path.paht_objs);
    }
}
