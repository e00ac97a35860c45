/*
 * Moves this object toward the object tagged "Player" every frame at a sine-modulated speed,
 * flipping its horizontal scale to face the way it moves. Freeze starts a countdown that Update
 * decrements; until it reaches zero the speed is zero.
 */
using UnityEngine;

public class EnemyMove : MonoBehaviour
{
    private GameObject player;

    // 追逐參數
    public float baseSpeed = 1.5f;

    // 飄動偏移參數
    public float floatAmplitude = 1f; // 飄動幅度
    public float floatFrequency = 1f; // 飄動頻率
    public float chaseStrength = 0.5f; // 飄動能影響多少追逐速度(0~1)

    // 冰凍狀態
    public bool isFrozen = false;
    private float freezeTimer = 0f;

    // 個體偏移參數（避免所有怪同方向）
    private Vector2 initialOffset;

    // 實際每幀速度
    private float speed;

    void Start()
    {
        // 自動找到 Player
        player = GameObject.FindGameObjectWithTag("Player");

        // 生成隨機個體偏移，使同時出現多個怪物時飄動方向不同
        initialOffset = Random.insideUnitCircle * 2f;
    }

    void Update()
    {
        // Looked up again each frame, so a player created after Start is still found; without one
        // the enemy does not move.
        player = GameObject.FindGameObjectWithTag("Player");

        if (player == null)
        {
            return;
        }

        Vector2 dir = (player.transform.position - transform.position).normalized;

        // 飄動偏移：加個體偏移
        float floatOffset = Mathf.Sin(Time.time * floatFrequency + initialOffset.x) * floatAmplitude;

        if (!isFrozen)
        {
            // With the defaults, speed swings between 1.0 and 2.0 (1.5 ± 1 × 0.5).
            speed = baseSpeed + floatOffset * chaseStrength;
        }
        // 如果冰凍中，速度為 0
        else
        {
            freezeTimer -= Time.deltaTime;
            // The frame the timer expires still uses zero speed; chasing resumes next frame.
            if (freezeTimer <= 0f)
                isFrozen = false;

            speed = 0f;
        }

        // 追蹤 + 飄動
        Vector2 movement = dir * speed * Time.deltaTime;
        transform.position += (Vector3)movement;

        // 若要敵人左右翻轉
        if (movement.x != 0)
        {
            Vector3 s = transform.localScale;
            s.x = Mathf.Sign(movement.x) * Mathf.Abs(s.x);
            transform.localScale = s;
        }
    }

    public void Freeze(float duration)
    {
        isFrozen = true;
        freezeTimer = duration;
    }
}
