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
        new GameObject("Load_Manager").transform.SetParent(root.transform);
        root.transform.FindChild("Load_Manager").gameObject.AddComponent<Load_Manager>();
        BuildManagers(root);
        BuildBattle(root);
        BuildStorage(root);
        return root;
    }

    static partial void BuildManagers(GameObject root);
    static partial void BuildBattle(GameObject root);
    static partial void BuildStorage(GameObject root);
}
