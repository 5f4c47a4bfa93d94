/*
 * Tests the start scene, analytics forwarding, child lookup, several effect and audio components,
 * and the IAP record printers against a simulated engine that Engine.Run and Engine.RunFrames
 * advance. Each test builds its own objects, advances time or frames, then checks visible state.
 * The constructor first clears the engine, the Play Games platform and the recorded analytics
 * events.
 */
using System.Collections.Generic;
using Firebase.Analytics;
using GooglePlayGames;
using UnityEngine;
using Xunit;

/// <summary>
/// xUnit never runs tests in the same collection in parallel, and these tests share static state
/// such as Engine, Input and Time.timeScale.
/// </summary>
[Collection("Engine")]
public class StartTests
{
    public StartTests()
    {
        Engine.Reset();
        PlayGamesPlatform.Reset();
        // The exact list comparison in AnalyticsEventsReachThePlatform needs this static event
        // list empty at the start of each test.
        FirebaseAnalytics.l_Event.Clear();
    }

    [Fact]
    public void StartSceneSignsInShowsLoadingThenAsksForTheOpeningScene()
    {
        string asked = null;
        // Records the requested scene name instead of loading a scene, so null means nothing has
        // been requested yet.
        Engine.SceneLoader = name => asked = name;
        Setting_Manager setting = StartScene.Build();
        GameObject loading = setting.transform.FindChild("LoadFrame").FindChild("Loading").gameObject;

        // Time advances in steps of 0.9, 0.2 and 1.0 seconds. Sign-in has happened by 0.9 s while
        // the loading frame is still hidden, the frame shows by 1.1 s with no scene requested, and
        // the opening scene is requested by 2.1 s.
        Engine.Run(0.9f);
        Assert.Equal(1, PlayGamesPlatform.Instance.AuthenticateCount);
        Assert.False(loading.activeSelf);
        Engine.Run(0.2f);
        Assert.True(loading.activeSelf);
        Assert.Null(asked);
        Engine.Run(1.0f);
        Assert.Equal(StartScene.OpeningScene, asked);
        // The count is still one, so the scene request does not trigger a second sign-in.
        Assert.Equal(1, PlayGamesPlatform.Instance.AuthenticateCount);
    }

    [Fact]
    public void AnalyticsEventsReachThePlatform()
    {
        // The Platform_Manager exists before any FireBase_Manager is created or called.
        new GameObject("Platform").AddComponent<Platform_Manager>();
        FireBase_Manager fireBase = new GameObject("FireBase").AddComponent<FireBase_Manager>();

        fireBase.AdPush();
        fireBase.AdPush();
        fireBase.AdStart();
        fireBase.AdStart();
        fireBase.AdEnd();
        fireBase.AdBuffType01();
        fireBase.AdBuffType01();
        // A second FireBase_Manager's event comes after the first manager's, so the expected list
        // keeps call order across instances.
        new GameObject("FireBase2").AddComponent<FireBase_Manager>().AdPush();

        // The whole list is compared, so both the order of the names and the repeated names must
        // match.
        Assert.Equal(new List<string> { "광고 시작 횟수", "광고 시작 횟수", "광고 시작 횟수", "광고 종료 횟수", "공격력 버프 횟수", "공격력 버프 횟수", "광고 시작 횟수" }, FirebaseAnalytics.l_Event);
    }

    [Fact]
    public void FindInChildrenSearchesDepthFirstAndNeverMatchesSelf()
    {
        // The root and two descendants are all named X. deep sits under A, which was attached
        // before later, so getting deep back shows the search goes down into A before the next
        // sibling and skips the root itself.
        Transform root = new GameObject("X").transform;
        Transform a = new GameObject("A").transform;
        a.SetParent(root);
        Transform deep = new GameObject("X").transform;
        deep.SetParent(a);
        Transform later = new GameObject("X").transform;
        later.SetParent(root);

        Assert.Same(deep, root.FindInChildren("X"));
        // The GameObject overload returns the matching child's GameObject rather than its
        // Transform.
        Assert.Same(a.gameObject, root.gameObject.FindInChildren("A"));
        // A name with no match returns null rather than throwing.
        Assert.Null(root.FindInChildren("None"));
    }

