/*
 * Tests of the scenes outside the menu: the gravity prototype's jump, movement and rotation, the
 * screen after the last level, and the inventory demo's equip, swap and model handling.
 */
using UnityEngine;
using Xunit;

public class OtherSceneTests : GameTest
{
	[Fact]
	public void Job29_GravityPrototypeJumpsOnceInTheAirAndMovesWhenNothingIsAhead()
	{
		Run("load GravityPrototype", "key Z");
		var body = Find("Body");
		Assert.Equal(new Vector2(0, 10), body.GetComponent<Rigidbody2D>().velocity);
		body.transform.position = new Vector3(0, 4, 0);
		body.GetComponent<Rigidbody2D>().velocity = new Vector2(1, -3);
		// In the air the jump keeps horizontal speed 1 and replaces the vertical speed with 10. A
		// second Z before landing leaves the zeroed velocity untouched.
		Run("wait 0.1", "key Z");
		Assert.Equal(new Vector2(1, 10), body.GetComponent<Rigidbody2D>().velocity);
		body.GetComponent<Rigidbody2D>().velocity = Vector2.zero;
		Run("key Z");
		Assert.Equal(Vector2.zero, body.GetComponent<Rigidbody2D>().velocity);

		body.transform.position = new Vector3(0, 0.5f, 0);
		// At this height something lies to the left, so pushing left does not move the body, while
		// pushing right moves it more than 1 unit in 0.2 seconds.
		Run("axis Horizontal -1", "wait 0.2");
		Assert.Equal(0f, body.transform.position.x);
		Run("axis Horizontal 1", "wait 0.2");
		Assert.True(body.transform.position.x > 1f);
	}

	[Fact]
	public void GravityPrototypeRotationEasesToTheSurfaceBelow()
	{
		Run("load GravityPrototype");
		var body = Find("Body").transform;
		body.rotation = Quaternion.Euler(0, 0, 30);
		Run("wait 1");
		Near(0f, body.eulerAngles.z, 0.5f);
		Assert.True(body.GetComponent<MyGravityController>().isGrounded);
		// Unity logs this warning when a rotation is built from a zero direction.
		Assert.DoesNotContain("viewing vector is zero", log.ToString());
	}

	[Fact]
	public void Job30_FinishedGameGoesBackToTheMenu()
	{
		Start("36");
		Run("send GameManager GoToNextLevel", "wait 0.6");
		Assert.NotNull(Find("FinishedGame"));
		Run("send MainMenuButton OnClick");
		Assert.Equal("MainMenu", Application.loadedLevelName);
	}

	[Fact]
	public void Job31_InventoryEquipsShowsAndSwapsItems()
	{
		Run("load Inventory");
		var equipment = Get<InvEquipment>("Character");
		Assert.Equal("Helmet", equipment.GetItem(InvBaseItem.Slot.Head).baseItem.name);
		Assert.Equal("Sword", equipment.GetItem(InvBaseItem.Slot.Weapon).baseItem.name);
		Assert.Contains("Can't resolve the item ID of 7", log.ToString());
		Assert.Equal(Find("WeaponPoint").transform, Find("SwordModel(Clone)").transform.parent);

		// Array.Clone gives a shallow copy, so IndexOf finds the old item objects and any new item
		// stands out.
		var before = (InvGameItem[])equipment.items.Clone();
		Run("send EquipRandomButton OnClick");
		Assert.Contains(equipment.items, i => i != null && System.Array.IndexOf(before, i) < 0 && InvDatabase.list[0].items.Contains(i.baseItem));

		Run("send WeaponSlot OnClick", "send StorageSlot OnClick");
		Assert.Null(equipment.GetItem(InvBaseItem.Slot.Weapon));
		Assert.Equal("Sword", Get<UIItemStorage>("Storage").GetItem(0).baseItem.name);
		Run("wait 0.1");
		// A destroyed Unity object converts to false, so this checks that the sword model is gone
		// after the frame wait.
		Assert.False(Find("SwordModel(Clone)"));
	}
}
