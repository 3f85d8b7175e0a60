// Example host: plays the Unity engine's part for the scripts in src/ on the stand-in in stubs/.
// It builds one scene with each script on an object of its own, runs a few seconds of frames at
// 60 fps, and prints once a second what each script changes, until the Quitter quits.
using System;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;
using UnityEngine.PostProcessing;

static class Program
{
    /// <summary>
    /// Every object made by Make, in making order, with the function that turns it into its printed
    /// line. The activation loop in Main and the once-a-second print both walk the list in this
    /// order.
    /// </summary>
    static readonly List<(GameObject gameObject, Func<GameObject, string> show)> s_shown = new List<(GameObject, Func<GameObject, string>)>();

    // Objects are made inactive and activated once filled, as a scene load does.
    static GameObject Make(string name, Func<GameObject, string> show)
    {
        GameObject gameObject = new GameObject(name);
        // The stub's AddComponent runs Awake and OnEnable at once only on an active object. While
        // this object is inactive, components added to it wait until Main activates it, and by
        // then their fields are set.
        gameObject.SetActive(false);
        s_shown.Add((gameObject, show));
        return gameObject;
    }

    // Private [SerializeField] fields are set by reflection, as Unity's serializer does.
    static void Set(object target, string field, object value) =>
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic).SetValue(target, value);

    /// <summary>
    /// Each read builds a new curve. Its keys have zero tangents, so the curve goes from 0 at time
    /// 0 up to 1 at 0.5 and back to 0 at 1. At 0.25 the Hermite weights are 0.5 and 0.5, giving
    /// 0.5·0 + 0.5·1 = 0.5.
    /// </summary>
    static AnimationCurve Wave => new AnimationCurve(new Keyframe(0, 0), new Keyframe(0.5f, 1), new Keyframe(1, 0));
    /// <summary>
    /// With tangent 1 at both ends, the Hermite terms add up to the time itself. The curve gives t
    /// for t in [0, 1], 0 before and 1 after; at 0.3 it gives 0.3.
    /// </summary>
    static AnimationCurve Rise => new AnimationCurve(new Keyframe(0, 0, 1, 1), new Keyframe(1, 1, 1, 1));
    static Material Named(string name) => new Material { name = name };
    /// <summary>
    /// Vector3 prints with one decimal, and eulerAngles gives each angle in [0, 360).
    /// </summary>
    static string Scale(GameObject gameObject) => "scale " + gameObject.transform.localScale;
    static string Position(GameObject gameObject) => "position " + gameObject.transform.position;
    static string Rotation(GameObject gameObject) => "rotation " + gameObject.transform.rotation.eulerAngles;

    static int Main()
    {
        // The camera is made first, so it is activated first, and any Awake or OnEnable that looks
        // up Camera.main finds it. The ?. prints an empty name while no profile is set.
        GameObject camera = Make("Main Camera", o => "post-processing profile " + o.GetComponent<PostProcessingBehaviour>().profile?.name);
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        camera.AddComponent<PostProcessingBehaviour>();

        Make("Demo", o => $"target {Application.targetFrameRate} fps, cursor visible {Cursor.visible}").AddComponent<DemoManager>();
        // Nothing here clears Gizmos.icons, and Engine.Step never calls OnDrawGizmos. The count
        // can change only through the call sent at frame 90.
        GameObject marker = Make("Marker", o => $"{Gizmos.icons.Count} gizmo icon(s) drawn");
        marker.AddComponent<AddGizmo>().m_gizmoName = "marker.png";

        AdditiveScaleAnimation pulse = Make("Pulse", Scale).AddComponent<AdditiveScaleAnimation>();
        (pulse.m_scale, pulse.m_length, pulse.m_multiplier) = (Wave, 2, 0.5f);

        GameObject orbiter = Make("Orbiter", Position);
        // The orbiter starts 3 units along X from Planet. Planet is made below at the origin, is
        // active at once and is not printed.
        orbiter.transform.position = new Vector3(3, 0, 0);
        AnimatePosition move = orbiter.AddComponent<AnimatePosition>();
        (move.m_targetTransform, move.m_lookAtTarget) = (new GameObject("Planet").transform, true);
        (move.m_movementX, move.m_XCurveLength, move.m_XCurveMultiplier) = (Wave, 2, 2);
        (move.m_movementY, move.m_YCurveLength, move.m_YCurveMultiplier) = (Wave, 3, 1);
        (move.m_movementZ, move.m_ZCurveLength, move.m_ZCurveMultiplier) = (Wave, 4, 2);

        AnimateRotation sway = Make("Swayer", Rotation).AddComponent<AnimateRotation>();
        (sway.m_rotationX, sway.m_XCurveLength, sway.m_XCurveMultiplier) = (Wave, 2, 30);
        (sway.m_rotationY, sway.m_YCurveLength, sway.m_YCurveMultiplier) = (Rise, 4, 360);
        (sway.m_rotationZ, sway.m_ZCurveLength, sway.m_ZCurveMultiplier) = (Wave, 3, 10);

        GameObject body = new GameObject("Bouncer body");
        // The body is made directly, so it is active at once and has no line of its own. Its scale
        // shows on the bouncer's line because its transform is the one handed to the bouncer's
        // script.
        GameObject bouncer = Make("Bouncer", o => "body " + Scale(body));
        AnimateScaleOnCollision bounce = bouncer.AddComponent<AnimateScaleOnCollision>();
        (bounce.m_animatedTransform, bounce.m_bounceCurve, bounce.m_curveLength, bounce.m_curveMultiplier) = (body.transform, Wave, 1, 0.3f);

        Make("Beam", Scale).AddComponent<AttackBeam>().m_targetObject = orbiter;

        GameObject billboard = Make("Billboard", Scale);
        billboard.transform.position = new Vector3(0, 0, 4);
        // Set finds only private fields declared on the object's own type, not those of base
        // classes. If the name is absent, GetField returns null and Set throws.
        Set(billboard.AddComponent<Billboard>(), "m_ZScalingMultiplier", 0.1f);

        ParticleSystem sparks = new GameObject("Sparks").AddComponent<ParticleSystem>();
        // Sparks is not in the printed list, so its isPlaying shows here; it turns true only when
        // something calls Play.
        GameObject sausage = Make("Sausage", o => $"velocity {o.GetComponent<Rigidbody>().velocity}, sparks playing {sparks.isPlaying}");
        sausage.AddComponent<Rigidbody>();
        sausage.AddComponent<MeshFilter>();
        BurningSausage burning = sausage.AddComponent<BurningSausage>();
        (burning.m_meshObject, burning.m_collisionParticleEmitterObject, burning.m_initialVelocity) = (sausage, sparks.gameObject, new Vector3(0, 2, 1));
        (burning.m_explosionForceMinMax, burning.m_syncExplosionForceMinMax, burning.m_syncExplosionRadius) = (new Vector2(4, 6), new Vector2(1, 2), 3);
        (burning.m_syncForceTime, burning.m_syncForceLoopLength, burning.m_syncForceYTreshold) = (1, 2, 1);

        MeshRenderer wall = new GameObject("Wall").AddComponent<MeshRenderer>();
        // Setting materials marks the array as the renderer's own. Each read of wall.materials in
        // the show function then returns a new array holding these same two Material objects, not
        // fresh copies.
        wall.materials = new[] { Named("Brick"), Named("Trim") };
        GameObject materialChange = Make("Material change", o => $"wall materials {wall.materials[0].name}, {wall.materials[1].name}");
        ChangeMaterial change = materialChange.AddComponent<ChangeMaterial>();
        (change.m_meshRenderer, change.m_newMaterial) = (wall, Named("Lava"));

        GameObject skyChange = Make("Sky change", o => $"skybox {RenderSettings.skybox.name}, ambient blue {RenderSettings.ambientSkyColor.b}");
        ChangeSkybox skybox = skyChange.AddComponent<ChangeSkybox>();
        (skybox.m_skyboxMaterial, skybox.m_ambientColor) = (Named("Night sky"), new Color(0.1f, 0.1f, 0.3f, 1));
        skybox.m_postProcessingProfile = new PostProcessingProfile { name = "Night" };

        GameObject skyFader = Make("Sky fader", o => $"skybox _Blend {RenderSettings.skybox.GetFloat("_Blend"):F2}");
        SkyboxFader fader = skyFader.AddComponent<SkyboxFader>();
        (fader.m_fadeCurve, fader.m_fadeLength) = (Rise, 2);

        FollowObject follow = Make("Follower", Position).AddComponent<FollowObject>();
        Set(follow, "m_followedObject", orbiter);
        (follow.m_SmoothFactor, follow.m_copyYRotation) = (0.5f, true);

        Make("Watcher", Rotation).AddComponent<LookAtTransform>().m_targetTransform = orbiter.transform;

        Rotator rotator = Make("Spinner", Rotation).AddComponent<Rotator>();
        (rotator.m_Yrotation, rotator.m_Zrotation) = (1, 0.5f);

        TextMesh[] lines = { new GameObject("Line 1").AddComponent<TextMesh>(), new GameObject("Line 2").AddComponent<TextMesh>() };
        GameObject sausageTexts = Make("Sausage texts", o => $"texts '{lines[0].text}', '{lines[1].text}'");
        SausageTextManager texts = sausageTexts.AddComponent<SausageTextManager>();
        (texts.m_texts, texts.m_textMeshes, texts.m_textSizeMin, texts.m_textSizeMax, texts.m_loopTexts) = (new[] { "HOT", "HOTTER", "BURNT" }, lines, 0.5f, 1.5f, true);

        MeshRenderer sign = new GameObject("Sponsor sign").AddComponent<MeshRenderer>();
        sign.sharedMaterial = Named("Sign");
        // The first read of sign.material, whether by a script or by this line, copies Sign into
        // the renderer's own material. Later reads return that same copy, so values a script sets
        // on sign.material show here.
        GameObject sponsors = Make("Sponsors", o => $"texture {sign.material.GetTexture("_MainTex").name}, _Fade {sign.material.GetFloat("_Fade"):F2}");
        SponsorTextManager sponsor = sponsors.AddComponent<SponsorTextManager>();
        (sponsor.m_renderer, sponsor.m_fadeCurve, sponsor.m_effectTime) = (sign, Rise, 2);
        sponsor.m_textures = new[] { new Texture { name = "Sponsor A" }, new Texture { name = "Sponsor B" } };

        TextMesh caption = new GameObject("Caption").AddComponent<TextMesh>();
        caption.gameObject.AddComponent<MeshRenderer>().sharedMaterial = Named("Font");
        GameObject captions = Make("Captions", o => $"caption '{caption.text}', y {caption.transform.localPosition.y:F2}");
        TextController text = captions.AddComponent<TextController>();
        (text.m_TransitionMode, text.m_textMesh, text.m_texts, text.m_textTimes) = (TextController.Mode.POSITION_Y, caption, new[] { "Welcome", "Goodbye" }, new float[0]);
        (text.m_fadeCurve, text.m_fadeLength, text.m_YPosChange) = (Rise, 2, 0.5f);

        TransformRandomizer randomizer = Make("Rock", o => Position(o) + ", " + Rotation(o)).AddComponent<TransformRandomizer>();
        // Each name must match a private field declared on TransformRandomizer, else Set throws.
        foreach (string field in new[] { "m_YrotationMax", "m_XrotationMax", "m_ZrotationMax", "m_positionXMax", "m_positionZMax" })
            Set(randomizer, field, 10f);

        foreach ((GameObject gameObject, _) in s_shown)
            gameObject.SetActive(true);
        GameObject quitter = new GameObject("Quitter");
        // The Quitter is inactive and not in the printed list, so none of its code runs until
        // frame 300.
        quitter.SetActive(false);
        quitter.AddComponent<Quitter>();

        // No frame count ends the loop. It stops only once Application.Quit has set quitRequested,
        // which is checked before each frame.
        for (int frame = 1; !Application.quitRequested; frame++)
        {
            // Each frame adds 1/60 s, so frames 60, 90, 150 and 300 end at 1.0, 1.5, 2.5 and 5.0
            // s. FixedUpdate runs in 5 of every 6 frames, 50 times a second.
            Engine.Step(1f / 60);
            if (frame == 90)
            {
                // One Collision, with a single contact half a unit along -X, goes to both
                // receivers, so both read the same point.
                Collision hit = new Collision { contacts = new[] { new ContactPoint { point = new Vector3(-0.5f, 0, 0) } } };
                // SendMessage calls OnCollisionEnter on each behaviour of the object that declares
                // it and skips the rest. No physics is simulated, so this is the only collision.
                sausage.SendMessage("OnCollisionEnter", hit);
                bouncer.SendMessage("OnCollisionEnter", hit);
                marker.SendMessage("OnDrawGizmos");
            }
            if (frame == 150)
            {
                // The demo's timeline enables these again.
                foreach (GameObject gameObject in new[] { captions, sponsors, skyChange, skyFader, materialChange, sausageTexts, sausage })
                {
                    // Switching an object off clears its behaviours' coroutines and calls
                    // OnDisable; switching it on calls OnEnable. Awake and Start are not run
                    // again.
                    gameObject.SetActive(false);
                    gameObject.SetActive(true);
                }
            }
            // Printing follows the frame's Step and the events above, so the print at frame 60
            // shows the state at t = 1.0 s.
            if (frame % 60 == 0)
            {
                Console.WriteLine($"t = {Time.time:F1} s");
                foreach ((GameObject gameObject, Func<GameObject, string> show) in s_shown)
                    Console.WriteLine($"  {gameObject.name}: {show(gameObject)}");
            }
            // Activation runs the Quitter's Awake and OnEnable at once; its Start and Update come
            // with the next Step.
            if (frame == 300)
                quitter.SetActive(true);
        }
        Console.WriteLine($"The Quitter quit the application at t = {Time.time:F1} s");
        return 0;
    }
}