    [Fact]
    public void ParticleAnimatorSimulatesOnlyWhenTimeIsStopped()
    {
        GameObject go = new GameObject("Particle");
        ParticleSystem particle = go.AddComponent<ParticleSystem>();
        // The particle is stopped and cleared, so any particles counted later can only come from
        // ParticleAnimator.
        particle.Stop();
        particle.Clear();
        go.AddComponent<ParticleAnimator>();

        // A tiny but nonzero time scale still counts as running time, so five frames add no
        // particles. Only a scale of exactly zero makes the component simulate.
        Time.timeScale = 0.0005f;
        Engine.RunFrames(5);
        Assert.Equal(0, particle.particleCount);
        Time.timeScale = 0f;
        Engine.RunFrames(5);
        Assert.True(particle.particleCount > 0);
    }

    [Fact]
    public void FogChangeSetsTheFogStartOnEveryMaterial()
    {
        GameObject go = new GameObject("Fog");
        MeshRenderer renderer = go.AddComponent<MeshRenderer>();
        renderer.sharedMaterials = new Material[] { new Material("A"), new Material("B") };
        go.transform.position = new Vector3(0f, 100f, 0f);
        FogChange fog = go.AddComponent<FogChange>();
        fog.FogX = 0.2f;
        fog.FogBase = 10f;

        // One frame lets the component run before the materials are read.
        Engine.RunFrames(1);

        // With the object at height 100, FogX 0.2 and FogBase 10, both materials must get a
        // _FogYStartPos of 70, to three decimal places.
        Assert.All(fog.materials, m => Assert.Equal(70f, m.GetFloat("_FogYStartPos"), 3));
    }

    [Fact]
    public void ParachuteFallsUntilItsPlaneIsBelowTheLimit()
    {
        Transform plane = new GameObject("Plane").transform;
        plane.position = new Vector3(0f, 50f, 0f);
        GameObject parachute = new GameObject("Parachute");
        new GameObject("Body").transform.SetParent(parachute.transform);
        Parachute_Method method = parachute.AddComponent<Parachute_Method>();

        // After ten frames the parachute is below the plane's starting height of 50 and still
        // active. Moving the plane to -80 puts it under the limit, and one frame later the
        // parachute is deactivated.
        method.SetParachute(plane, true);
        Engine.RunFrames(10);
        Assert.True(parachute.transform.position.y < 50f);
        Assert.True(parachute.activeSelf);
        plane.position = new Vector3(0f, -80f, 0f);
        Engine.RunFrames(1);
        Assert.False(parachute.activeSelf);
    }

    [Fact]
    public void TestAudioControlCopiesTheCurveAndReplaysOncePerInterval()
    {
        GameObject go = new GameObject("Audio");
        TestAudioControl control = go.AddComponent<TestAudioControl>();
        control._AudioSource = go.AddComponent<AudioSource>();
        control._Original = new GameObject("Original").AddComponent<AudioSource>();
        control._Copy = new GameObject("Copy").AddComponent<AudioSource>();
        // The source curve reaches 0.25 at time 1, so reading 0.25 from the Copy's curve after one
        // A press shows the curve was copied.
        control._Original.SetCustomCurve(AudioSourceCurveType.CustomRolloff, new AnimationCurve(new Keyframe(0f, 1f), new Keyframe(1f, 0.25f)));
        control.l_AudioClip.Add(new AudioClip());
        control.interval = 0.1f;

        Input.SetKey(KeyCode.A, true);
        Engine.RunFrames(1);
        Input.SetKey(KeyCode.A, false);
        Assert.Equal(0.25f, control._Copy.GetCustomCurve(AudioSourceCurveType.CustomRolloff).Evaluate(1f), 3);

        Input.SetKey(KeyCode.Space, true);
        // With a 0.1 s interval, holding Space for 0.3 s gives three or four plays. The range
        // allows for where the frame boundaries fall against the interval.
        Engine.Run(0.3f);
        Assert.InRange(control._AudioSource.Played.Count, 3, 4);
    }

