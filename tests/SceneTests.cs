/*
 * Checks components whose effect comes from enabling, colliding, starting or a few frames:
 * Rigidbody pushes, renderer materials, skybox and lighting settings, text meshes, gizmo icons and
 * the application's quit and frame-rate state. Several tests enable one object repeatedly through
 * Reenable and read the result after each pass, because those components advance a counter or
 * restart a timer on each enable. As in the motion tests, expected values come from the Linear
 * curve, whose value is the elapsed fraction of the configured length.
 */
using UnityEngine;
using UnityEngine.PostProcessing;
using Xunit;

/// <summary>
/// The scripts that work on enable: physics pushes, materials, the skybox, texts and the application.
/// </summary>
public class SceneTests : Scene
{
    /// <summary>
    /// Builds a BurningSausage with a fixed explosion force of 10 (min equals max), a launch
    /// velocity of (0,3,0) and the timed sync pushes off.
    /// </summary>
    static BurningSausage Sausage(GameObject gameObject)
    {
        gameObject.AddComponent<Rigidbody>();
        gameObject.AddComponent<MeshFilter>();
        BurningSausage sausage = gameObject.AddComponent<BurningSausage>();
        sausage.m_meshObject = gameObject;
        sausage.m_initialVelocity = new Vector3(0, 3, 0);
        sausage.m_explosionForceMinMax = new Vector2(10, 10);
        sausage.m_syncActive = false;
        return sausage;
    }

    [Fact]
    public void BurningSausageIsPushedFromTheFirstContactAndRelaunchedOnEachLaterEnable()
    {
        GameObject gameObject = Inactive("sausage"), emitter = new GameObject("sparks");
        ParticleSystem sparks = emitter.AddComponent<ParticleSystem>();
        Sausage(gameObject).m_collisionParticleEmitterObject = emitter;
        gameObject.SetActive(true);
        // The first enable is expected to leave the body at rest; the launch velocity applies only
        // on later enables.
        Engine.Step(0.1f);
        Rigidbody body = gameObject.GetComponent<Rigidbody>();
        Assert.Equal(0, body.velocity.magnitude);

        ContactPoint near = new ContactPoint { point = new Vector3(-0.5f, 0, 0) }, far = new ContactPoint { point = new Vector3(-2, 0, 0) };
        gameObject.SendMessage("OnCollisionEnter", new Collision { contacts = new[] { near, far } });

        // The push follows near, the first contact in the array, driving the body away from it
        // along +X; the sparks emitter is moved there and played.
        Near(new Vector3(5, 0, 0), body.velocity);
        Near(near.point, emitter.transform.position);
        Assert.True(sparks.isPlaying);

        // A later collision, with only the far point, is expected to leave the velocity as it was.
        gameObject.SendMessage("OnCollisionEnter", new Collision { contacts = new[] { far } });
        Near(new Vector3(5, 0, 0), body.velocity);

        Reenable(gameObject);
        // Re-enabling replaces the velocity with the launch velocity; nothing of the earlier
        // (5,0,0) remains.
        Near(new Vector3(0, 3, 0), body.velocity);
    }

    [Fact]
    public void BurningSausageSyncPushesOncePerLoopOnlyBelowTheThreshold()
    {
        GameObject gameObject = Inactive("sausage");
        BurningSausage sausage = Sausage(gameObject);
        // A 1 s loop with its push point 0.45 s into each loop, allowed only while the body is
        // below Y = 0.
        sausage.m_syncActive = true;
        sausage.m_syncForceLoopLength = 1;
        sausage.m_syncForceTime = 0.45f;
        sausage.m_syncForceYTreshold = 0;
        sausage.m_syncExplosionForceMinMax = new Vector2(1, 1);
        sausage.m_syncExplosionRadius = 10;
        sausage.m_syncForcePositionOffset = new Vector3(-0.5f, -0.5f, -0.5f);
        gameObject.transform.position = new Vector3(0, 5, 0);
        gameObject.SetActive(true);
        Rigidbody body = gameObject.GetComponent<Rigidbody>();

        // Collects the numbers of frames whose step changed the velocity, which marks a push.
        string pushes = "";
        for (int frame = 1; frame <= 20; frame++)
        {
            // From frame 8 on, the body sits at Y = −1, below the threshold.
            if (frame == 8)
                body.position = new Vector3(0, -1, 0);
            Vector3 before = body.velocity;
            Engine.Step(0.1f);
            if ((body.velocity - before).magnitude > 0)
                pushes += frame + " ";
        }

        // With 0.1 s frames and time counted after each step: frames 5 to 7 are past 0.45 s but
        // the body is still high; frame 8 (0.8 s) is the first low one, so it pushes; frame 9 is
        // in the same loop; frames 10 to 14 fall before 0.45 s of the next loop; frame 15 (1.5 s)
        // reaches it; frames 16 to 20 stay in that loop.
        Assert.Equal("8 15 ", pushes);
    }

