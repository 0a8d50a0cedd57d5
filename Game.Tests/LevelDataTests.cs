/*
 * Checks that the level data records survive DataSerializer's text form. A record is written, read
 * back through its factory, and the two are compared as text, then a few fields are checked
 * directly. The file also covers keys left out of the data, data that must be refused, how a
 * SegmentSequence walks and finds its chunks, and a BuildComponent's settings carried through
 * BuildGroupTransition. One case writes a level file into the temp folder and points
 * Resources.RootPath there, so FindEnemy reports an enemy's place in that file.
 */
using System.IO;
using System.Linq;
using System.Text;
using UnityEngine;
using Xunit;

public class LevelDataTests : EngineTest
{
	/// <summary>
	/// Serializes the record to bytes and reads them back with the given factory. If the factory
	/// builds a different type, the cast to T throws.
	/// </summary>
	static T RoundTrip<T>(T record, IDataSerializableFactory factory) where T : IDataSerializable
	{
		return (T)DataSerializer.Deserialize(DataSerializer.Serialize(record), factory);
	}

	/// <summary>
	/// Decodes the serialized bytes as UTF-8. Two records compare equal here when they write the
	/// same text, so a field dropped or misread anywhere in the graph shows up as a mismatch.
	/// </summary>
	static string Text(IDataSerializable record)
	{
		return Encoding.UTF8.GetString(DataSerializer.Serialize(record));
	}

	/// <summary>
	/// A width-4 Underworld chunk with the given waypoints. Because the argument is params, a chunk
	/// can be built with a single waypoint, which the search-stop case needs.
	/// </summary>
	static TrackChunk Chunk(params Vector3[] waypoints)
	{
		return new TrackChunk { trackType = TrackMaterialType.Underworld, waypoints = waypoints, width = 4 };
	}

