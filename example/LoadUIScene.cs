// The host's part of the first scene "LoadUI": its root objects as the scripts find them, with blank
// placeholders where the scene would hold art. Scenes, prefabs and art are not written.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;
using UnityEngine;

public static class LoadUIScene
{
    static readonly Dictionary<Type, Component> shared = new Dictionary<Type, Component>();
    static Transform prefabs;

    // builds the scene; objects wake in the order the scripts need: Data, ReadData, UiMgr, AldeniaManager, the panels.
    // Data, the pool and the panels sit under UiMgr, whose DontDestroyOnLoad keeps them through the "Clear" load.
    public static void Build()
    {
        shared.Clear();
        prefabs = Root("Prefabs").transform;   // 预制体：不在场景里运行，是资源，换场景也在
        UnityEngine.Object.DontDestroyOnLoad(prefabs);

        GameObject main = Root("UiMgr");
        Child(main.transform, "ObjectPool").AddComponent<Pool>();
        Data data = Add<Data>(main);
        ReadData readData = Add<ReadData>(main);
        UiMgr uiMgr = Add<UiMgr>(main);
        Add<ChapterMgr>(Child(main.transform, "ChapterMgr"));
        Add<CameraMgr>(Child(main.transform, "MainCamera"));
        Add<UiDepth>(Child(main.transform, "UiDepth"));
        Add<ToolUpdate>(Child(main.transform, "ToolUpdate"));
        GameObject pay = Root("JavaInterface");
        Add<Payment>(pay);
        GameObject aldenia = Root("AldeniaManager");
        Add<AldeniaManager>(aldenia);
        Add<MissionOrderCensor>(aldenia);
        GameObject sdk = Root("SDK");
        Add<SanLiuLing>(sdk);
        Add<AnZhi>(sdk);
        Add<BaiduInit>(sdk);

        // 界面：UiMgr 的每个界面字段是自己的子物体，先全部建好再填充，互相引用时指向同一个
        GameObject canvas = Child(main.transform, "Canvas", true);
        canvas.SetActive(false);
        var panels = new List<Component>();
        foreach (FieldInfo f in Fields(typeof(UiMgr)))
        {
            if (!typeof(MonoBehaviour).IsAssignableFrom(f.FieldType)) continue;
            GameObject go = Child(canvas.transform, f.Name, true);
            go.SetActive(false);
            Component c = go.AddComponent(f.FieldType);
            f.SetValue(uiMgr, c);
            shared[f.FieldType] = c;
            panels.Add(c);
        }
        panels.Add(Add<TopComponent>(Child(canvas.transform, "TopComponent", true)));

        foreach (Component c in new List<Component>(shared.Values)) Fill(c, c.transform, 0);
        SceneData.Set(data, readData, uiMgr, prefabs);

        uiMgr.startPanel.gameObject.SetActive(true);
        foreach (GameObject go in new[] { main, pay, aldenia, sdk, canvas }) go.SetActive(true);
    }

    static T Add<T>(GameObject go) where T : Component
    {
        T c = go.AddComponent<T>();
        shared[typeof(T)] = c;
        return c;
    }

    // a root object, inactive until the whole scene is there (Awake waits for it)
    static GameObject Root(string name)
    {
        var go = new GameObject(name);
        go.SetActive(false);
        return go;
    }

    public static GameObject Child(Transform parent, string name, bool rect = false)
    {
        GameObject go = rect ? new GameObject(name, typeof(RectTransform)) : new GameObject(name);
        go.transform.SetParent(parent, false);
        return go;
    }

    public static IEnumerable<FieldInfo> Fields(Type type)
    {
        for (Type t = type; t != null && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
                if (!f.IsDefined(typeof(NonSerializedAttribute), false) && !f.IsInitOnly && (f.IsPublic || f.IsDefined(typeof(SerializeField), false))) yield return f;
    }

    // 场景序列化的样子：字符串为空串，数组为空数组，可序列化类有实例，引用的物体为空白占位
    public static void Fill(object obj, Transform owner, int depth)
    {
        foreach (FieldInfo f in Fields(obj.GetType()))
        {
            object v = f.GetValue(obj);
            if (v is UnityEngine.Object o ? o : v != null) continue;
            f.SetValue(obj, Make(f.FieldType, f.Name, owner, depth));
        }
    }

    static object Make(Type t, string name, Transform owner, int depth)
    {
        if (t == typeof(string)) return "";
        if (t.IsArray) return Assets(t.GetElementType(), IsAsset(t.GetElementType()) ? 10 : 0);
        if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Activator.CreateInstance(t);
        if (t == typeof(GameObject)) return Child(owner, name, true);
        if (t == typeof(Transform) || t == typeof(RectTransform)) return Child(owner, name, true).transform;
        if (typeof(Component).IsAssignableFrom(t))
        {
            if (shared.TryGetValue(t, out Component s)) return s;
            if (t.IsAbstract || depth > 6) return null;
            Component c = Child(owner, name, true).AddComponent(t);
            Fill(c, c.transform, depth + 1);
            return c;
        }
        if (IsAsset(t)) return Activator.CreateInstance(t, true);
        if (t.IsClass && t.IsDefined(typeof(SerializableAttribute), false) && !t.IsAbstract && t.GetConstructor(Type.EmptyTypes) != null)
        {
            object o = Activator.CreateInstance(t);
            Fill(o, owner, depth + 1);
            return o;
        }
        return null;
    }

    // art and sounds: blank placeholders (an array of them has ten, enough for the digit sprites)
    static bool IsAsset(Type t)
    {
        return typeof(UnityEngine.Object).IsAssignableFrom(t) && !typeof(Component).IsAssignableFrom(t) && t != typeof(GameObject) && !t.IsAbstract;
    }

    public static Array Assets(Type t, int n)
    {
        Array a = Array.CreateInstance(t, n);
        for (int i = 0; i < n; i++) a.SetValue(Activator.CreateInstance(t, true), i);
        return a;
    }

    // a prefab: kept under the inactive "Prefabs" root, so it never runs itself
    public static GameObject Prefab(string name, params Type[] comps)
    {
        GameObject go = Child(prefabs, name);
        foreach (Type t in comps) Fill(go.AddComponent(t), go.transform, 0);
        return go;
    }
}
