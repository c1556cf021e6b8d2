/*
 * Exercises shared building blocks one at a time through the Engine and Game test harness: the two
 * obstacle pools, the three singleton bases, the SimpleJSON object node and the audio handler.
 * Each test that touches scene state starts with Game.Reset. Time moves only through Engine.Frame,
 * so frame counts in the asserts stand for elapsed time. The pool tests check block layout and
 * counts, the singleton test checks which instance is left after a frame, the JSON test checks
 * lookup, removal and text and binary output, and the audio test checks extra sources, end
 * callbacks and pitch.
 */
using System.Collections.Generic;
using System.IO;
using SimpleJSON;
using UnityEngine;
using UnityEngine.Events;
using Xunit;

/// <summary>
/// Minimal subclasses that only pick a singleton base, so each base's behaviour is seen on a type
/// of its own.
/// </summary>
public class Solo : MonoBehaviourSingleton<Solo> { }
public class Keeper : Singleton<Keeper> { }
public class Survivor : MonoBehaviourSingletonPersistent<Survivor> { }

public class SharedPartsTests
{
    /// <summary>
    /// Runs n frames; an n of zero or less runs none.
    /// </summary>
    static void Frames(int n) { for (int i = 0; i < n; i++) Engine.Frame(); }

    [Fact]
    public void ConstantPoolGivesTheFirstFreeIndexOfEachBlockAndMinusOneWhenTaken()
    {
        Game.Reset();
        var parent = new GameObject("Pool");
        var pool = parent.AddComponent<ObstaclePool>();
        pool.parentObj = parent.transform;
        pool.totalObjectsToPool = 2;
        pool.typesToPool = new List<GameObject> { Engine.Prefab("A"), Engine.Prefab("B") };
        // Two prefabs with two objects each give four objects in blocks by type: indices 0–1 hold
        // type 0 and indices 2–3 hold type 1.
        pool.SetUpPool();
        Assert.Equal(4, pool.pooledObjects.Count);
        Assert.All(pool.pooledObjects, o => Assert.Same(parent.transform, o.transform.parent));

        // The result is the first free index inside the asked type's block. Type 1 gives 2, then 3
        // once 2 is taken, then -1 once its whole block is taken, while type 0's untouched block
        // still gives 0.
        Assert.Equal(2, pool.PreduceIndexFromType(1));
        pool.ChoosePooledObj(2);
        Assert.Equal(3, pool.PreduceIndexFromType(1));
        pool.ChoosePooledObj(3);
        Assert.Equal(-1, pool.PreduceIndexFromType(1));
        Assert.Equal(0, pool.PreduceIndexFromType(0));

        // The object is moved under another parent first, so the check after the release shows
        // that releasing frees the index and also puts the object back under parentObj.
        pool.pooledObjects[2].transform.SetParent(new GameObject("Field").transform);
        pool.ReleasePooledObj(2);
        Assert.False(pool.IsIndexTaken(2));
        Assert.Same(parent.transform, pool.pooledObjects[2].transform.parent);
    }

    [Fact]
    public void PercentPoolTruncatesEachShare()
    {
        Game.Reset();
        var pool = new GameObject("Pool").AddComponent<DefinedPercentObjectPool>();
        pool.parentObj = pool.transform;
        pool.totalObjectsToPool = 10;
        pool.prefabAndPercent = new List<TypeAndAmount>
        {
            new TypeAndAmount { obsType = Engine.Prefab("A"), percentOfTotal = 33 },
            new TypeAndAmount { obsType = Engine.Prefab("B"), percentOfTotal = 50 },
        };
        pool.SetUpPool();
        // Shares of 10 are 33% → 3 and 50% → 5, so 8 objects are expected in all.
        Assert.Equal(8, pool.pooledObjects.Count);
    }

    [Fact]
    public void SingletonsFindMakeReplaceAndKeepTheFirst()
    {
        Game.Reset();
        // No Solo exists yet, so Instance is expected to create one with HideAndDontSave flags and
        // to hand back that same one on the next call.
        var made = Solo.Instance;
        Assert.Equal(HideFlags.HideAndDontSave, made.gameObject.hideFlags);
        Assert.Same(made, Solo.Instance);

        // Two Keepers are added by hand before Instance is read. The expected instance is neither
        // of them, and both are gone after one frame.
        var a = new GameObject("a").AddComponent<Keeper>();
        var b = new GameObject("b").AddComponent<Keeper>();
        var kept = Keeper.Instance;
        Assert.NotSame(a, kept);
        Assert.NotSame(b, kept);
        Engine.Frame();
        // Uses UnityEngine.Object's == operator, which reports a destroyed object as null even
        // while the C# reference still exists. Assert.Null would not see that.
        Assert.True(a == null && b == null);
        Assert.False(kept == null);

        // With two persistent singletons added in the same frame, the first is expected to become
        // Instance and the second to be destroyed.
        var first = new GameObject("first").AddComponent<Survivor>();
        var second = new GameObject("second").AddComponent<Survivor>();
        Engine.Frame();
        Assert.Same(first, Survivor.Instance);
        Assert.True(second == null);
    }

