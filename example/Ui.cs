// Small builders for scene objects: a child object with one component, a label, a button as NGUI scenes hold them.
using UnityEngine;

public static class Ui
{
    public static GameObject Child(GameObject parent, string name)
    {
        GameObject go = new GameObject(name);
        if (parent != null) go.transform.parent = parent.transform;
        return go;
    }

    public static T Add<T>(GameObject parent, string name) where T : Component
    {
        return Child(parent, name).AddComponent<T>();
    }

    // A UIButtonClick that sends `function` (with `param`) to `target`, as the scene's buttons do.
    public static UIButtonClick Button(GameObject parent, string name, GameObject target, string function, string param = "")
    {
        GameObject go = Child(parent, name);
        go.AddComponent<BoxCollider>();
        UIButtonClick b = go.AddComponent<UIButtonClick>();
        b._target = target;
        b._functionName = function;
        b._param = param;
        return b;
    }
}
