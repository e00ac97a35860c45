// Does the engine's part: builds the game scene in code, as the scene file would hold it, starts
// it and presses the keys given on the command line, one second of frames each.
using System;
using UnityEngine;

public static class Program
{
    /// <summary>
    /// Build only creates objects, and no script has run yet. The single Step runs every Start and
    /// one Update, and only then does the AudioSource hold a clip, so reading clip.name before it
    /// would fail on null.
    /// </summary>
    public static void Main(string[] keys)
    {
        Scene.Build();
        Engine.Step();
        Console.WriteLine("BGM plays " + GameObject.Find("GameManager").GetComponent<AudioSource>().clip.name);

        foreach (string key in keys)
        {
            // The key is down only in the first of the 60 frames that Run(1) steps, because each
            // Step clears pressed keys at its end.
            Input.Press(key);
            Engine.Run(1);
            // Looked up again each round because Find skips destroyed objects, so a destroyed
            // enemy comes back null and prints as gone.
            GameManager manager = GameObject.Find("GameManager").GetComponent<GameManager>();
            GameObject enemy = GameObject.Find("Enemy");
            Console.WriteLine($"{key}: Arm {Number<Arm>("Arm", arm => arm.GetNumber())}, Arm2 {Number<Arm2>("Arm2", arm => arm.GetNumber2())}, "
                + $"Arm3 {Number<Arm3>("Arm3", arm => arm.GetNumber3())}, Arm4 {Number<Arm4>("Arm4", arm => arm.GetNumber4())}, "
                + $"bombCount {manager.bombCount}, score1 {manager.score1}, enemy {(enemy == null ? "gone" : ((Vector2)enemy.transform.position).ToString())}");
        }
    }

    /// <summary>
    /// Gives gone when Find returns null, as for Arm4 once it reaches the Bomb below it.
    /// GetComponent is not checked, so the name and T must match.
    /// </summary>
    static string Number<T>(string name, Func<T, int> number) where T : Component
    {
        GameObject arm = GameObject.Find(name);
        return arm == null ? "gone" : number(arm.GetComponent<T>()).ToString();
    }
}

/// <summary>The game scene's objects, made as the engine would load them.</summary>
public static class Scene
{
    /// <summary>
    /// Each block sits on one arm's line out from the origin: "7" to the right, "12" to the left,
    /// "25" above and the Bomb below, so each key meets exactly one of them.
    /// </summary>
    public static void Build()
    {
        GameManager();
        Player();
        Block("7", 3, 0.2f);
        Block("12", -3, 0.2f);
        Block("25", 0.2f, 3);
        Block("Bomb", -0.2f, -3);
        Enemy(6, 6);
    }

    public static GameObject GameManager()
    {
        GameObject gameManager = new GameObject("GameManager");
        gameManager.AddComponent<GameManager>();
        gameManager.AddComponent<AudioSource>();
        gameManager.AddComponent<BGM>().bgm = new[] { new AudioClip("bgm1"), new AudioClip("bgm2") };
        return gameManager;
    }

    /// <summary>The body at the origin with its four arms in their rest poses.</summary>
    public static GameObject Player()
    {
        GameObject player = new GameObject("Player") { tag = "Player" };
        AudioClip armSound = new AudioClip("arm"), getSound = new AudioClip("get");
        // Kept inactive, so Find never returns it and the host never runs its ExplosionEff; the
        // four arms share this one object.
        GameObject explosion = new GameObject("Explosion");
        explosion.AddComponent<ExplosionEff>();
        explosion.SetActive(false);

        // Right and left arms are 0.3 wide and 1 tall, up and down arms the reverse. The right
        // arm's box spans x 0.574 to 0.874, so it touches nothing until it stretches.
        Arm right = ArmObject(player, "Arm", 0.724f, 0.2f, 0.3f, 1).AddComponent<Arm>();
        right.armSound = armSound; right.getSound = getSound; right.explsionEffect = explosion;
        Arm2 left = ArmObject(player, "Arm2", -0.71f, 0.2f, 0.3f, 1).AddComponent<Arm2>();
        left.armSound = armSound; left.getSound = getSound; left.explsionEffect = explosion;
        Arm3 up = ArmObject(player, "Arm3", 0.187f, 0.721f, 1, 0.3f).AddComponent<Arm3>();
        up.armSound = armSound; up.getSound = getSound; up.explsionEffect = explosion;
        Arm4 down = ArmObject(player, "Arm4", -0.197f, -0.729f, 1, 0.3f).AddComponent<Arm4>();
        down.armSound = armSound; down.getSound = getSound; down.explsionEffect = explosion;
        return player;
    }

    static GameObject ArmObject(GameObject player, string name, float x, float y, float width, float height)
    {
        GameObject arm = new GameObject(name);
        // The parent is set first so that localPosition and localScale below are relative to the
        // player. With one shared root, the host never pairs two arms, or an arm and the player,
        // as touching.
        arm.transform.parent = player.transform;
        arm.transform.localPosition = new Vector2(x, y);
        arm.transform.localScale = new Vector2(width, height);
        arm.AddComponent<BoxCollider2D>();
        arm.AddComponent<AudioSource>();
        return arm;
    }

    /// <summary>A 0.5 x 0.5 block tagged and named "1" to "25", or "Bomb".</summary>
    public static GameObject Block(string tag, float x, float y)
    {
        // Named as its tag so Find reaches it. At scale 0.5 the box reaches 0.25 each way, so "7"
        // at (3, 0.2) spans x 2.75 to 3.25.
        GameObject block = new GameObject(tag) { tag = tag };
        block.transform.position = new Vector2(x, y);
        block.transform.localScale = new Vector2(0.5f, 0.5f);
        block.AddComponent<BoxCollider2D>();
        return block;
    }

    public static EnemyMove Enemy(float x, float y)
    {
        GameObject enemy = new GameObject("Enemy") { tag = "Enemy" };
        enemy.transform.position = new Vector2(x, y);
        enemy.AddComponent<BoxCollider2D>();
        return enemy.AddComponent<EnemyMove>();
    }
}
