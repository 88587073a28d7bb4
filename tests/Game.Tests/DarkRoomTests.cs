/*
 * Checks VisibilityTrigger rooms under a BlackFog against where the player's hitboxes are: the
 * rooms show or hide their fog and wake or sleep their enemies. Dark asserts one room's fog state:
 * renderer enabled, sorting order 25, and z of 1 when dark or 3 when lit. The player is moved by
 * setting its position and stepping one frame before each check.
 */
using UnityEngine;
using Xunit;
using static HazardScene;

public class DarkRoomTests
{
    static void Dark(VisibilityTrigger room, bool dark)
    {
        SpriteRenderer fog = room.GetComponent<SpriteRenderer>();
        // Compared as one tuple so that a failure shows all three values together.
        Assert.Equal((dark, 25, dark ? 1f : 3f), (fog.enabled, fog.sortingOrder, room.transform.position.z));
    }

    [Fact]
    public void ARoomStaysDarkWithItsEnemiesAsleepUntilThePlayerIsInAndDarkensWhenHeHasLeftAllItsRooms()
    {
        Level();
        Health player = Hitbox(new Vector3(-10f, 0f, 0f));
        GameObject sit = Child(player, "SitHitbox");
        (sit.tag, sit.layer) = ("Player", PlayerLayer);
        Box(sit, 1f, 0.5f, false);
        GameObject[] enemies = { new GameObject("EnemyA"), new GameObject("EnemyB") };
        var fog = Scene.Make<BlackFog>("BlackFog", f =>
        {
            for (int i = 0; i < 2; i++)
            {
                // Rooms at x 0 and 4 with 5-wide boxes overlap in the middle; x 2.2 below is in
                // both.
                GameObject room = Child(f, "Room" + i, 4f * i);
                room.AddComponent<SpriteRenderer>();
                Box(room, 5f, 3f);
                room.AddComponent<VisibilityTrigger>().enemies = new[] { enemies[i] };
            }
        });
        VisibilityTrigger[] rooms = fog.GetComponentsInChildren<VisibilityTrigger>();
        Host.Frame();
        Assert.All(rooms, r => Dark(r, true));
        Assert.DoesNotContain(enemies, e => e.activeSelf);

        player.transform.position = Vector3.zero;
        Host.Frame();
        Assert.True(rooms[0].isPlayerInRoom && !rooms[1].isPlayerInRoom);
        // Every room lights up while he is in any one of them, not just the room he is in.
        Assert.All(rooms, r => Dark(r, false));
        Assert.All(enemies, e => Assert.True(e.activeSelf));

        sit.SetActive(false); // he stands up: one of his hitboxes is still in
        Host.Frame();
        Assert.True(rooms[0].isPlayerInRoom && enemies[0].activeSelf);

        // Enemy 0 is removed before he leaves room 0, so only enemy 1's sleep is checked at the
        // end.
        Object.Destroy(enemies[0]);
        player.transform.position = new Vector3(2.2f, 0f, 0f); // in both rooms, then in the second only
        Host.Frame();
        player.transform.position = new Vector3(5f, 0f, 0f);
        Host.Frame();
        Assert.True(!rooms[0].isPlayerInRoom && rooms[1].isPlayerInRoom && enemies[1].activeSelf);
        Assert.All(rooms, r => Dark(r, false));

        player.transform.position = new Vector3(10f, 0f, 0f);
        Host.Frame();
        Assert.All(rooms, r => Dark(r, true));
        Assert.False(enemies[1].activeSelf);
    }
}
