using System.Reflection;
using UnityEngine;
using Xunit;

// The engine's state is static, so tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Plays the host's part for the tests: each test starts on an empty engine, makes its objects
/// inactive, fills their fields as the inspector does, activates them and steps the frames.
/// </summary>
public abstract class Scene
{
    protected Scene()
    {
        Engine.Reset();
    }

    protected static GameObject Inactive(string name)
    {
        GameObject gameObject = new GameObject(name);
        gameObject.SetActive(false);
        return gameObject;
    }

    /// <summary>
    /// Sets a field, private [SerializeField] ones included, as Unity's serializer does.
    /// </summary>
    protected static void Set(object target, string field, object value)
    {
        target.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, value);
    }

    protected static void Reenable(GameObject gameObject)
    {
        gameObject.SetActive(false);
        gameObject.SetActive(true);
    }

    /// <summary>
    /// The curve v = t over 0..1.
    /// </summary>
    protected static AnimationCurve Linear => new AnimationCurve(new Keyframe(0, 0, 1, 1), new Keyframe(1, 1, 1, 1));

    protected static void Near(float expected, float actual) => Assert.Equal(expected, actual, 0.01f);

    protected static void Near(Vector3 expected, Vector3 actual)
    {
        Near(expected.x, actual.x);
        Near(expected.y, actual.y);
        Near(expected.z, actual.z);
    }
}