    [Fact]
    public void ChangeMaterialReplacesOnlyTheFirstMaterial()
    {
        GameObject gameObject = Inactive("change");
        MeshRenderer renderer = new GameObject("mesh").AddComponent<MeshRenderer>();
        Material second = new Material();
        renderer.materials = new[] { new Material(), second };
        ChangeMaterial change = gameObject.AddComponent<ChangeMaterial>();
        change.m_meshRenderer = renderer;
        change.m_newMaterial = new Material();
        gameObject.SetActive(true);

        // Only slot 0 is swapped; slot 1 keeps the same Material instance.
        Assert.Same(change.m_newMaterial, renderer.materials[0]);
        Assert.Same(second, renderer.materials[1]);
    }

    [Fact]
    public void ChangeSkyboxSetsTheSkyboxLightingAndTheMainCameraProfile()
    {
        // The MainCamera tag marks the camera whose post-processing profile is expected to change.
        GameObject camera = new GameObject("camera") { tag = "MainCamera" };
        camera.AddComponent<Camera>();
        PostProcessingBehaviour post = camera.AddComponent<PostProcessingBehaviour>();
        GameObject gameObject = Inactive("sky");
        ChangeSkybox change = gameObject.AddComponent<ChangeSkybox>();
        change.m_skyboxMaterial = new Material();
        // A blend of 0.7 that enabling is expected to reset to 0.
        change.m_skyboxMaterial.SetFloat("_Blend", 0.7f);
        change.m_ambientColor = new Color(0.1f, 0.2f, 0.3f, 1);
        change.m_postProcessingProfile = new PostProcessingProfile();
        gameObject.SetActive(true);

        // All four checks run without a step, so all of this happens on enable.
        Assert.Same(change.m_skyboxMaterial, RenderSettings.skybox);
        Assert.Equal(change.m_ambientColor, RenderSettings.ambientSkyColor);
        Assert.Equal(0, change.m_skyboxMaterial.GetFloat("_Blend"));
        Assert.Same(change.m_postProcessingProfile, post.profile);
    }

    [Fact]
    public void ChangeSkyboxWithLoadAtStartAppliesItsSkyboxAgainAtStart()
    {
        GameObject first = Inactive("first"), second = Inactive("second");
        ChangeSkybox atStart = first.AddComponent<ChangeSkybox>();
        atStart.m_loadAtStart = true;
        atStart.m_skyboxMaterial = new Material();
        second.AddComponent<ChangeSkybox>().m_skyboxMaterial = new Material();
        first.SetActive(true);
        // Enabling second after first lets second's enable set the skybox last.
        second.SetActive(true);

        // The step runs Start, where first's m_loadAtStart applies its skybox again over second's.
        Engine.Step(0.1f);

        Assert.Same(atStart.m_skyboxMaterial, RenderSettings.skybox);
    }

