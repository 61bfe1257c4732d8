/*
 * Tests saved progress through PlayerPrefs, with the h key adding an item, s saving and c
 * clearing. In Level00 a save replaces the run's item count and time and keeps the better bests,
 * and the time is carried into the next level; heads appear by the best item count.
 */
using UnityEngine;
using Xunit;

public class ProgressTests : GameTest {
	[Fact]
	public void CollectedItemsShowOnTheCount() {
		Start("Level00");
		for (int i = 0; i < 3; i++) {
			// A frame without h between presses makes each one a new press.
			Play(1, "h");
			Play(1);
		}
		Assert.Equal("3", Find("MainCamera/Eyeball/Count").GetComponent<TextMesh>().text);
	}

	[Fact]
	public void SavingAddsTheLevelTimeAndKeepsTheBestItemsAndTheBestTime() {
		PlayerPrefs.SetInt("CollectedItems", 7);
		PlayerPrefs.SetFloat("TimeTaken", 30);
		PlayerPrefs.SetInt("BestCollectedItems", 2);
		PlayerPrefs.SetFloat("BestTimeTakenLevel00", 100);
		PlayerPrefs.SetInt("LivesLeft", 2);
		Start("Level00");
		Play(1, "h");
		Play(48);
		Play(1, "s");
		// Fifty frames in, the save replaces the stored 7 items and 30 seconds with 1 and 1.0; the
		// best items stay at 2, and the best time drops from 100 to 1.
		Assert.Equal(1, PlayerPrefs.GetInt("CollectedItems"));
		Assert.Equal(1f, PlayerPrefs.GetFloat("TimeTaken"), 3);
		Assert.Equal(2, PlayerPrefs.GetInt("BestCollectedItems"));
		Assert.Equal(1f, PlayerPrefs.GetFloat("BestTimeTakenLevel00"), 3);
		Assert.Equal(2, PlayerPrefs.GetInt("LivesLeft"));

		for (int i = 0; i < 6; i++) Play(1, i % 2 == 0 ? "h" : "");
		Play(1, "s");
		// A second save in the level counts its time once.
		Assert.Equal(1.14f, PlayerPrefs.GetFloat("TimeTaken"), 3);
		// Frame 57 gives 1.14, and three more items make 4, which passes the best of 2; the best
		// time stays at 1.
		Assert.Equal(4, PlayerPrefs.GetInt("CollectedItems"));
		Assert.Equal(4, PlayerPrefs.GetInt("BestCollectedItems"));
		Assert.Equal(1f, PlayerPrefs.GetFloat("BestTimeTakenLevel00"), 3);

		// The next level's best is the run's total to its end, not the shorter time of Level00.
		Start("Level01");
		new GameObject("UserData").AddComponent<UserData>();
		Play(49);
		Play(1, "s");
		// Level01's 50 frames add 1.0 to the carried 1.14.
		Assert.Equal(2.14f, PlayerPrefs.GetFloat("TimeTaken"), 3);
		Assert.Equal(2.14f, PlayerPrefs.GetFloat("BestTimeTakenLevel01"), 3);
	}

	[Fact]
	public void ClearingRemovesAllSavedData() {
		PlayerPrefs.SetInt("BestCollectedItems", 50);
		Start("Level00");
		Play(1, "s");
		Play(1, "c");
		Assert.Equal(0, PlayerPrefs.GetInt("BestCollectedItems"));
		Assert.Equal(0f, PlayerPrefs.GetFloat("TimeTaken"));
	}

	[Theory]
	[InlineData(19, false, false, false)]
	[InlineData(24, true, false, false)]
	[InlineData(49, true, true, false)]
	[InlineData(50, true, true, true)]
	public void HeadsStayOffUntilTheBestItemCountReachesTheirs(int best, bool spike, bool wing, bool skull) {
		// Together with the 20, 25 and 50 that the other tests use, the cases place the unlocks at
		// 20 for the spike, 25 for the wing and 50 for the skull holder, which appears without
		// being listed.
		PlayerPrefs.SetInt("BestCollectedItems", best);
		Start("Level00", "HeadSpike", "HeadWing");
		Play(1);
		Assert.Equal(spike, Find("Player/HeadSocket/HeadSpike") != null);
		Assert.Equal(wing, Find("Player/HeadSocket/HeadWing") != null);
		Assert.Equal(skull, Find("SkullHolder") != null);
	}

	[Fact]
	public void WingHeadGlidesWhileJumpIsHeldFalling() {
		PlayerPrefs.SetInt("BestCollectedItems", 25);
		Start("Level00", "HeadWing");
		Play(5);
		Play(1, "jump");
		Assert.True(PlayUntil(() => Find("Player").rigidbody2D.velocity.y < 0, 60, "jump"));
		Play(5, "jump");
		Assert.Equal(-4f, Find("Player").rigidbody2D.velocity.y);
		Play(1);
		Assert.True(Find("Player").rigidbody2D.velocity.y < -4f);
	}

	[Fact]
	public void SpikeHeadDestroysTheEnemyAndGivesTheWearerAHitPoint() {
		PlayerPrefs.SetInt("BestCollectedItems", 20);
		Start("Level00", "HeadSpike");
		Assert.True(PlayUntil(() => Find("Spikes") == null, 100, "right"));
		Assert.Equal(5, Count("Gib(Clone)"));
		Play(1);
		Assert.Equal(1, Player.hitPoints);
	}
}