	[Fact]
	public void TheLevelRecordsSurviveARoundTripThroughTheirFactories()
	{
		// Fills nested records and arrays, an enum member with a non-ASCII name, and a rotation.
		// It adds a default-built second lostPropData entry so an empty nested record is written
		// and read as well.
		EnemyControlData boss = new EnemyControlData
		{
			enemyType = (int)EnemyControlData.EnemyType.Boss, enemyID = 7, localRotation = Quaternion.Euler(0, 90, 0), isKeyEnemy = true,
			activeEnemyIndex = new[] { 1, 2 }, lostItemData = new EnemyLostItemData { maxLostCount = 3, lostStoneRate = 0.25f },
			lostPropData = new[] { new EnemyLostPropData { propID = 4, rate = 0.5f }, new EnemyLostPropData() },
			obstacleMoveComponent = new ObstacleMoveComponentData { moveType = ObstacleMoveType.曲线移动, points = new[] { Vector3.zero, Vector3.up }, time = 1.5f },
			bossAttackData = new[] { new BossAttackData { damage = new[] { 30 }, fireBallCount = new[] { 1, 3 } } },
		};
		// isLimitCount is set to false because a missing key leaves it true, as a later case
		// shows. Only an explicit false proves the value was actually read.
		EnemyFieldData field = new EnemyFieldData { startPos = new Vector3(1, 2, 3), isLimitCount = false, enemyWaves = new[] {
			new EnemyContainerData { containerID = 2, interval = 1.5f, enemys = new[] { new EnemyControlData { enemyID = 5 }, boss } } },
			isBossRange = true, bossRightPos = new Vector3(4, 0, 1), bossLeftRot = Quaternion.Euler(0, 180, 0), protectedNpcControl = new ProtectedNpcControlData { hp = 50, defend = 3 } };
		// Each array begins with a default-built group, so an empty entry must keep its place.
		// That is why the values are read back from index 1.
		SegmentSequence segment = new SegmentSequence
		{
			chunks = new[] { Chunk(Vector3.zero, new Vector3(0, 0, 50)), Chunk(Vector3.zero, new Vector3(-1.5f, 0, 20)) },
			obstacles = new[] { new ObstacleGroupData(), new ObstacleGroupData { enemyFields = new[] { field },
				obstacleInfoList = new[] { new ObstacleComponentFieldInfoData { obstacleID = 12 } },
				trapControls = new[] { new TrapControlData { trapId = 2, activeType = 1, colliderSize = Vector3.one, dropTimes = new[] { 0.5f, 1.25f } } } } },
			builds = new[] { new BuildGroupData(), new BuildGroupData {
				buildList = new[] { new BuildInfoData { buildName = "tree", localRotation = new Vector3(0, 45, 0),
					buildCompInfo = new BuildComponentInfoData { moveType = 1, acceration = 2, animClip = new ObstacleAnimClipData { name = "sway", wrapMode = 2 } } } },
				deadZone = new[] { new DeadTriggerData { name = "pit", resurrectPosition = Vector3.up } },
				boxCollider = new[] { new BoxColliderData { name = "floor", colliderSize = new Vector3(8, 1, 40) } } } },
		};

		SegmentSequence read = RoundTrip(segment, SegmentFactory.Instance);

		// Equal text covers the whole graph. The direct checks after it confirm that the values
		// read back are the ones written, and not just the same text produced twice.
		Assert.Equal(Text(segment), Text(read));
		Assert.Equal(new Vector3(-1.5f, 0, 20), read.chunks[1].waypoints[1]);
		EnemyFieldData readField = read.obstacles[1].enemyFields[0];
		Assert.False(readField.isLimitCount);
		EnemyControlData readBoss = readField.enemyWaves[0].enemys[1];
		// enemyType is compared as an int, and the Boss kind written at the start comes back as 1.
		Assert.Equal((7, 1, 3, 0.5f, 30), (readBoss.enemyID, readBoss.enemyType, readBoss.lostItemData.maxLostCount, readBoss.lostPropData[0].rate, readBoss.bossAttackData[0].damage[0]));
		Assert.Equal(ObstacleMoveType.曲线移动, readBoss.obstacleMoveComponent.moveType);
		// The rotation is compared as its y angle to three places, not quaternion to quaternion.
		Assert.Equal(90f, readBoss.localRotation.eulerAngles.y, 3);
		Assert.Equal((50, 12, 1.25f, "sway"), (readField.protectedNpcControl.hp, read.obstacles[1].obstacleInfoList[0].obstacleID,
			read.obstacles[1].trapControls[0].dropTimes[1], read.builds[1].buildList[0].buildCompInfo.animClip.name));

		BossRewardData reward = new BossRewardData { drops = new[] {
			new BossDataDropVO { items = new[] { new BossDataDropItemVO(), new BossDataDropItemVO { itemId = 4, num = 5 } } }, new BossDataDropVO() } };
		// These records and the factories below are parallel arrays: record i is read back with
		// factory i. A record added here needs its factory at the same position.
		IDataSerializable[] others =
		{
			new CameraParameterRecorderData { name = "cam", localScale = Vector3.one, type = 2, isOnce = true, fileOfView = 60.5f },
			new ObstacleCGData { fildId = 3, size = new Vector3(4, 5, 6) },
			new ObstacleCameraData { time = new[] { 1f, 2.5f }, nodesLocalPosition = new[] { Vector3.up }, isReturnStart = false },
			new PlebData { runState = PlebRunState.正常行走, points = new[] { Vector3.forward }, dropPropId = new[] { 8 },
				selfSpawnDataList = new[] { new PlebDataPickupVO { num = 3 } }, animName = "walk" },
			new PushPointData { pushType = 1, createDisatnce = 12 },
			new TrainModeTriggerData { colliderSize = new Vector3(1, 1, 9) },
			new BrokenLinePointData { point = Vector3.right, activeType = 2, enemyHpRate = 0.3f },
			new BossWeakData { weakType = new[] { 1 }, lastBloodRate = 0.2f },
			new BossData(), new BossDataDropVO(), new BossDataDropItemVO(), reward, new BossAttackRandomData(),
			new RoadIndependentCameraData { ID = 2, triggerType = 1, triggerDis = 15, animBoneName = "cam" },
			new StoryControlData { storyID = 9, localRotation = Quaternion.identity, size = new Vector3(2, 2, 2) },
		};
		IDataSerializableFactory[] factories =
		{
			DefaultDataSerializableFactory<CameraParameterRecorderData>.Instance, ObstacleCGFactory.Instance, ObstacleCameraFactory.Instance, PlebDataFactory.Instance,
			PushPointFactory.Instance, TrainModeTriggerFactory.Instance, BrokenLinePointFactory.Instance, DefaultDataSerializableFactory<BossWeakData>.Instance,
			BossDataFactory.Instance, BossDataDropVOFactory.Instance, BossDataDropItemVOFactory.Instance, BossRewardFactory.Instance, BossAttackRandomFactory.Instance,
			DefaultDataSerializableFactory<RoadIndependentCameraData>.Instance, DefaultDataSerializableFactory<StoryControlData>.Instance,
		};
		for (int i = 0; i < others.Length; i++)
			Assert.Equal(Text(others[i]), Text(RoundTrip(others[i], factories[i])));
		Assert.Equal(5, RoundTrip(reward, BossRewardFactory.Instance).drops[0].items[1].num);
	}

