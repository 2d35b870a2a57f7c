using System;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// The scenes and prefabs the scripts load, built as the editor would: objects, names, tags and
/// wiring the scripts look up, no more. Art is blank: materials and sprites carry only a name.
/// </summary>
public static partial class Scenes
{
    public static void Register()
    {
        SceneManager.Register(Constants.SCENE_EPISODE1, BuildGameplay);
        SceneManager.Register(Constants.SCENE_MENU, BuildMenu);
        RegisterPrefabs();
    }

    static GameObject Obj(string name, Transform parent = null, string tag = null, params Type[] components)
    {
        var obj = new GameObject(name);
        if (parent)
            obj.transform.SetParent(parent, false);
        if (tag != null)
            obj.tag = tag;
        foreach (Type type in components)
            obj.AddComponent(type);
        return obj;
    }

    static GameObject At(GameObject obj, float x, float y, float z)
    {
        obj.transform.position = new Vector3(x, y, z);
        return obj;
    }

    static BoxCollider Box(GameObject obj, float x, float y, float z, bool trigger = false)
    {
        var box = obj.AddComponent<BoxCollider>();
        box.size = new Vector3(x, y, z);
        box.isTrigger = trigger;
        return box;
    }

    static Text Label(string name, Transform parent, string text = "")
    {
        var label = Obj(name, parent).AddComponent<Text>();
        label.text = text;
        return label;
    }

    static Image Picture(string name, Transform parent) => Obj(name, parent).AddComponent<Image>();

    static Button Press(string name, Transform parent)
    {
        var obj = Obj(name, parent);
        obj.AddComponent<Image>();
        return obj.AddComponent<Button>();
    }

    static T[] Many<T>(int count, Func<int, T> make)
    {
        var items = new T[count];
        for (int i = 0; i < count; i++)
            items[i] = make(i);
        return items;
    }

    static Material[] Skins() => Many(5, i => new Material("Skin" + i));

    /// <summary>A goat head with its five masks, mask 0 shown.</summary>
    static Transform Head(Transform parent, string name = "GoatHead")
    {
        Transform head = Obj(name, parent).transform;
        for (int i = 0; i < 5; i++)
            Obj("Mask" + i, head).SetActive(false);
        return head;
    }

    static GameObject Prefab(string path) => (GameObject)Resources.Load(path);

    /// <summary>The sub-menu manager with its dimmed background, hidden until a popup asks for it.</summary>
    static void SubMenu()
    {
        var sub = Obj("SubMenuManager").AddComponent<SubMenuManager>();
        sub.background = Obj("Background", sub.transform);
        sub.background.SetActive(false);
    }
}
