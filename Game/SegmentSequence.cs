/*
 * A track segment built from a fixed list of TrackChunk templates, plus obstacle and build group
 * arrays. OnInit resets the cursor and makes one flip decision. HasNextChunk and GetNextChunk then
 * hand out copies of the templates in order, flipping each copy when that decision is set. The
 * lookup methods restart this iteration with Init(0) and place each chunk after the previous one,
 * starting at the origin. They initialize each chunk's waypoints before testing it, so each lookup
 * shares and resets the iteration state.
 */
using System;
using UnityEngine;

public class SegmentSequence : Segment
{
	public SegmentSequence() : base(SegmentType.Sequence) { }

	[DataSerializable(factory = typeof(TrackChunkFactory), editorName = "路段")]
	public TrackChunk[] chunks;

	[DataSerializable(factory = typeof(ObstacleGroupFactory), editorName = "障碍方案")]
	public ObstacleGroupData[] obstacles;

	[DataSerializable(factory = typeof(BuildGroupFactory), editorName = "装饰方案")]
	public BuildGroupData[] builds;

	public bool flippable;

	/// <summary>
	/// Index in chunks of the next template to copy; HasNextChunk compares it with chunks.Length.
	/// </summary>
	int chunkOffset;

	/// <summary>
	/// Count of chunks handed out since OnInit, written into each chunk's debugInfo.
	/// </summary>
	int chunkNumber;

	int currentItemSetNumber;

	/// <summary>
	/// Decided once in OnInit, so within one pass either every chunk is flipped or none is.
	/// </summary>
	bool currentFlip;

	public override void Serialize(DataSerializer dataSerializer)
	{
		base.Serialize(dataSerializer);

		dataSerializer.Serialize("chunks", ref chunks, DefaultDataSerializableFactory<TrackChunk>.Instance);

		dataSerializer.Serialize("obstacles", ref obstacles, DefaultDataSerializableFactory<ObstacleGroupData>.Instance);

		dataSerializer.Serialize("builds", ref builds, DefaultDataSerializableFactory<BuildGroupData>.Instance);
	}

	public override bool HasNextChunk()
	{
		// A null chunks array reads as an empty sequence.
		return chunks != null && chunkOffset < chunks.Length;
	}

	/// <summary>
	/// Returns flippable when rnd.value exceeds 0.5 and false otherwise, so a segment whose
	/// flippable is false never flips. In the editor outside play mode it returns false without
	/// reading rnd.
	/// </summary>
	bool SelectFlip()
	{
        // Only flippable in play mode
        if (UnityEngine.Application.isEditor && !UnityEngine.Application.isPlaying)
            return false;
        else
            return rnd.value > 0.5f ? flippable : false;
    }

	protected override void OnInit()
	{
		chunkOffset = 0;
		chunkNumber = 0;
		currentFlip = SelectFlip();
    }

	public override TrackChunk GetNextChunk()
	{
		// There is no bounds check, so call HasNextChunk first. The template is cloned so that
		// Flip and later position setup change only the copy, not the stored entry.
		TrackChunk chunk = chunks[chunkOffset].CloneConfiguration();
		chunkOffset++;
		if (currentFlip) chunk.Flip();
		chunk.debugInfo.chunkNumber = chunkNumber;
		chunk.debugInfo.flipped = currentFlip;
		chunk.debugInfo.itemSetNumber = currentItemSetNumber;
		chunkNumber++;
		return chunk;
	}

    public override ObstacleGroupData[] GetObstacles()
    {
        return obstacles;
    }

    public override BuildGroupData[] GetBuilds()
    {
        return builds;
    }

	// create a straight section
	public static SegmentSequence GenerateStraightSegment(float len, TrackChunk chunkCopyLookFrom = null)
	{
		// builds is left unassigned, so GetBuilds returns null for a segment made here; flippable
		// false keeps its single chunk from flipping.
		SegmentSequence seg = new SegmentSequence();
		TrackChunk straight = TrackChunk.GetStraightChunk(len, chunkCopyLookFrom);
		seg.chunks = new TrackChunk[] { straight };
		seg.obstacles = new ObstacleGroupData[0];
		seg.flippable = false;
		return seg;
	}

