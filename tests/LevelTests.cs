/*
 * Checks the timed and random objects of Level00 by loading the scene, stepping it frame by frame
 * and reading positions, clone counts and the log. The frame counts match the 50 frames a second
 * that the test names imply: 1500 frames are thirty seconds, and 50 are one.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class LevelTests : GameTest {
	[Fact]
	public void MusicPlaysARandomClipEveryThirtyTo299Seconds() {
		Start("Level00");
		Play(1500);
		Assert.False(Printed("play tune"));
		// Frame 15000 ends second 300, so the tune must have started by then.
		Assert.True(PlayUntil(() => Printed("play tune"), 13500));
	}

	[Fact]
	public void OneOfTheCratesIsKept() {
		Start("Level00");
		Play(1);
		// Which crate stays rests on the seed 1 set for every test.
		Assert.Equal(1, new[] { "CrateA", "CrateB", "CrateC" }.Count(name => Find("Crates/" + name) != null));
	}

	[Fact]
	public void ChanceObjectIsKeptWithItsProbability() {
		Start("Level00");
		Find("Bonus").GetComponent<ProbabilityObject>().probability = 1;
		Play(1);
		Assert.NotNull(Find("Bonus"));
		Start("Level00");
		Find("Bonus").GetComponent<ProbabilityObject>().probability = 0;
		Play(1);
		Assert.Null(Find("Bonus"));
	}

	[Fact]
	public void WalkerWalksAtItsSpeedAndTurnsAtAWall() {
		Start("Level00");
		Transform walker = Find("Walker").transform;
		Play(50);
		Assert.Equal(20f, walker.position.x, 3);
		Assert.True(PlayUntil(() => walker.localScale.x < 0, 20));
		float turnedAt = walker.position.x;
		Play(50);
		Assert.Equal(turnedAt - 2, walker.position.x, 3);
	}

	[Fact]
	public void SpittersFireFromTheirMuzzleEveryIntervalAfterTheirOffset() {
		Start("Level00");
		Play(100);
		// No gas comes in the first 100 frames; the first comes on frame 101, the second on 201,
		// and the first rock on 176.
		Assert.Equal(0, Count("PoisonGas(Clone)"));
		Play(1);
		GameObject gas = Find("PoisonGas(Clone)");
		Assert.Equal(Find("GasSpitter/Muzzle").transform.position, gas.transform.position);
		Assert.Equal(-2f, gas.rigidbody2D.velocity.x);
		Assert.NotEqual(0f, gas.rigidbody2D.angularVelocity);
		Play(74);
		Assert.Equal(0, Count("Rock(Clone)"));
		Play(1);
		Assert.Equal(1, Count("Rock(Clone)"));
		Play(24);
		Assert.Equal(1, Count("PoisonGas(Clone)"));
		Play(1);
		Assert.Equal(2, Count("PoisonGas(Clone)"));
	}

	[Fact]
	public void ProjectileBurstsIntoFiveGibsOnImpact() {
		Start("Level00");
		Assert.True(PlayUntil(() => Count("Rock(Clone)") == 1, 200));
		Assert.True(PlayUntil(() => Count("Rock(Clone)") == 0, 100));
		Assert.Equal(5, Count("Gib(Clone)"));
		Play(12);
		// The gibs live through 12 frames after the one that made them and are gone on the 13th.
		Assert.Equal(5, Count("Gib(Clone)"));
		Play(1);
		Assert.Equal(0, Count("Gib(Clone)"));
	}

	[Fact]
	public void PoisonGasFadesOutOnTheGroundAndIsGoneAfterOneSecond() {
		Start("Level00");
		Assert.True(PlayUntil(() => Find("PoisonGas(Clone)") != null && Find("PoisonGas(Clone)").GetComponent<FadeOutAlphaObject>() != null, 500));
		GameObject gas = Find("PoisonGas(Clone)");
		Play(25);
		// 0.48 equals 1 - 26/50, a fade over 50 frames that has already run one frame when the
		// component is first seen.
		Assert.Equal(0.48f, gas.renderer.material.color.a, 3);
		Play(25);
		Assert.True(gas == null);
	}

	[Fact]
	public void TongueyOpensAfterItsIntervalForTwoSecondsAndTheTongueGrowsAtTenASecond() {
		Start("Level00");
		GameObject tongue = Find("Tonguey").transform.FindChild("tongue").gameObject;
		Play(150);
		Assert.False(tongue.activeSelf);
		Assert.True(PlayUntil(() => tongue.activeSelf, 3));
		Assert.Equal(0.2f, tongue.transform.localScale.x, 3);
		Play(6);
		// 0.2 is one frame at ten a second; six more frames would make 1.4, so the scale is held
		// at exactly 1.
		Assert.Equal(1f, tongue.transform.localScale.x);
		Play(95);
		Assert.True(tongue.activeSelf);
		Assert.True(PlayUntil(() => !tongue.activeSelf, 10));
		Assert.Equal(0f, tongue.transform.localScale.x);
	}
}