    [Fact]
    public void TestParticleControlPlaysWhileSpaceIsHeld()
    {
        GameObject go = new GameObject("Control");
        GameObject group = new GameObject("Group");
        group.transform.SetParent(go.transform);
        ParticleSystem particle = group.AddComponent<ParticleSystem>();
        TestParticleControl control = go.AddComponent<TestParticleControl>();
        // One frame runs before Stop, so the test starts from a stopped particle whatever that
        // first frame did.
        Engine.RunFrames(1);
        particle.Stop();

        Input.SetKey(KeyCode.Space, true);
        Engine.RunFrames(1);
        Assert.True(particle.isPlaying);
        Input.SetKey(KeyCode.Space, false);
        Engine.RunFrames(1);
        Assert.False(particle.isPlaying);

        // Once _NonStopControl is set, releasing Space no longer stops the particle.
        control._NonStopControl = true;
        Input.SetKey(KeyCode.Space, true);
        Engine.RunFrames(1);
        Input.SetKey(KeyCode.Space, false);
        Engine.RunFrames(1);
        Assert.True(particle.isPlaying);
    }

    [Fact]
    public void PreviewCameraShowsOneWeaponOrTrailEffect()
    {
        GameObject cam = new GameObject("Preview");
        // Builds the plane, its weapon and trail roots and their named effects under the preview
        // object, leaving T1 with no children.
        Transform plane = Child(cam.transform, "ACE_F_P-51D_Tuskee_01");
        Transform weapon = Child(plane, "WeaponRoot");
        Transform trail = Child(plane, "TrailRoot");
        Transform gun = Child(Child(weapon, "W0"), "Gun");
        Transform rocket = Child(Child(weapon, "W1"), "Rocket");
        Transform smoke = Child(Child(trail, "T0"), "Smoke");
        Child(trail, "T1");
        PreviewCamera_Method preview = cam.AddComponent<PreviewCamera_Method>();

        // Showing Rocket turns it on while Gun and the first trail slot stay off. Showing Smoke
        // afterwards turns off W1, the slot that holds Rocket.
        preview.SetWeaponEff("Rocket");
        Assert.True(rocket.gameObject.activeSelf);
        Assert.False(gun.gameObject.activeSelf);
        Assert.False(trail.GetChild(0).gameObject.activeSelf);

        preview.SetTrailEff("Smoke");
        Assert.True(smoke.gameObject.activeSelf);
        Assert.False(weapon.GetChild(1).gameObject.activeSelf);
    }

    /// <summary>
    /// Creates a GameObject with the given name, parents it to parent and returns its Transform.
    /// </summary>
    static Transform Child(Transform parent, string name)
    {
        Transform t = new GameObject(name).transform;
        t.SetParent(parent);
        return t;
    }

    [Fact]
    public void IapRecordsPrintTheirFields()
    {
        Product product = new Product { productId = "gold_01", type = "inapp" };
        IapResponse.Response response = new IapResponse.Response { method = "purchase", result = new IapResponse.Result { code = "0", count = 1, product = new List<Product> { product } } };
        IapVerifyReceipt.VerifyReceipt receipt = new IapVerifyReceipt.VerifyReceipt { status = 0, product = new List<Product> { product } };
        IapError.Error error = new IapError.Error { errorCode = "E1" };

        // Result and Product appear as bracketed headers after the response's own fields. A
        // Response with no result prints no Result header, as the last assertion checks.
        Assert.Contains("method: purchase\n\n[Result]\n", response.ToString());
        Assert.Contains("count: 1\n[Product]\nproductId: gold_01\n", response.ToString());
        Assert.Contains("[VerifyReceipt]\nstatus: 0\n", receipt.ToString());
        Assert.Contains("productId: gold_01", receipt.ToString());
        // Fields that were never set print as empty after their colon.
        Assert.Equal("[Error]\nrequestId: \nerrorCode: E1\nerrorMessage: \n", error.ToString());
        Assert.DoesNotContain("[Result]", new IapResponse.Response().ToString());
    }
}
