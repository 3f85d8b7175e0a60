/*
 * Runs the motion components through Engine and checks their transforms against worked numbers.
 * Each test builds objects inactive, fills their fields, activates them, steps frames by chosen
 * times and compares the result. The Linear curve's value is the elapsed fraction of its length,
 * so each expected position, angle or scale is elapsed time ÷ curve length × multiplier, added to
 * the base. The Animate and Follow helpers build the shared setups, which the tests adjust before
 * activation.
 */
using UnityEngine;
using Xunit;

/// <summary>
/// The scripts that move, turn and scale objects.
/// </summary>
public class MotionTests : Scene
{
    [Fact]
    public void AdditiveScaleAnimationAddsTheLoopingCurveToTheScaleAtEnable()
    {
        // Kept inactive so the component's enable work runs once, at SetActive(true), with the
        // fields below already filled.
        GameObject gameObject = Inactive("pulse");
        gameObject.transform.localScale = new Vector3(1, 2, 3);
        AdditiveScaleAnimation pulse = gameObject.AddComponent<AdditiveScaleAnimation>();
        pulse.m_scale = Linear;
        pulse.m_length = 2;
        pulse.m_multiplier = 0.5f;
        pulse.m_startDelay = 0.5f;
        gameObject.SetActive(true);

        // The first 1 s step runs 0.5 s past the 0.5 s start delay, so after the next 2.25 s the
        // time on the curve is 2.75 s, which wraps to 0.75 s of the 2 s length.
        Engine.Step(1);
        Engine.Step(2.25f);

        // (0.5 + 2.25) % 2 / 2 = 0.375 of the curve, times 0.5.
        Near(new Vector3(1.1875f, 2.1875f, 3.1875f), gameObject.transform.localScale);

        // A re-enable part-way keeps the authored scale as the base.
        Reenable(gameObject);
        // No frame runs after the re-enable, so this expects enabling again to neither fall back
        // to the bare (1,2,3) nor add the curve offset on top of the current scale.
        Near(new Vector3(1.1875f, 2.1875f, 3.1875f), gameObject.transform.localScale);
    }

    /// <summary>
    /// Builds an AnimatePosition with no random phase, X on Linear over 2 s times 4, and keyless Y
    /// and Z curves, so within the first loop the expected X offset after t seconds is 2t and Y and
    /// Z do not move.
    /// </summary>
    static AnimatePosition Animate(GameObject gameObject, Transform target)
    {
        AnimatePosition animate = gameObject.AddComponent<AnimatePosition>();
        animate.m_targetTransform = target;
        animate.m_randomizeStartTime = false;
        animate.m_movementX = Linear;
        animate.m_XCurveLength = 2;
        animate.m_XCurveMultiplier = 4;
        animate.m_movementY = animate.m_movementZ = new AnimationCurve();
        animate.m_YCurveLength = animate.m_ZCurveLength = 1;
        return animate;
    }

    [Fact]
    public void AnimatePositionFollowsADynamicTargetAndKeepsAStaticOffsetInLocalSpace()
    {
        Transform target = new GameObject("target").transform;
        target.position = new Vector3(10, 0, 0);
        GameObject dynamic = Inactive("dynamic"), fixedOffset = Inactive("static");
        // Both start at offset (2,0,1) from the target at (10,0,0).
        dynamic.transform.position = fixedOffset.transform.position = new Vector3(12, 0, 1);
        Animate(dynamic, target);
        Animate(fixedOffset, target).m_dynamicTarget = false;
        dynamic.SetActive(true);
        fixedOffset.SetActive(true);

        // The target moves after enable, so only the dynamic follower is expected to see the move.
        target.position = new Vector3(20, 5, 0);
        Engine.Step(0.5f);

        // New target (20,5,0) plus start offset (2,0,1) plus the curve's X offset of 1 (0.5 s of 2
        // s, times 4) gives (23,5,1).
        Near(new Vector3(23, 5, 1), dynamic.transform.position);
        // The enable-time offset (2,0,1) plus the same X offset of 1, with no target position
        // added, gives (3,0,1).
        Near(new Vector3(3, 0, 1), fixedOffset.transform.position);
    }

