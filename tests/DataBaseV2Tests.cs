/*
 * Tests the save store through fresh DataBaseV2 instances over the empty save folder that Fresh
 * sets up. Where a second instance reads what the first one wrote, the values are shown to come
 * from storage and not from one object's memory. The tests cover the twenty default stages, stage
 * updates and bolt sums, the counters, the sound setting and the game-clear flag, and creation of
 * the user record.
 */
using System.Linq;
using Xunit;

public class DataBaseV2Tests : Fresh
{
	[Fact]
	public void FreshSaveHasTwentyStagesWithOnlyTheFirstUnlocked()
	{
		DataBaseV2 db = new DataBaseV2();
		// Stages are looked up by the "id" key, with the number passed as a string.
		Stage[] stages = Enumerable.Range(1, 20).Select(i => db.GetStage("id", i.ToString())).ToArray();
		Assert.Equal(Enumerable.Range(1, 20), stages.Select(s => s.Id));
		Assert.Equal("stage_7", stages[6].Name);
		Assert.False(stages[0].IsLock());
		Assert.All(stages.Skip(1), s => Assert.True(s.IsLock()));
		Assert.Equal(0, db.GetAllBoltCount());
		Assert.Equal(1, db.GetSound());
		Assert.Equal(0, db.GetDeathCount() + db.GetClearCount());
		Assert.False(db.IsGameClear());
	}

	[Fact]
	public void UpdatedStagesAreReadBackAndSummed()
	{
		DataBaseV2 db = new DataBaseV2();
		db.UpdateStage(new Stage { Id = 3, Name = "stage_3", Bolt = 2, Lock = 0 });
		db.UpdateStage(new Stage { Id = 1, Name = "stage_1", Bolt = 3, Lock = 0 });
		// A separate instance reads stage 3 by its "name" key, so the result must come from what
		// was saved.
		Stage third = new DataBaseV2().GetStage("name", "stage_3");
		Assert.Equal(2, third.Bolt);
		Assert.False(third.IsLock());
		Assert.True(db.GetStage("id", "2").IsLock());
		// 2 bolts on stage 3 plus 3 on stage 1 make 5; stages left untouched add 0.
		Assert.Equal(5, db.GetAllBoltCount());
	}

	[Fact]
	public void CountsSoundAndGameClearAreKept()
	{
		DataBaseV2 db = new DataBaseV2();
		db.IncDeath();
		db.IncDeath();
		db.IncClear();
		db.SetSound(false);
		db.GameClear();
		DataBaseV2 again = new DataBaseV2();
		Assert.Equal(2, again.GetDeathCount());
		Assert.Equal(1, again.GetClearCount());
		Assert.Equal(0, again.GetSound());
		Assert.True(again.IsGameClear());
		again.SetSound(true);
		// The first instance reads the 1 that the second one wrote, so the sound setting is not
		// cached per instance.
		Assert.Equal(1, db.GetSound());
	}

	[Fact]
	public void UserRecordIsMadeOnceAndSetsTheUserId()
	{
		// CheckUserMaster is an iterator, and one MoveNext is enough to create the record and set
		// UserIdManager.user_id.
		new DataBaseV2().CheckUserMaster().MoveNext();
		string id = UserIdManager.user_id;
		Assert.InRange(int.Parse(id), 1, 999999999);
		UserIdManager.user_id = null;
		// After the static id is cleared, a new instance restores the same id, so the existing
		// record is read and not made again.
		new DataBaseV2().CheckUserMaster().MoveNext();
		Assert.Equal(id, UserIdManager.user_id);
	}
}