	public TrackChunk FindClosestTrackChunk(Vector3 position, out int chunkNumber)
	{
		Init(0);
		TrackChunk lastChunk = null;
        int currentChunkNumber = 0;
        TrackChunkHitInfo currentChunkHit = new TrackChunkHitInfo();
        TrackChunk closestChunk = null;
        int closestChunkNumber = -1;
        float closestChunkDistanceSqrd = 0;

        while (HasNextChunk())
		{
			TrackChunk thisChunk = GetNextChunk();
			if (!thisChunk.CanBeInitialized())
			{
				// One chunk that cannot be initialized ends the search with null and -1, even if
				// an earlier chunk already matched.
				chunkNumber = -1;
				return null;
			}
			// Each chunk is placed after the previous one, the first at the origin with no
			// rotation, so every earlier chunk must be set up before a later one can be tested.
			thisChunk.InitPosition(lastChunk, Vector3.zero, Quaternion.identity);
			thisChunk.Init(TrackMaterialFactory.Instance.GetMaterial(thisChunk.trackType).WAYPOINT_INTERPOLATION_RESOLUTION);

			if (thisChunk.IsPointInside(position, out currentChunkHit))
			{
                // set if this is first chunkHit or currentChunk distanceSqrd is less than currentClosestSqrdLength
                float currentChunkDistanceSqrd = (position - currentChunkHit.waypoint.position).sqrMagnitude;
                // Keeps the hit nearest to its waypoint, using squared distance, which orders hits
                // the same without a square root. Example: the point lies inside chunks 0 and 2 at
                // squared distances 9 and 4, so chunk 2 is returned with number 2. On a tie the
                // earlier chunk stays.
                if (closestChunk == null || currentChunkDistanceSqrd < closestChunkDistanceSqrd)
                {
                    closestChunk = thisChunk;
                    closestChunkNumber = currentChunkNumber;
                    closestChunkDistanceSqrd = currentChunkDistanceSqrd;
                }
			}

            currentChunkNumber++;
			lastChunk = thisChunk;
		}
		chunkNumber = closestChunkNumber;
		return closestChunk;
	}

    public TrackChunk FindClosestTrackChunk(Bounds bounds, out int chunkNumber)
    {
        Init(0);
        TrackChunk lastChunk = null;
        chunkNumber = 0;

        while (HasNextChunk())
        {
            TrackChunk thisChunk = GetNextChunk();
            // In this case chunkNumber still holds the index of the chunk that failed, not -1.
            if (!thisChunk.CanBeInitialized())
                return null;


            thisChunk.InitPosition(lastChunk, Vector3.zero, Quaternion.identity);
            thisChunk.Init(TrackMaterialFactory.Instance.GetMaterial(thisChunk.trackType).WAYPOINT_INTERPOLATION_RESOLUTION);

            // Returns the first chunk in order that intersects, with its index, not the nearest
            // one.
            if (thisChunk.IntersectsBounds(bounds))
                return thisChunk;

            chunkNumber++;
            lastChunk = thisChunk;
        }
        chunkNumber = -1;
        return null;
    }

	// Gets a TrackChunk by a ChunkNumber.
	public TrackChunk GetTrackChunkByNumber(int chunkNumber)
	{
        return GetTrackChunkByNumber(chunkNumber, true);
    }

    public TrackChunk GetTrackChunkByNumber(int chunkNumber, bool initWaypoints)
    {
        Init(0);
        TrackChunk lastChunk = null;

        while (HasNextChunk())
        {
            TrackChunk thisChunk = GetNextChunk();

            thisChunk.InitPosition(lastChunk, Vector3.zero, Quaternion.identity);

            TrackMaterial trackMaterial = TrackMaterialFactory.Instance.GetMaterial(thisChunk.trackType);
            // chunkNumber counts down as chunks pass. Example: for 2, chunks 0 and 1 are
            // initialized and chunk 2 is returned. A negative or too-large number walks every
            // chunk and returns null.
            if (chunkNumber == 0)
            {
                // With initWaypoints false, only the target skips this check; every earlier chunk
                // is still checked, because its position feeds the next chunk.
                if (initWaypoints && !thisChunk.CanBeInitialized())
                    return null;

                thisChunk.Init(trackMaterial.WAYPOINT_INTERPOLATION_RESOLUTION);
                return thisChunk;
            }

            if (!thisChunk.CanBeInitialized())
                return null;

            thisChunk.Init(trackMaterial.WAYPOINT_INTERPOLATION_RESOLUTION);

            chunkNumber--;

            lastChunk = thisChunk;
        }
        return null;
    }

	// Get The Chunk Number of this chunk.
	public int GetFirstTrackChunkNumber(TrackChunk trackChunk)
	{
		// Returns -1 when trackChunk is not among the stored templates; Array.IndexOf throws
		// ArgumentNullException if chunks is null.
		return Array.IndexOf(chunks, trackChunk);
	}

	public int GetMaxChunkNumber()
	{
		// This is a count, one past the highest chunk number: with three chunks it returns 3,
		// while valid numbers run from 0 to 2.
		return chunks.Length;
	}
}
