// The Dortanor tools: event dispatcher, encrypted prefs and values, pool, flag and joined ints, singletons, TransformDic,
// DortanorFollow and DortanorMonoMove.
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class DortanorTests : EngineTest
{
    /// <summary>
    /// UnityEngine's Vector3 == tolerates tiny float differences, so positions that come from
    /// rotations still compare equal; the failure message prints both vectors.
    /// </summary>
    static void Near(Vector3 expected, Vector3 actual) => Assert.True(expected == actual, $"expected {expected}, got {actual}");

    [Fact]
    public void DispatcherCallsListenersUntilRemovedAndClearKeepsGlobalOnes()
    {
        var got = new List<string>();
        DortanorEventDelegate a = e => got.Add("a" + e.int1), b = e => got.Add("b" + e.int1), g = e => got.Add("g" + e.int1);
        // Fire clears the shared list before each dispatch, so each returned array holds the calls
        // of that one dispatch only, each one the listener's letter plus the int passed.
        string[] Fire(int i) { got.Clear(); DortanorEventDispatcher.Dispatch("evt_basic", i); return got.ToArray(); }
        DortanorEventDispatcher.AddListener("evt_basic", a);
        DortanorEventDispatcher.AddListener("evt_basic", b);
        DortanorEventDispatcher.AddListener("evt_basic", b); // already there: still called once
        // The third argument registers g as a global listener, which is what lets it outlive
        // ClearSceneListeners below.
        DortanorEventDispatcher.AddListener("evt_basic", g, true);
        Assert.Equal(new[] { "a1", "b1", "g1" }, Fire(1));
        DortanorEventDispatcher.RemoveListener("evt_basic", b);
        Assert.Equal(new[] { "a2", "g2" }, Fire(2));
        // a is dropped by the clear without ever being removed by name; only the global g still
        // answers.
        DortanorEventDispatcher.ClearSceneListeners();
        Assert.Equal(new[] { "g3" }, Fire(3));
        // A global listener still goes away through RemoveListener, so nothing answers the fourth
        // dispatch.
        DortanorEventDispatcher.RemoveListener("evt_basic", g);
        Assert.Empty(Fire(4));
    }

    [Fact]
    public void RemovalDuringDispatchWaitsUntilEveryHandlerRan()
    {
        var got = new List<string>();
        DortanorEventDelegate b = e => got.Add("b");
        DortanorEventDelegate late = e => got.Add("late");
        DortanorEventDelegate a = null;
        // a is declared null first so the lambda can name itself; it removes itself and adds late
        // while the dispatch is still running.
        a = e => { got.Add("a"); DortanorEventDispatcher.RemoveListener("evt_purge", a); DortanorEventDispatcher.AddListener("evt_purge", late); };
        DortanorEventDispatcher.AddListener("evt_purge", a);
        DortanorEventDispatcher.AddListener("evt_purge", b);
        DortanorEventDispatcher.Dispatch("evt_purge");
        // b still runs after a removed itself mid-dispatch, and late, added during that dispatch,
        // runs in the same pass.
        Assert.Equal(new[] { "a", "b", "late" }, got); // b not skipped; a listener added meanwhile runs at once
        got.Clear();
        DortanorEventDispatcher.Dispatch("evt_purge");
        // On the next dispatch a is gone, so the removal was only put off until the handlers had
        // run, not dropped.
        Assert.Equal(new[] { "b", "late" }, got);
    }

    [Fact]
    public void EncryptedPrefsLoadBackWhatWasSavedButStoreItScrambled()
    {
        DortanorEncryptPlayerPrefs.Save("k_int", 1);
        // The raw pref holds a scrambled int rather than 1, and Load turns it back into 1.
        Assert.Equal(1758, PlayerPrefs.GetInt("k_int"));
        Assert.Equal(1, DortanorEncryptPlayerPrefs.Load("k_int", 0));
        // A key that was never saved gives back the default passed to Load.
        Assert.Equal(-1, DortanorEncryptPlayerPrefs.Load("k_none", -1));

        DortanorEncryptPlayerPrefs.Save("k_float", 2.5f);
        // Floats are scrambled on save as well, and Load restores 2.5.
        Assert.Equal(1761.5f, PlayerPrefs.GetFloat("k_float"));
        Assert.Equal(2.5f, DortanorEncryptPlayerPrefs.Load("k_float", 0f));

        // One, two and no bytes left over after the three-byte groups, and multi-byte text.
        foreach (string s in new[] { "a", "ab", "abc", "abcd", "玩家Tom" })
        {
            DortanorEncryptPlayerPrefs.Save("k_str", s);
            // Checked for every case: no string is stored as given.
            Assert.NotEqual(s, PlayerPrefs.GetString("k_str"));
            Assert.Equal(s, DortanorEncryptPlayerPrefs.Load("k_str", ""));
        }

        DortanorEncryptPlayerPrefs.Save("k_arr", new[] { 3, -4 });
        // Each array element is stored under the key plus _ and its index, so k_arr_1 holds the
        // second element, -4, in scrambled form.
        Assert.NotEqual(-4, PlayerPrefs.GetInt("k_arr_1"));
        // Loading fills only as many slots as were saved: 3 and -4 replace the first two defaults,
        // and the third default, 9, stays.
        Assert.Equal(new[] { 3, -4, 9 }, DortanorEncryptPlayerPrefs.Load("k_arr", new[] { 0, 0, 9 }));
    }

    [Fact]
    public void EncryptedValuesSaveAndLoadBack()
    {
        var i = new DortanorEncryptInt(42);
        // encryptValue holds a scrambled form, while Data gives the plain value back, as i2 shows
        // after its Load.
        Assert.NotEqual(42, i.encryptValue);
        i.Save("ev_int");
        // i2 comes from the parameterless constructor, so its 42 can only come from the saved key.
        var i2 = new DortanorEncryptInt();
        i2.Load("ev_int");
        Assert.Equal(42, i2.Data);

        var f = new DortanorEncryptFloat(10.5f);
        Assert.NotEqual(10.5f, f.encryptValue);
        f.Save("ev_float");
        var f2 = new DortanorEncryptFloat();
        f2.Load("ev_float");
        Assert.Equal(10.5f, f2.Data);
    }

    [Fact]
    public void PoolHandsBackLastInFirstAndCreatesOnlyWhenEmpty()
    {
        int made = 0;
        // The factory counts how many objects it makes, so the test can tell a reused object from
        // a new one.
        var pool = new DortanorEasyPool<object>(() => { made++; return new object(); });
        object a = pool.ShowItem(), b = pool.ShowItem();
        pool.HideItem(a);
        pool.HideItem(b);
        // Hidden items come back last in, first out: b was hidden last, so it is shown first.
        Assert.Same(b, pool.ShowItem());
        Assert.Same(a, pool.ShowItem());
        // Both reuses made nothing new; the next ShowItem finds the pool empty and calls the
        // factory a third time.
        Assert.Equal(2, made);
        Assert.NotNull(pool.ShowItem());
        Assert.Equal(3, made);
    }

    [Fact]
    public void FlagIntOpensAndClosesBitsAndRejectsSitesOutOfRange()
    {
        var flag = new DortanorFlagInt();
        flag.Open(3);
        // Site 31 is the sign bit of the int.
        flag.Open(31);
        Assert.True(flag.IsOpen(3));
        Assert.True(flag.IsOpen(31));
        flag.Close(3);
        Assert.False(flag.IsOpen(3));
        // With only bit 31 still open, Data is int.MinValue.
        Assert.Equal(int.MinValue, flag.Data);

        Debug.lines.Clear();
        flag.Open(32);
        flag.Close(-1);
        // Sites 32 and -1 fall outside 0..31 and change nothing, so Data is still int.MinValue.
        Assert.Equal(int.MinValue, flag.Data);
        // Each out-of-range call logs one error that starts with this text, so the two calls give
        // two lines.
        Assert.Equal(2, Debug.lines.Count(l => l.StartsWith("Error: 标识位超出[0, 31]")));
    }

    [Fact]
    public void JoinTwoIntKeepsKeyInTheHighHalfAndValueInTheLow()
    {
        var joined = new DortanorJoinTwoInt(1, 2);
        // The key 1 shifted left 16 bits, plus the value 2, gives 65536 + 2 = 65538.
        Assert.Equal(65538, joined.Data);
        Assert.Equal(1, joined.Key);
        Assert.Equal(2, joined.Value);
        joined.Key = 65535; // sets the sign bit: Key is still read as 0..65535
        Assert.Equal(65535, joined.Key);
        // Setting Key leaves the low half alone, so Value stays 2.
        Assert.Equal(2, joined.Value);
        // Setting Value keeps the high half, sign bit included, so Key still reads 65535.
        joined.Value = 7;
        Assert.Equal(65535, joined.Key);
        Assert.Equal(7, joined.Value);
    }

    class CountedSingleton : DortanorInstanceEasy<CountedSingleton>
    {
        /// <summary>
        /// made counts OnInstance calls; it is static, so it can carry counts from earlier tests.
        /// </summary>
        public static int made;
        protected override void OnInstance() { made++; }
    }

    [Fact]
    public void InstanceEasyMakesOneUntilDestroyed()
    {
        CountedSingleton first = CountedSingleton.instance;
        // The test takes a snapshot rather than expecting 1, because the static counter may
        // already hold earlier creations.
        int made = CountedSingleton.made;
        Assert.Same(first, CountedSingleton.instance);
        // After Destroy, the next access to instance builds a new object and runs OnInstance once
        // more.
        first.Destroy();
        Assert.NotSame(first, CountedSingleton.instance);
        Assert.Equal(made + 1, CountedSingleton.made);
    }

    [Fact]
    public void InstanceMonoUsesAnExistingComponentOrMakesOneNamedAfterTheType()
    {
        var first = new GameObject("A").AddComponent<DortanorSoundManager>();
        var second = new GameObject("B").AddComponent<DortanorSoundManager>();
        // With two components present, instance returns the one added first.
        Assert.Same(first, DortanorSoundManager.instance);
        Object.DestroyImmediate(first.gameObject);
        // Once first's object is destroyed, instance finds the remaining component instead of
        // making a new one.
        Assert.Same(second, DortanorSoundManager.instance);
        Object.DestroyImmediate(second.gameObject);
        // With no component left, instance creates a GameObject named after the type and adds the
        // component to it.
        DortanorSoundManager made = DortanorSoundManager.instance;
        Assert.Equal("DortanorSoundManager", made.gameObject.name);
    }

    [Fact]
    public void TransformDicWalksTheHierarchyThroughItsFilter()
    {
        var root = new GameObject("Root").transform;
        Transform a = new GameObject("A").transform, c = new GameObject("C").transform;
        Transform b = new GameObject("B").transform, a2 = new GameObject("A").transform;
        // Root holds A, which holds C, and B, which holds a second transform named A.
        a.parent = root; c.parent = a; b.parent = root; a2.parent = b;

        var all = new TransformDic(root);
        // The root is stored under ROOT_NAME rather than its own name, so looking up "Root" finds
        // nothing.
        Assert.Same(root, all.GetValue(TransformDic.ROOT_NAME));
        Assert.Null(all.GetValue("Root"));
        Assert.Same(a, all.GetValue("A")); // the first of two with that name
        Assert.Same(c, all.GetValue("C"));

        // The filter keeps every transform not named A out of A's entry, so neither A is stored.
        var filtered = new TransformDic(t => t.name != "A", root);
        Assert.Null(filtered.GetValue("A"));
        Assert.Same(c, filtered.GetValue("C")); // children of a filtered transform are still walked
        Assert.Same(b, filtered.GetValue("B"));
    }

    [Fact]
    public void FollowCopiesTheTargetsFollowedAxesAndRotation()
    {
        var target = new GameObject("Target").transform;
        target.position = new Vector3(1, 2, 3);
        target.rotation = Quaternion.Euler(0, 90, 0);
        var follower = new GameObject("Follower");
        follower.transform.position = new Vector3(0, 5, 0);
        var follow = follower.AddComponent<DortanorFollow>();
        follow.target = target;
        // With isPosY off, the follower keeps its own y of 5 and takes x and z from the target.
        follow.isPosY = false;
        // idle has no target; the test uses it to check that the component turns itself off.
        var idle = new GameObject("Idle").AddComponent<DortanorFollow>();

        StandInEngine.RunFrame();
        // After one frame: x 1 and z 3 come from the target, and y 5 is the follower's own.
        Near(new Vector3(1, 5, 3), follower.transform.position);
        Assert.True(target.rotation == follower.transform.rotation);
        Assert.False(idle.enabled); // no target: it turns itself off

        target.position = new Vector3(4, 0, 0);
        StandInEngine.RunFrame();
        // Following goes on each frame: the target's new x 4 and z 0, with y still 5.
        Near(new Vector3(4, 5, 0), follower.transform.position);

        Debug.lines.Clear();
        // Destroying the target while following is on makes the next update log this error.
        Object.DestroyImmediate(target.gameObject);
        StandInEngine.RunFrame();
        Assert.Contains("Error: 跟随目标为空", Debug.lines);
    }

    [Fact]
    public void FollowInLocalSpaceUsesLocalPositions()
    {
        var target = new GameObject("Target").transform;
        target.position = new Vector3(1, 1, 1);
        var follower = new GameObject("Follower");
        var parent = new GameObject("Parent").transform;
        parent.position = new Vector3(10, 0, 0);
        follower.transform.parent = parent;
        var follow = follower.AddComponent<DortanorFollow>();
        // With isGlobal off, the target's position is copied into the follower's local position:
        // (1,1,1) under a parent at (10,0,0) puts the follower at (11,1,1) in the world.
        follow.isGlobal = false;
        follow.target = target;
        StandInEngine.RunFrame();
        Near(new Vector3(11, 1, 1), follower.transform.position);
    }

    [Fact]
    public void MonoMoveMovesBySpeedTimesTimeInItsSpace()
    {
        var self = new GameObject("Self");
        self.transform.rotation = Quaternion.Euler(0, 90, 0);
        // The default space is Self, so a speed along local +x moves this object, which is turned
        // 90° about y, along world -z.
        self.AddComponent<DortanorMonoMove>().moveSpeed = new Vector3(5, 0, 0);
        var world = new GameObject("World");
        world.transform.rotation = Quaternion.Euler(0, 90, 0);
        var move = world.AddComponent<DortanorMonoMove>();
        move.moveSpeed = new Vector3(5, 0, 0);
        // In World space the rotation is ignored, so +x speed moves the object along world +x.
        move.moveSpace = Space.World;

        StandInEngine.RunFrames(10);
        // The 10 frames add up to 0.2 s, so each mover travels 5 × 0.2 = 1 unit: Self to (0,0,-1),
        // World to (1,0,0).
        Near(new Vector3(0, 0, -1), self.transform.position);
        Near(new Vector3(1, 0, 0), world.transform.position);

        // A timeScale of 0 makes the scaled frame time zero, so the world mover stays at (1,0,0).
        Time.timeScale = 0;
        StandInEngine.RunFrames(10);
        Near(new Vector3(1, 0, 0), world.transform.position);
    }
}
