/*
 * Tests the player's running, jumping, wall sliding and wall jumping, death and restart, messages
 * and heads in Level00. In the expected velocities, 9.81 * 5 * 0.02, about 0.981, is the gravity
 * of one frame.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayerTests : GameTest {
	/// <summary>
	/// Looked up on each read, since death destroys the player and the restart makes a new one.
	/// </summary>
	static Rigidbody2D Body { get { return Find("Player").rigidbody2D; } }
	static Vector3 Position { get { return Find("Player").transform.position; } }

	[Fact]
	public void RunsAtTwelveAtMostAndTurnsToFaceTheWayItMoves() {
		Start("Level00");
		Assert.Equal(new Vector3(0, 0.5f, 0), Find("SpawnPoint").transform.position);
		Play(10, "right");
		Assert.Equal(12f, Body.velocity.x);
		Assert.True(Player.facingRight);
		Play(10, "left");
		Assert.False(Player.facingRight);
		Assert.Equal(-1f, Find("Player").transform.localScale.x);
	}

	[Fact]
	public void JumpsAtEighteenAndReleasingJumpCutsTheRiseToAThird() {
		Start("Level00");
		Play(5);
		Play(1, "jump");
		Assert.Equal(18f, Body.velocity.y);
		Play(3, "jump");
		float rising = Body.velocity.y;
		Play(1);
		// That frame's gravity comes off before the cut: with rising at 15, (15 - 0.981) / 3 ≈
		// 4.67.
		Assert.Equal((rising - 9.81f * 5 * 0.02f) / 3, Body.velocity.y, 3);
		Play(60);
		Assert.Equal(0.5f, Position.y, 2);
	}

	[Fact]
	public void SlidesDownAWallSixPercentSlowerEachStepAndAtMostFifteenDown() {
		Start("Level00");
		Play(70, "left");
		// Seventy frames of left leave the player against the left wall at -11.6; it is then
		// lifted to 19.5 to fall beside the wall.
		Assert.Equal(-11.6f, Position.x, 3);
		Find("Player").transform.position = new Vector3(-11.6f, 19.5f, 0);
		Play(10);
		Assert.True(Player.wallSlide);
		float before = Body.velocity.y;
		Play(1);
		Assert.Equal(0.94f * before - 9.81f * 5 * 0.02f, Body.velocity.y, 3);
		Play(55);
		Assert.True(Player.wallSlide);
		// The -15 cap is applied before the frame's gravity, so the value read is about -15.981.
		Assert.Equal(-15f - 9.81f * 5 * 0.02f, Body.velocity.y, 3);
	}

	[Fact]
	public void LeavesAWallAfterTenStepsPushingAwayAndWallJumpsAwayFromIt() {
		Start("Level00");
		Play(70, "left");
		Play(1, "left", "jump");
		Play(2, "left");
		Play(9, "right");
		// Nine frames of pushing right still hold it at the wall; it leaves on the tenth.
		Assert.Equal(-11.6f, Position.x, 3);
		Play(1, "right");
		Assert.True(Body.velocity.x > 0);

		Play(60, "left");
		Play(1, "left", "jump");
		Play(2, "left");
		Play(1, "jump");
		// With no direction held, the wall jump throws it away from the left wall at 18 * 1.75 =
		// 31.5; a frame later x is back at the run cap of 12.
		Assert.Equal(18f * 1.75f, Body.velocity.x);
		Assert.Equal(18f, Body.velocity.y);
		Play(1, "jump");
		Assert.Equal(12f, Body.velocity.x);
	}

	[Fact]
	public void DeathThrowsGibsTellsTheCameraAndTheLevelRestarts() {
		Start("Level00");
		Assert.True(PlayUntil(() => Find("Player") == null, 100, "right"));
		Assert.True(Printed("play die"));
		Assert.Equal(20, Count("Gib(Clone)"));
		Assert.Equal(1, Count("FadeOut(Clone)"));
		Play(24);
		// The only load so far is the one Start made; the restart load comes 25 frames after the
		// death.
		Assert.Single(Engine.log.Where(line => line.Contains("load level Level00")));
		Play(1);
		Assert.Equal(2, Engine.log.Count(line => line.Contains("load level Level00")));
		Assert.NotNull(Find("Player"));
	}

	[Fact]
	public void AddHitPointAndKillMessages() {
		Start("Level00");
		Play(1);
		Find("Player").SendMessage("AddHitPoint");
		Play(1);
		Assert.Equal(2, Player.hitPoints);
		Find("Player").SendMessage("Kill");
		Play(1);
		Assert.True(Find("Player") == null);
	}

	[Fact]
	public void SkullHeadSavesTheHitPoint() {
		PlayerPrefs.SetInt("BestCollectedItems", 50);
		Start("Level00", "HeadSkull");
		Play(50, "right");
		Assert.True(Find("Spikes").transform.position.x < Position.x);
		Assert.Equal(1, Player.hitPoints);
	}

	[Fact]
	public void HeadButtIsUsedUpAndDestroysTheEnemy() {
		Start("Level00", "HeadButt");
		Assert.True(PlayUntil(() => Find("Spikes") == null, 100, "right"));
		Assert.True(Printed("play fart"));
		Assert.Equal(1, Count("FartGib(Clone)"));
		Play(1);
		// The head leaves the socket one frame after the hit.
		Assert.True(Find("Player/HeadSocket/HeadButt") == null);
	}

	[Fact]
	public void HeadSocketFollowsThePlayerAtItsOffset() {
		Start("Level00");
		Play(20, "right");
		Play(5, "left");
		Vector3 head = Find("Player/HeadSocket").transform.position;
		Assert.Equal(Position.x, head.x, 3);
		Assert.Equal(Position.y + 0.7f, head.y, 3);
		Assert.False(Printed("error"));
	}
}