    [Fact]
    public void AnimatePositionMovesAroundItsStartFacingItsTargetOrItsMovementWithARandomPhase()
    {
        Transform target = new GameObject("target").transform;
        target.position = new Vector3(0, 0, -10);
        GameObject looker = Inactive("looker"), mover = Inactive("mover");
        Animate(looker, target).m_lookAtTarget = true;
        mover.transform.position = new Vector3(1, 2, 3);
        AnimatePosition animate = Animate(mover, mover.transform);
        animate.m_lookAtVelocity = true;
        GameObject randomized = Inactive("randomized");
        Animate(randomized, randomized.transform).m_randomizeStartTime = true;
        randomized.GetComponent<AnimatePosition>().m_XCurveLength = 10;
        looker.SetActive(true);
        mover.SetActive(true);
        randomized.SetActive(true);

        // Two half steps make 1 s in all, and on both the mover travels along +X, the direction
        // its facing is expected to follow.
        Engine.Step(0.5f);
        Engine.Step(0.5f);

        // Linear over 2 s, times 4: 1 s moves 2 along X.
        Near(new Vector3(3, 2, 3), mover.transform.position);
        Near(Vector3.right, mover.transform.rotation * Vector3.forward);
        Vector3 toTarget = target.position - looker.transform.position;
        // Multiplying by 1 / magnitude makes the direction to the target a unit vector, comparable
        // with the rotated forward.
        Near(toTarget * (1 / toTarget.magnitude), looker.transform.rotation * Vector3.forward);
        // Linear over 10 s, times 4: the X offset is 0.4 x (phase + 1 s).
        Assert.InRange(randomized.transform.position.x / 0.4f - 1, 0, 5);
    }

    [Fact]
    public void AnimateRotationAddsTheCurvesInDegreesToTheBaseLocalRotation()
    {
        GameObject gameObject = Inactive("sway");
        gameObject.transform.localRotation = Quaternion.Euler(0, 90, 0);
        AnimateRotation sway = gameObject.AddComponent<AnimateRotation>();
        sway.m_randomizeStartTime = false;
        sway.m_rotationX = Linear;
        sway.m_XCurveLength = 1;
        sway.m_XCurveMultiplier = 30;
        sway.m_rotationY = sway.m_rotationZ = new AnimationCurve();
        sway.m_YCurveLength = sway.m_ZCurveLength = 1;
        gameObject.SetActive(true);

        Engine.Step(0.5f);

        // Half of the 1 s curve times 30 is 15° about X, laid on the base of 90° about Y.
        Near(new Vector3(15, 90, 0), gameObject.transform.localRotation.eulerAngles);
    }

    [Fact]
    public void AnimateScaleOnCollisionSquashesForOneCurveLengthAfterEachHitThenRests()
    {
        GameObject gameObject = Inactive("ball");
        // The squashed body is a separate object reached through m_animatedTransform, so the
        // ball's own scale plays no part.
        Transform body = new GameObject("body").transform;
        body.localScale = new Vector3(2, 2, 2);
        AnimateScaleOnCollision bounce = gameObject.AddComponent<AnimateScaleOnCollision>();
        bounce.m_animatedTransform = body;
        bounce.m_bounceCurve = Linear;
        bounce.m_curveLength = 1;
        bounce.m_curveMultiplier = 0.5f;
        gameObject.SetActive(true);
        Engine.Step(0.1f);

        gameObject.SendMessage("OnCollisionEnter", new Collision());
        Engine.Step(0.4f);
        // 0.4 s into the 1 s curve times 0.5 is 0.2, so on base 2 X and Z become 2 × 1.2 = 2.4 and
        // Y becomes 2 × 0.8 = 1.6.
        Near(new Vector3(2.4f, 1.6f, 2.4f), body.localScale);

        // The second hit restarts the timing: 0.5 s after it gives 0.25, so 2.5 and 1.5, where
        // counting from the first hit (0.9 s) would give 2.9 and 1.1.
        gameObject.SendMessage("OnCollisionEnter", new Collision());
        Engine.Step(0.5f);
        Near(new Vector3(2.5f, 1.5f, 2.5f), body.localScale);

        // 1.1 s after the last hit is past the 1 s curve, so the scale is expected back at the
        // base.
        Engine.Step(0.6f);
        Near(new Vector3(2, 2, 2), body.localScale);
    }