	// An obstacle's build settings as the editor saves them into the level data and a road's BuildGroup loads them back.
	[Fact]
	public void ABuildsSettingsSurviveTheSaveAndTheLoad()
	{
		// The settings go from the component into a BuildComponentInfo, then into a BuildInfoData
		// through TransBuildInfoData. After the round trip, TransBuildInfo copies them back over
		// the same info, and a fresh component loads them. If any step drops moveType or animType,
		// the final check fails.
		BuildComponent saved = new GameObject().AddComponent<BuildComponent>();
		saved.moveType = BuildComponent.MoveType.静止;
		saved.animType = BuildComponent.AnimType.暂停后播放一次;
		BuildInfo info = new BuildInfo { buildName = "tree", buildCompInfo = new BuildComponentInfo() };
		saved.Serialize(info.buildCompInfo);
		BuildInfoData data = new BuildInfoData();
		BuildGroupTransition.TransBuildInfoData(data, info);
		BuildGroupTransition.TransBuildInfo(info, RoundTrip(data, DefaultDataSerializableFactory<BuildInfoData>.Instance));
		BuildComponent loaded = new GameObject().AddComponent<BuildComponent>();
		loaded.Deserialize(info.buildCompInfo);
		Assert.Equal((BuildComponent.MoveType.静止, BuildComponent.AnimType.暂停后播放一次), (loaded.moveType, loaded.animType));
	}

	[Fact]
	public void TheSegmentSequenceWalksAndPlacesItsChunks()
	{
		// The first chunk turns to +x at its end, so the second one is laid along +x from (10, 0, 50).
		SegmentSequence segment = new SegmentSequence { chunks = new[] { Chunk(Vector3.zero, new Vector3(0, 0, 50), new Vector3(10, 0, 50)), Chunk(Vector3.zero, new Vector3(0, 0, 30)) } };
		// After Init(0), GetNextChunk hands out the chunks in order, numbered 0 then 1, and after
		// the second there is none left.
		segment.Init(0);
		Assert.Equal(0, segment.GetNextChunk().debugInfo.chunkNumber);
		Assert.Equal(1, segment.GetNextChunk().debugInfo.chunkNumber);
		Assert.False(segment.HasNextChunk());

		int number;
		// The first chunk ends at (10, 0, 50), so the second chunk's 30 units run to (40, 0, 50).
		// The point (25, 0, 51) lies one unit beside that stretch and is found in chunk 1. The
		// point (25, 0, 60) lies ten units off, matches no chunk and gives -1.
		Assert.NotNull(segment.FindClosestTrackChunk(new Vector3(25, 0, 51), out number));
		Assert.Equal(1, number);
		Assert.Null(segment.FindClosestTrackChunk(new Vector3(25, 0, 60), out number));
		Assert.Equal(-1, number);
		// The Bounds overload finds the one-unit box centred at (38, 0, 50) in chunk 1 as well.
		Assert.NotNull(segment.FindClosestTrackChunk(new Bounds(new Vector3(38, 0, 50), Vector3.one), out number));
		Assert.Equal(1, number);
		Assert.True(segment.GetTrackChunkByNumber(1).LastWaypoint().position == new Vector3(40, 0, 50));
		// Asking for chunk number 2, past the last chunk, gives null.
		Assert.Null(segment.GetTrackChunkByNumber(2));

		// Builds a straight 20-unit segment on the first chunk as template. The result keeps the
		// template's width of 4, and its chunk 0 ends at (0, 0, 20).
		SegmentSequence straight = SegmentSequence.GenerateStraightSegment(20, segment.chunks[0]);
		Assert.Equal(1, straight.GetMaxChunkNumber());
		Assert.Equal(4, straight.chunks[0].width);
		Assert.True(straight.GetTrackChunkByNumber(0).LastWaypoint().position == new Vector3(0, 0, 20));
	}

