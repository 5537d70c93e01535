// The example's scenes are built in code from blank placeholder objects, as a scene file would hold
// them; each plays the host's part (buttons, keys, triggers, hits) from typed commands.
using UnityEngine;

public abstract class ExampleScene
{
    /// <summary>Holds the prefabs. It is inactive, so only their copies run.</summary>
    public readonly Transform Prefabs;

    protected ExampleScene(int buildIndex)
    {
        FrameLoop.Reset(buildIndex);
        Prefabs = Make("Prefabs", null, Vector3.zero).transform;
        Prefabs.gameObject.SetActive(false);
    }

    public abstract string Commands { get; }

    /// <summary>Runs one command; false when the scene has no such command.</summary>
    public abstract bool Command(string[] words);

    public abstract string State();

    protected static GameObject Make(string name, Transform parent, Vector3 localPosition)
    {
        var go = new GameObject(name);
        go.transform.parent = parent;
        go.transform.localPosition = localPosition;
        return go;
    }

    protected static T Make<T>(string name, Transform parent, Vector3 localPosition) where T : Component =>
        Make(name, parent, localPosition).AddComponent<T>();

    protected static string OnOff(bool on) => on ? "on" : "off";
}