    [Fact]
    public void DemoManagerRegistersTheFirstInstanceAndQuitsOnEscape()
    {
        // Instance is static, so it is cleared to keep an instance from an earlier test from being
        // the one kept.
        DemoManager.Instance = null;
        DemoManager first = new GameObject("demo").AddComponent<DemoManager>();
        new GameObject("second").AddComponent<DemoManager>();

        Assert.Same(first, DemoManager.Instance);
        Assert.Equal(60, Application.targetFrameRate);
        Assert.False(Cursor.visible);

        // The escape path is run with isEditor set, and the quit is read back from
        // Application.quitRequested.
        Application.isEditor = true;
        Input.SetKey("escape", true);
        Engine.Step(0.1f);

        Assert.True(Cursor.visible);
        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void QuitterQuitsWhenEnabled()
    {
        new GameObject("quitter").AddComponent<Quitter>();

        Assert.True(Application.quitRequested);
    }

    [Fact]
    public void AddGizmoDrawsItsNamedIconAndNothingWithoutAName()
    {
        GameObject marked = new GameObject("marked"), blank = new GameObject("blank");
        marked.transform.position = new Vector3(1, 2, 3);
        marked.AddComponent<AddGizmo>().m_gizmoName = "flag.png";
        blank.AddComponent<AddGizmo>().m_gizmoName = "";

        marked.SendMessage("OnDrawGizmos");
        blank.SendMessage("OnDrawGizmos");

        (Vector3 center, string name, bool allowScaling) = Assert.Single(Gizmos.icons);
        Near(new Vector3(1, 2, 3), center);
        Assert.Equal("flag.png", name);
        Assert.True(allowScaling);
    }

    /// <summary>
    /// Each entry in shown holds the top and lower texts after one enable, with _ for empty; the
    /// previous top moves down each time, and the top runs 0, 1, 2, empty, then back to 0 when
    /// looping or stays empty when not.
    /// </summary>
    [Theory]
    [InlineData(true, "0_ 10 21 _2 0_ ")]
    [InlineData(false, "0_ 10 21 _2 __ ")]
    public void SausageTextManagerShiftsTextsDownAndPutsTheNextOnTop(bool loop, string shown)
    {
        GameObject gameObject = Inactive("texts");
        SausageTextManager texts = gameObject.AddComponent<SausageTextManager>();
        texts.m_texts = new[] { "0", "1", "2" };
        texts.m_textMeshes = new[] { new GameObject("top").AddComponent<TextMesh>(), new GameObject("below").AddComponent<TextMesh>() };
        texts.m_textSizeMin = 1;
        texts.m_textSizeMax = 2;
        texts.m_loopTexts = loop;

        string steps = "";
        for (int i = 0; i < 5; i++)
        {
            // On the first pass the object is still inactive, so Reenable just enables it; each
            // pass counts as one enable.
            Reenable(gameObject);
            Engine.Step(0.1f);
            foreach (TextMesh mesh in texts.m_textMeshes)
                steps += mesh.text == "" ? "_" : mesh.text;
            steps += " ";
        }

        Assert.Equal(shown, steps);
        Vector3 size = texts.m_textMeshes[1].transform.localScale;
        Assert.InRange(size.x, 1, 2);
        // The lower mesh's scale is expected to be uniform and to lie within m_textSizeMin and
        // m_textSizeMax.
        Assert.Equal(size, new Vector3(size.x, size.x, size.x));
    }

    [Fact]
    public void SkyboxFaderFollowsTheCurveAfterEachEnableThenStays()
    {
        Material sky = new Material();
        sky.SetFloat("_Blend", 0.9f);
        RenderSettings.skybox = sky;
        GameObject gameObject = Inactive("fader");
        SkyboxFader fader = gameObject.AddComponent<SkyboxFader>();
        fader.m_fadeCurve = Linear;
        fader.m_fadeLength = 2;
        gameObject.SetActive(true);

        Engine.Step(0.5f);
        // 0.5 s of the 2 s length on Linear gives 0.25, replacing the starting 0.9.
        Near(0.25f, sky.GetFloat("_Blend"));
        // One 2 s step carries time from 0.5 to 2.5 s, past the length, and the blend is expected
        // to stay at 0.25.
        Engine.Step(2);
        Near(0.25f, sky.GetFloat("_Blend"));

        // Re-enabling restarts the fade: 1 s of 2 s gives 0.5.
        Reenable(gameObject);
        Engine.Step(1);
        Near(0.5f, sky.GetFloat("_Blend"));
    }

    [Fact]
    public void SponsorTextManagerShowsTheNextTextureEachEnableAndFadesItIn()
    {
        Material shared = new Material();
        Renderer renderer = new GameObject("sign").AddComponent<MeshRenderer>();
        // The shared material is expected to stay untouched, while the texture and fade go to
        // renderer.material, the renderer's own instance in Unity.
        renderer.sharedMaterial = shared;
        GameObject gameObject = Inactive("sponsors");
        SponsorTextManager sponsors = gameObject.AddComponent<SponsorTextManager>();
        sponsors.m_textures = new[] { new Texture(), new Texture() };
        sponsors.m_renderer = renderer;
        sponsors.m_fadeCurve = Linear;
        sponsors.m_effectTime = 2;
        gameObject.SetActive(true);

        Engine.Step(1);
        Assert.Same(sponsors.m_textures[0], renderer.material.GetTexture("_MainTex"));
        Near(0.5f, renderer.material.GetFloat("_Fade"));
        Assert.Null(shared.GetTexture("_MainTex"));

        // Each enable moves to the next texture without a step: 1 after 0, then back to 0 past the
        // end of the two.
        Reenable(gameObject);
        Assert.Same(sponsors.m_textures[1], renderer.material.GetTexture("_MainTex"));
        Reenable(gameObject);
        Assert.Same(sponsors.m_textures[0], renderer.material.GetTexture("_MainTex"));
    }

    /// <summary>
    /// Builds a TextController over a separate caption mesh: texts a, b, c with times 4 and 0 for
    /// the first two, a 2 s Linear fade toward transparent black, and a Y change of 1 from the
    /// start height 2.
    /// </summary>
    static TextController Captions(GameObject gameObject, TextController.Mode mode)
    {
        TextMesh mesh = new GameObject("caption").AddComponent<TextMesh>();
        mesh.gameObject.AddComponent<MeshRenderer>().sharedMaterial = new Material();
        // The expected colors are scaled from (0.5,0.5,0.5,1), so this starting alpha of 0.2 is
        // not kept.
        mesh.color = new Color(0.5f, 0.5f, 0.5f, 0.2f);
        mesh.transform.localPosition = new Vector3(0, 2, 0);
        TextController captions = gameObject.AddComponent<TextController>();
        captions.m_TransitionMode = mode;
        captions.m_textMesh = mesh;
        captions.m_texts = new[] { "a", "b", "c" };
        captions.m_textTimes = new[] { 4f, 0f };
        captions.m_fadeLength = 2;
        captions.m_fadeCurve = Linear;
        captions.m_fadeToColor = new Color(0, 0, 0, 0);
        captions.m_YPosChange = 1;
        return captions;
    }

    [Fact]
    public void TextControllerShowsTheNextCaptionForItsOwnOrTheDefaultTime()
    {
        GameObject gameObject = Inactive("captions");
        TextMesh mesh = Captions(gameObject, TextController.Mode.FONT_COLOR_FADE).m_textMesh;
        gameObject.SetActive(true);

        Engine.Step(1);
        Assert.Equal("a", mesh.text);
        // Caption a has its own 4 s time: after 1 s the fraction is 0.25, and 0.25 ×
        // (0.5,0.5,0.5,1) gives this color.
        Assert.Equal(new Color(0.125f, 0.125f, 0.125f, 0.25f), mesh.color);

        Reenable(gameObject);
        Engine.Step(1);
        Assert.Equal("b", mesh.text);
        // Caption b's time is 0; after 1 s the fraction is 0.5, which matches a 2 s span, the fade
        // length.
        Assert.Equal(new Color(0.25f, 0.25f, 0.25f, 0.5f), mesh.color);

        Reenable(gameObject);
        Reenable(gameObject);
        // Two more enables pass c and wrap back to a; the text changes on enable, before any step.
        Assert.Equal("a", mesh.text);
    }

    [Theory]
    [InlineData(TextController.Mode.FONT_COLOR_FADE, true, false, false)]
    [InlineData(TextController.Mode.MATERIAL_COLOR_FADE, false, true, false)]
    [InlineData(TextController.Mode.POSITION_Y, false, false, true)]
    [InlineData(TextController.Mode.MATERIAL_AND_Y, false, true, true)]
    public void TextControllerFadesOnlyWhatItsModeNames(TextController.Mode mode, bool font, bool material, bool rise)
    {
        GameObject gameObject = Inactive("captions");
        TextMesh mesh = Captions(gameObject, mode).m_textMesh;
        gameObject.SetActive(true);

        // 2 s of caption a's 4 s time gives the fraction 0.5 in every mode.
        Engine.Step(2);

        Color half = new Color(0.25f, 0.25f, 0.25f, 0.5f), original = new Color(0.5f, 0.5f, 0.5f, 1);
        Assert.Equal(font ? half : original, mesh.color);
        // In the material modes the renderer's material takes the same faded color as the text;
        // otherwise it stays white.
        Assert.Equal(material ? half : Color.white, mesh.GetComponent<Renderer>().material.color);
        // Rising modes move Y down from 2 by 0.5 × the Y change of 1, to 1.5.
        Near(rise ? 1.5f : 2, mesh.transform.localPosition.y);
    }
}