	[Fact]
	public void FindEnemyNamesWhereASmallMonsterStandsInTheLevelFiles()
	{
		// The file holds an empty first plan and a second plan with two waves. Enemy 7 appears
		// twice: once with enemyType 1 and once as the second enemy of wave 2 with no type key.
		// Only the second one is reported, with 1-based numbers for the plan, field, wave and
		// monster.
		Directory.CreateDirectory(Path.Combine(TempDir, "Segments"));
		File.WriteAllText(Path.Combine(TempDir, "Segments", "road1.txt"),
@"class: SegmentSequence
# a plan without enemies, then one with a field of two waves
obstacles:
  -
  - enemyFields:
      - enemyWaves:
          - enemys:
              - enemyID: 7
                enemyType: 1
          - enemys:
              - enemyID: 3
              - enemyID: 7
");
		// FindEnemy reads the level files from this folder. Dispose sets RootPath back to null.
		Resources.RootPath = TempDir;
		Debug.lines.Clear();
		FindEnemy finder = new GameObject("finder").AddComponent<FindEnemy>();
		finder.enemyID = 7;

		// SendMessage calls the component's Find method by name. Clearing Debug.lines beforehand
		// makes the expected error the only line logged.
		finder.SendMessage("Find");

		Assert.Equal(new[] { "Error: road1,障碍方案2,场1,波次2,怪物2" }, Debug.lines.ToArray());
	}

	[Fact]
	public void AKeyAbsentFromTheDataKeepsTheRecordsDefault()
	{
		// The data has a blank line between its keys and no isLimitCount or enemyWaves key. Those
		// two keep their defaults, true and null, while startRot is read from its Euler angles.
		EnemyFieldData field = (EnemyFieldData)DataSerializer.Deserialize(Encoding.UTF8.GetBytes("startRot: 0, 90, 0\n\nendPos: 1, 2, 3\n"), EnemyFieldFactory.Instance);

		Assert.True(field.isLimitCount);
		Assert.Null(field.enemyWaves);
		Assert.Equal(90f, field.startRot.eulerAngles.y, 3);
		Assert.True(field.endPos == new Vector3(1, 2, 3));
	}

	[Fact]
	public void AChunkWithoutTwoWaypointsStopsTheSearch()
	{
		// The second chunk has a single waypoint. The point query at the origin returns null with
		// -1. The far Bounds query returns null but reports number 1, and looking up chunk 1 by
		// number gives null.
		SegmentSequence segment = new SegmentSequence { chunks = new[] { Chunk(Vector3.zero, new Vector3(0, 0, 50)), Chunk(Vector3.zero) } };
		int number;

		Assert.Null(segment.FindClosestTrackChunk(Vector3.zero, out number));
		Assert.Equal(-1, number);
		Assert.Null(segment.FindClosestTrackChunk(new Bounds(new Vector3(0, 0, 500), Vector3.one), out number));
		Assert.Equal(1, number);
		Assert.Null(segment.GetTrackChunkByNumber(1));
	}

	[Fact]
	public void BadLevelDataIsRefused()
	{
		// Refused data: a class line naming EnemyFieldData read through SegmentFactory, and a
		// chunks list whose items are indented four spaces, then two.
		Assert.Throws<InvalidDataException>(() => DataSerializer.Deserialize(Encoding.UTF8.GetBytes("class: EnemyFieldData\n"), SegmentFactory.Instance));
		Assert.Throws<InvalidDataException>(() => DataSerializer.Deserialize(Encoding.UTF8.GetBytes("class: SegmentSequence\nchunks:\n    - width: 1\n  - width: 2\n"), SegmentFactory.Instance));
	}
}
