using UnityEngine;

/// <summary>
/// The game scene as the engine would load it: the objects the scripts sit on, with the public
/// fields a scene would set and the named children they look up. No art and no level content.
/// </summary>
public static partial class GameScene
{
    public const string Name = StartScene.OpeningScene;

    public static GameObject Build()
    {
        GameObject root = new GameObject("GameScene");
        Node(root.transform, "Load_Manager").AddComponent<Load_Manager>();
        Node(root.transform, "Achievement_Manager").AddComponent<Achievement_Manager>();
        BuildManagers(root);
        BuildBattle(root);
        BuildStorage(root);
        return root;
    }

    static GameObject Node(Transform parent, string name)
    {
        GameObject node = new GameObject(name);
        node.transform.parent = parent;
        node.transform.localPosition = Vector3.zero;
        return node;
    }

    static partial void BuildManagers(GameObject root);
    static partial void BuildBattle(GameObject root);
    static partial void BuildStorage(GameObject root);
}
