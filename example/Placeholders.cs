// The one small helper that gives an inspector reference a builder left unset a blank placeholder: a GameObject named
// after the field, carrying the component when the field is a component type of the engine or NGUI.
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static class Placeholders
{
    // References that scenes leave None on purpose: the code looks them up itself or reads null as "not set".
    static readonly HashSet<string> LeftNone = new HashSet<string>
    {
        "UIButtonClick._target", "UIButtonClick._GameObjectArg",
        "AI_Enemy._LeftLight", "AI_Enemy._RightLight",
    };

    // Fills the objects that a scene builder made (those not in `before`).
    public static void FillScene(HashSet<GameObject> before)
    {
        foreach (GameObject go in new List<GameObject>(Host.Objects))
            if (!before.Contains(go))
                foreach (MonoBehaviour mb in go.GetComponentsInChildren<MonoBehaviour>(true))
                    if (mb.gameObject == go) Fill(mb, false);
    }

    public static void Fill(Component owner, bool asset)
    {
        for (System.Type t = owner.GetType(); t != null && t.Assembly != typeof(Object).Assembly; t = t.BaseType)
        {
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
            {
                bool serialized = f.IsPublic ? !f.IsNotSerialized : f.IsDefined(typeof(SerializeField), false);
                if (!serialized || f.IsDefined(typeof(HideInInspector), false) || LeftNone.Contains(t.Name + "." + f.Name)) continue;
                bool isGo = f.FieldType == typeof(GameObject);
                bool isPart = typeof(Component).IsAssignableFrom(f.FieldType) && f.FieldType.Assembly == typeof(Object).Assembly
                    && !f.FieldType.IsAbstract;
                if ((!isGo && !isPart) || (Object)f.GetValue(owner) != null) continue;
                GameObject blank = asset ? Host.Prefab(f.Name) : new GameObject(f.Name);
                blank.transform.parent = owner.transform;
                object value = blank;
                if (f.FieldType == typeof(Transform)) value = blank.transform;
                else if (isPart) value = blank.AddComponent(f.FieldType);
                f.SetValue(owner, value);
            }
        }
    }
}