    [Fact]
    public void AttackBeamStretchesItsYScaleToTheTargetDistance()
    {
        GameObject gameObject = Inactive("beam");
        AttackBeam beam = gameObject.AddComponent<AttackBeam>();
        beam.m_targetObject = new GameObject("target");
        // From the beam at the origin the target lies on a 3-4-5 triangle, so the Y scale is
        // expected to be 5.
        beam.m_targetObject.transform.position = new Vector3(0, 3, 4);
        gameObject.SetActive(true);

        Engine.Step(0.1f);

        Near(new Vector3(1, 5, 1), gameObject.transform.localScale);
    }

    [Fact]
    public void BillboardFacesTheWorldAndScalesWithDepth()
    {
        GameObject gameObject = Inactive("billboard");
        gameObject.transform.position = new Vector3(0, 0, 6);
        gameObject.transform.localScale = new Vector3(2, 2, 2);
        gameObject.transform.localRotation = Quaternion.Euler(10, 20, 30);
        Billboard billboard = gameObject.AddComponent<Billboard>();
        // Filled through Set, which reaches non-public fields as well.
        Set(billboard, "m_ZScalingMultiplier", 0.1f);
        Set(billboard, "m_ZScalingOffset", 1f);
        gameObject.SetActive(true);

        Engine.Step(0.1f);

        Near(new Vector3(1, 1, 1), gameObject.transform.localScale);
        // Up and forward both matching the world axes means the authored tilt (10,20,30) is
        // replaced by the identity rotation.
        Near(Vector3.up, gameObject.transform.rotation * Vector3.up);
        Near(Vector3.forward, gameObject.transform.rotation * Vector3.forward);
    }

    /// <summary>
    /// Creates the followed object at the given position, turned 45° about Y so rotation copying
    /// can be checked, and hands it over through Set.
    /// </summary>
    static FollowObject Follow(GameObject follower, Vector3 followedPosition)
    {
        FollowObject follow = follower.AddComponent<FollowObject>();
        GameObject followed = new GameObject("followed");
        followed.transform.position = followedPosition;
        followed.transform.rotation = Quaternion.Euler(0, 45, 0);
        Set(follow, "m_followedObject", followed);
        return follow;
    }

    [Fact]
    public void FollowObjectFollowsThroughARigidbody2DCopiesYRotationAndReparentsToItsRoot()
    {
        Transform root = new GameObject("root").transform;
        Transform middle = new GameObject("middle").transform;
        middle.parent = root;
        GameObject follower = Inactive("follower");
        follower.transform.parent = middle;
        follower.transform.position = new Vector3(0, 0, 7);
        follower.AddComponent<Rigidbody2D>();
        FollowObject follow = Follow(follower, new Vector3(3, 4, 5));
        follow.m_copyYRotation = true;
        follow.m_parentIsRoot = true;
        follower.SetActive(true);

        Engine.Step(0.1f);

        // m_parentIsRoot moves the follower out from under middle to the top of its hierarchy.
        Assert.Same(root, follower.transform.parent);
        // The Rigidbody2D moves it in X and Y and keeps its Z.
        Near(new Vector3(3, 4, 7), follower.transform.position);
        Near(45, follower.transform.rotation.eulerAngles.y);
    }

    [Fact]
    public void FollowObjectStepsRoundingPositiveGapsUpAndOthersTowardZero()
    {
        GameObject follower = Inactive("follower");
        Follow(follower, new Vector3(5, 0, -5)).m_followStepSize = 4;
        follower.SetActive(true);

        Engine.Step(0.1f);

        // X's gap of 5 is positive and rounds up to 8, the next multiple of 4; Z's gap of −5
        // rounds toward zero to −4; Y's zero gap stays 0.
        Near(new Vector3(8, 0, -4), follower.transform.position);
        // RoundDown works in tens, not the step size: 47 becomes 40 and −47 becomes −40, both
        // toward zero.
        Assert.Equal(40, FollowObject.RoundDown(47));
        Assert.Equal(-40, FollowObject.RoundDown(-47));
    }