    [Fact]
    public void JsonObjectReadsRemovesAndWrites()
    {
        var root = new JSONObject();
        var inner = new JSONObject();
        inner.Add("leaf", new JSONNull());
        root.Add("inner", inner);
        root.Add("gone", new JSONNull());
        root.Add("other", new JSONObject());

        Assert.Same(inner, root["inner"]);
        // Integer indexing goes by insertion order, so position 0 is the first key added.
        Assert.Same(inner, root[0]);
        // Compared with == rather than Assert.Null, so a placeholder node that compares equal to
        // null also passes.
        Assert.True(root["missing"] == null);
        Assert.Equal("{\"inner\":{\"leaf\":null},\"gone\":null,\"other\":{}}", root.ToString());

        root.Remove("gone");
        // After "gone" is removed, position 1 is "other". Only "inner" remains.
        root.Remove(1);
        Assert.Equal(1, root.Count);
        Assert.Equal("{\"inner\":{\"leaf\":null}}", root.ToString());

        var bytes = new MemoryStream();
        root.Serialize(new BinaryWriter(bytes));
        var written = new BinaryReader(new MemoryStream(bytes.ToArray()));
        // The binary form read back is: a type tag byte, an Int32 child count, then for each child
        // its key as a BinaryWriter string followed by the child's own encoding. A null node
        // writes only its tag.
        Assert.Equal(((byte)JSONNodeType.Object, 1, "inner", (byte)JSONNodeType.Object, 1, "leaf", (byte)JSONNodeType.NullValue),
            (written.ReadByte(), written.ReadInt32(), written.ReadString(), written.ReadByte(), written.ReadInt32(), written.ReadString(), written.ReadByte()));
        // Removing by node is expected to return that node.
        Assert.Same(inner, root.Remove(inner));
        Assert.Equal(0, root.Count);
    }

    [Fact]
    public void AudioHandlerUsesExtraSourcesWhileBusyAndCallsBackWhenEachEnds()
    {
        Game.Reset();
        var go = new GameObject("Audio");
        var music = go.AddComponent<AudioSource>();
        var audio = go.AddComponent<AudioHandler>();
        audio.sfxAudioSource = go.AddComponent<AudioSource>();
        // One frame lets the handler start before any sound is played.
        Frames(1);
        int mainDone = 0, extraDone = 0, loopDone = 0;
        var onMain = new UnityEvent(); onMain.AddListener(() => mainDone++);
        var onExtra = new UnityEvent(); onExtra.AddListener(() => extraDone++);
        var onLoop = new UnityEvent(); onLoop.AddListener(() => loopDone++);

        // The 1-second clip keeps sfxAudioSource busy. The next one-shot and the loop are each
        // expected to get an extra source: 2 + 2 = 4 sources.
        audio.PlaySingleSoundEffect(new AudioClip { length = 1f }, onMain);
        audio.PlaySingleSoundEffect(new AudioClip { length = 0.5f }, onExtra);
        audio.PlaySingleSoundEffectLoop(new AudioClip { length = 0.1f }, onLoop);
        Assert.Equal(4, go.GetComponents<AudioSource>().Length);

        // After 20 frames the half-second clip has ended and fired once, but the one-second clip
        // has not. After 15 more frames it has.
        Frames(20);
        Assert.Equal(1, extraDone);
        Assert.Equal(0, mainDone);
        Assert.Equal(0, loopDone);
        Frames(15);
        Assert.Equal(1, mainDone);

        // Stopping the loop is expected to fire its callback and remove both extra sources,
        // leaving the original 2.
        audio.StopSfxLoop();
        Frames(2);
        Assert.Equal(1, loopDone);
        Assert.Equal(2, go.GetComponents<AudioSource>().Length);

        // The override is expected to move the next one-shot's pitch exactly 0.5 away from 1.
        // After 40 frames it has lapsed, and the pitch is back within 0.1 of 1.
        audio.OverrideModPitch(0.5f, 0.5f);
        audio.PlaySingleSoundEffect(new AudioClip());
        Assert.Equal(0.5f, System.Math.Abs(audio.sfxAudioSource.pitch - 1f), 3);
        Frames(40);
        audio.PlaySingleSoundEffect(new AudioClip());
        Assert.True(System.Math.Abs(audio.sfxAudioSource.pitch - 1f) < 0.1f);

        // With a music clip available, CheckIfMusicPlaying is expected to start the first
        // AudioSource, which is the music source.
        audio.BgMusic = new[] { new AudioClip { name = "Menu" } };
        audio.CheckIfMusicPlaying();
        Assert.True(music.isPlaying);
    }
}