    [Fact]
    public void FollowObjectKeepsItsStartHeightAndSmoothsWhenAsked()
    {
        GameObject follower = Inactive("follower");
        follower.transform.position = new Vector3(0, 1, 0);
        FollowObject follow = Follow(follower, new Vector3(4, 10, 0));
        follow.m_ignoreY = true;
        follow.m_SmoothFactor = 0.25f;
        follower.SetActive(true);

        Engine.Step(0.1f);

        // Y stays at the start height 1, not the followed 10, and with smooth factor 0.25 X is
        // expected at 3, three quarters of the 4-unit gap, after one frame.
        Near(new Vector3(3, 1, 0), follower.transform.position);
    }

    [Fact]
    public void LookAtTransformFacesTheTargetOrAwayFromItEachPhysicsStep()
    {
        Transform target = new GameObject("target").transform;
        target.position = new Vector3(5, 0, 0);
        GameObject looker = Inactive("looker"), averter = Inactive("averter");
        looker.AddComponent<LookAtTransform>().m_targetTransform = target;
        LookAtTransform invert = averter.AddComponent<LookAtTransform>();
        invert.m_targetTransform = target;
        invert.m_invert = true;
        looker.SetActive(true);
        averter.SetActive(true);

        // 0.02 s is Unity's default fixed timestep, and the test name ties the turn to physics
        // steps.
        Engine.Step(0.02f);

        Near(Vector3.right, looker.transform.rotation * Vector3.forward);
        // Inverted, the averter faces straight away from the target, along −X.
        Near(Vector3.right * -1, averter.transform.rotation * Vector3.forward);
    }

    [Fact]
    public void RotatorTurnsAboutItsLocalAxesBySpeedTimesFrameTime()
    {
        GameObject gameObject = Inactive("rotator");
        gameObject.transform.localRotation = Quaternion.Euler(0, 0, 90);
        gameObject.AddComponent<Rotator>().m_Yrotation = 1;
        gameObject.SetActive(true);

        Engine.Step(0.5f);

        // 0.5 rad about the local Y axis, which the base rotation has turned onto world -X.
        Near(Quaternion.Euler(0, 0, 90) * Quaternion.AngleAxis(28.648f, Vector3.up) * Vector3.forward, gameObject.transform.rotation * Vector3.forward);
    }

    [Fact]
    public void TransformRandomizerTurnsScalesAndMovesOnCreationAndCompoundsWhenRunAgain()
    {
        GameObject gameObject = Inactive("rock");
        TransformRandomizer randomizer = gameObject.AddComponent<TransformRandomizer>();
        // Each min equals its max, which pins every random draw to one value so the results are
        // exact.
        foreach ((string field, float value) in new[] { ("m_YrotationMin", 90f), ("m_YrotationMax", 90f), ("m_XrotationMin", 30f), ("m_XrotationMax", 30f),
            ("m_ZrotationMin", 45f), ("m_ZrotationMax", 45f), ("m_positionXMin", 1f), ("m_positionXMax", 1f), ("m_positionYMin", 2f), ("m_positionYMax", 2f),
            ("m_positionZMin", 3f), ("m_positionZMax", 3f), ("m_scaleMin", 2f), ("m_scaleMax", 2f), ("m_YscaleMin", 1.5f), ("m_YscaleMax", 1.5f) })
            Set(randomizer, field, value);
        gameObject.SetActive(true);

        // No frame is stepped: the first randomization is expected during activation itself.
        Near(new Vector3(30, 90, 45), gameObject.transform.rotation.eulerAngles);
        // Uniform scale 2 with the Y factor 1.5 on top gives (2,3,2).
        Near(new Vector3(2, 3, 2), gameObject.transform.localScale);
        Near(new Vector3(1, 2, 3), gameObject.transform.position);

        // The second run starts from the current transform, not the original one.
        randomizer.Randomize();

        // Scale compounds: 2 × 2 = 4 on X and Z, and 3 × 2 × 1.5 = 9 on Y.
        Near(new Vector3(4, 9, 4), gameObject.transform.localScale);
        // The offsets (1,2,3) are added again, giving (2,4,6).
        Near(new Vector3(2, 4, 6), gameObject.transform.position);
    }
}
